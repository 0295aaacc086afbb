/*
 * Plain holders for dice outcomes with money and win score, and a balance with multiplier, dice
 * and reward.
 */
using System.Collections.Generic;

public class S_WaterSlotDicePageInfo
{
    public List<int> diceOutCome;
    public long money;
    public long winScore;
}

public class S_WaterSlotBalanceInfo {
    public long money;
    public long rewardMulti;
    public List<int> diceArray;
    public int diceFace;
    public long rewardScore;
}
