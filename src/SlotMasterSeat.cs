using UnityEngine.UI;

/// <summary>
/// The slot-machine banker seat (SlotMachineControl.Master).
/// The banker: a player, or the system banker while the seat is empty, shown as the player's own
/// seat is. Also shows the round's total stake and the banker's last reward.
/// </summary>
public class SlotMasterSeat : SlotMachineSelfSeat
{
    public Text TotleCoinText;
    public Text LastRewardText;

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
        NickName = role.nickName;
        Avatar = role.avatar;
        Money = role.money;
    }

    public void PlayerLeaveSeat()
    {
        _role = null;
        NickName = Word.SystemBanker;
        Avatar = null;
        Money = ConfigManager.GameConfig.SystemBankerMoney;
    }
}
