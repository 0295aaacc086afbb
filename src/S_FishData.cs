/*
 * Plain holders for a catch result, whose per-fish items each pair an isdrop flag with a DropInfo,
 * and for a clientTime and serverTime pair.
 */
using System.Collections.Generic;

public class S_CatchFishItem
{
    public int id;
    public int fishPrice;
    public int hitType;
    public int chairId;
    public ulong bulletID;
    public bool isdrop;
    public DropInfo dropInfo;
    public bool isPSR;
    public int hitExp;
    public int hitExpTotal;
    public int hitReward;
    public int fishScore;
}

public class S_CatchFish
{
    public List<S_CatchFishItem> catchFish;
    public long money;
    public int bulletCount;
    public int score;
    public int highestScore;
}

public class S_CheckTimeResult
{
    public long clientTime;
    public long serverTime;
}
