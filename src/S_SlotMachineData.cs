/*
 * Plain holders for a slot machine table. They hold table state with a banker, two multiplier
 * lists and coin totals. They also hold balance results that name a card face and a first-reward
 * player, and a banker queue.
 */
using System.Collections.Generic;

public class S_SlotMachineTableInfo
{
    public string status;
    public int timer;
    public int lastIdx;
    public int lastReward;
    public S_BullFightRoleInfo banker;
    public List<int> selfMulti;
    public List<int> tableMulti;
    public long userCoin;
    public long totalCoin;
    public long poolCoin;
}

public class S_FirstRewardPlayer
{
    public string nickname;
    public long reward;
    public string avatar;
    public int vip;
}

/// <summary>
/// Holds a player's modify and money values together with the pool coin value.
/// </summary>
public class S_PlayerShakeInfo {
    public int uid;
    public int modify;
    public long money;
    public int type;
    public long poolCoin;
}

public class S_SlotMachineCardInfo {
    public int id;
    public string name;
    public int index;
    public int multi;
    public int type;
    public int come;
}

public class S_SlotMachineBalanceInfo
{
    public int timer;
    /// <summary>
    /// hasFirst is an int beside the firstPlayer object, so the flag and the object are set
    /// separately.
    /// </summary>
    public int hasFirst;
    public S_FirstRewardPlayer firstPlayer;
    public S_SlotMachineCardInfo cardFace;
    public bool burstBanker;
    public long poolCoin;
}

public class S_MultiCacheInfo
{
    /// <summary>
    /// modify and money are longs while type stays an int.
    /// </summary>
    public long modify;
    public long money;
    public int type;
}

public class S_SlotMachineBalancePlayer
{
    public int uid;
    public long modify;
    public long money;
    public long bankerMoney;
}

public class S_SlotBankerQueueInfo
{
    public List<S_BullFightRoleInfo> bankerQueue;
    public long bankerMoney;
    public long offBankerMoney;
}

public class S_ShakeMultiContinueInfo
{
    public int uid;
    public long modify;
    public long money;
    /// <summary>
    /// multiArray carries a list of int multipliers with this uid's modify and money values.
    /// </summary>
    public List<int> multiArray;
}
