/*
 * Plain holders for sign-in. The page info lists per-day rewards by item id and count and weekly
 * rewards as DropInfo, and the new-info result adds money, jewel and counters.
 */
using System.Collections.Generic;

public class S_SignInDayReardInfo
{
    public int id;
    public int day;
    public int type;
    public int itemId;
    public int itemCount;
}

public class S_SignInWeeklyRewardItem
{
    public int id;
    public int day;
    public DropInfo reward;
}

public class S_SignInPageInfo
{
    public int weekDate;
    public bool isSigned;
    public int rewardCount;
    public int nextRewardCount;
    public int dateCount;
    /// <summary>
    /// vipMulti is a float here, while S_SignIn in S_StoreData.cs holds an int one.
    /// </summary>
    public float vipMulti;
    public List<S_SignInDayReardInfo> signDayReward;
    public List<S_SignInWeeklyRewardItem> signWeekReward;
}

public class S_SigninNewInfo
{
    public DropInfo rewardInfo;
    public int signDay;
    public int rewardMulti;
    public long money;
    public long jewel;
    public int rewardCount;
    public int nextRewardCount;
    public int dateCount;
}
