/*
 * Drives one seat's display. PlayerTakeSeat stores the role and fills the name, VIP badge,
 * placeholder avatar and money, and PlayerLeaveSeat clears all of them. The RoleInfo field doubles
 * as the occupied flag that ShowPopupNumber checks. Money is the only path to the gold text, so
 * every change to it redraws that text, and clicks are passed on to the bull-fight controller.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One bull-fight seat (BullFight.SeatPlayers).
/// Shows the seated player's nickname, avatar, money and VIP badge, and the win/loss popups.
/// An empty seat has no RoleInfo.
/// </summary>
public class SeatPlayer : MonoBehaviour
{
    public Text NickNameText;
    public Image AvatarImage;
    public Sprite AvatarPlaceHolder;
    public Text GoldText;
    public Text VIPText;
    public Transform PopupNumberPosition;

    public S_BullFightRoleInfo RoleInfo;

    public bool HasBeenTaken
    {
        get { return RoleInfo != null; }
    }

    public Vector3 Location
    {
        get { return transform.position; }
    }

    protected long _money;
    public virtual long Money
    {
        get { return _money; }
        set
        {
            _money = value;
            // Zero or negative amounts show an empty text, so the Money = 0 in PlayerLeaveSeat
            // blanks the gold, and a seated player with no money shows none.
            GoldText.text = value > 0 ? BullFightUtility.ConvertNumber2String(value) : string.Empty;
        }
    }

    public virtual void PlayerTakeSeat(S_BullFightRoleInfo role)
    {
        RoleInfo = role;
        NickNameText.text = role.nickName;
        VIPText.text = role.vip > 0 ? string.Format("VIP{0}", role.vip) : string.Empty;
        // The placeholder is set first, so a previous occupant's avatar never stays on the seat
        // when the new role has no avatar.
        AvatarImage.sprite = AvatarPlaceHolder;
        if (!string.IsNullOrEmpty(role.avatar))
        {
            AsyncImageDownload.CreateSingleton().SetAsyncImage(role.avatar, AvatarImage, null, true);
        }
        Money = role.money;
    }

    public virtual void PlayerLeaveSeat()
    {
        RoleInfo = null;
        NickNameText.text = string.Empty;
        VIPText.text = string.Empty;
        AvatarImage.sprite = AvatarPlaceHolder;
        Money = 0;
    }

    /// <summary>
    /// Nothing shows on an empty seat or for a zero change.
    /// </summary>
    public void ShowPopupNumber(long modify)
    {
        if (RoleInfo == null || modify == 0)
        {
            return;
        }

        Transform trans = BullFightFactory.Instance.Spwan(modify > 0 ? BullFightFactory.PrefabTypeEnum.WinPopupNum : BullFightFactory.PrefabTypeEnum.LosePopupNum);
        trans.position = PopupNumberPosition != null ? PopupNumberPosition.position : transform.position;
        // The sign is chosen here and the amount is passed as a positive number: modify -1500
        // gives "-" followed by the formatted 1500.
        trans.GetComponent<PopupNumber>().Show(string.Format(modify > 0 ? "+{0}" : "-{0}", BullFightUtility.ConvertNumber2String(modify > 0 ? modify : -modify)));
    }

    public void OnClick()
    {
        BullFight.Instance.OnClickSeat(this);
    }
}
