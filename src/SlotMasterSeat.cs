using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot-machine banker seat (SlotMachineControl.Master).
/// The banker: a player, or the system banker while the seat is empty. Also shows the round's
/// total stake and the banker's last reward.
/// </summary>
public class SlotMasterSeat : MonoBehaviour
{
    public Text NickNameText;
    public Image AvatarImage;
    public Sprite AvatarPlaceHolder;
    public Text GoldText;
    public Text TotleCoinText;
    public Text LastRewardText;
    public Text PopupNumberText;

    private S_BullFightRoleInfo _role;
    public S_BullFightRoleInfo Role
    {
        get { return _role; }
    }

    public int UID
    {
        get { return _role == null ? ConfigManager.GameConfig.Invalid_UID : _role.uid; }
    }

    public bool IsSelfMaster
    {
        get { return _role != null && _role.uid == Global.Instance.UID; }
    }

    private long _money;
    public long Money
    {
        get { return _money; }
        set
        {
            _money = value;
            GoldText.text = Utility.ConvertNumber2String(value);
        }
    }

    public long TotleCoin
    {
        set { TotleCoinText.text = Utility.ConvertNumber2String(value); }
    }

    public long LastReward
    {
        set { LastRewardText.text = Utility.ConvertNumber2String(value); }
    }

    public void PlayerTakeSeat(S_BullFightRoleInfo role)
    {
        if (role == null)
        {
            PlayerLeaveSeat();
            return;
        }
        _role = role;
        NickNameText.text = role.nickName;
        AvatarImage.sprite = AvatarPlaceHolder;
        if (!string.IsNullOrEmpty(role.avatar))
        {
            AsyncImageDownload.CreateSingleton().SetAsyncImage(role.avatar, AvatarImage, null, true);
        }
        Money = role.money;
    }

    public void PlayerLeaveSeat()
    {
        _role = null;
        NickNameText.text = Word.SystemBanker;
        AvatarImage.sprite = AvatarPlaceHolder;
        Money = ConfigManager.GameConfig.SystemBankerMoney;
    }

    /// <summary>
    /// Shows "+n" or "-n" for two seconds; a zero change shows nothing.
    /// </summary>
    public void ShowPopupNumber(long modify)
    {
        if (modify == 0)
        {
            return;
        }
        PopupNumberText.text = string.Format(modify > 0 ? "+{0}" : "-{0}", Utility.ConvertNumber2String(modify > 0 ? modify : -modify));
        PopupNumberText.gameObject.SetActive(true);
        LeanTween.cancel(PopupNumberText.gameObject);
        LeanTween.delayedCall(PopupNumberText.gameObject, 2f, () => { PopupNumberText.gameObject.SetActive(false); });
    }
}
