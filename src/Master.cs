using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bull-fight banker seat (BullFight.MasterSeat).
/// The banker's chair 0: a player, or the system banker when nobody holds it. It also shows the
/// banker's cards after the deal and the players following the banker.
/// </summary>
public class Master : SeatPlayer
{
    public Text FaceText;
    public Text CardMultiText;
    public GameObject CardPanel;
    public Text FellowerCountText;
    public List<Image> FellowerAvatars = new List<Image>();

    /// <summary>
    /// Follower uids as strings, the form the table reply's follow list uses.
    /// </summary>
    private List<string> _fellowers = new List<string>();

    private bool _isSystemBanker;
    public bool IsSystemBanker
    {
        get { return _isSystemBanker; }
    }

    public bool IsSelfFellowBanker
    {
        get { return _fellowers.Contains(Global.Instance.UID.ToString()); }
    }

    public Transform LocationTransform
    {
        get { return transform; }
    }

    public override void PlayerTakeSeat(S_BullFightRoleInfo role)
    {
        _isSystemBanker = false;
        base.PlayerTakeSeat(role);
    }

    /// <summary>
    /// RoleInfo stays set (with the invalid uid), so callers can read RoleInfo.uid at any time.
    /// </summary>
    public void SystemPlayerTakeSeat()
    {
        base.PlayerTakeSeat(new S_BullFightRoleInfo()
        {
            chairId = 0,
            nickName = Word.SystemBanker,
            money = ConfigManager.GameConfig.SystemBankerMoney
        });
        _isSystemBanker = true;
    }

    public void AddBankerFellower(List<string> follow)
    {
        if (follow == null)
        {
            return;
        }
        foreach (var uid in follow)
        {
            AddFellower(uid, null);
        }
    }

    public void AddBankerFellower(S_PlayerInfoFellowBankerInfo info)
    {
        if (info != null)
        {
            AddFellower(info.uid.ToString(), info.avatar);
        }
    }

    private void AddFellower(string uid, string avatar)
    {
        if (_fellowers.Contains(uid))
        {
            return;
        }
        _fellowers.Add(uid);
        int index = _fellowers.Count - 1;
        if (index < FellowerAvatars.Count)
        {
            FellowerAvatars[index].gameObject.SetActive(true);
            if (!string.IsNullOrEmpty(avatar))
            {
                AsyncImageDownload.CreateSingleton().SetAsyncImage(avatar, FellowerAvatars[index], null, true);
            }
        }
        FellowerCountText.text = _fellowers.Count.ToString();
    }

    public void ClearAllFellower()
    {
        _fellowers.Clear();
        foreach (var avatar in FellowerAvatars)
        {
            avatar.sprite = AvatarPlaceHolder;
            avatar.gameObject.SetActive(false);
        }
        FellowerCountText.text = string.Empty;
    }

    /// <summary>
    /// Shows the banker's hand after the deal.
    /// </summary>
    public void Show(S_BullFighttCardFace cardFace)
    {
        CardPanel.SetActive(true);
        FaceText.text = cardFace.face;
        CardMultiText.text = string.Format("X{0}", cardFace.multi);
    }

    public void Hidden()
    {
        CardPanel.SetActive(false);
        FaceText.text = string.Empty;
        CardMultiText.text = string.Empty;
    }
}
