/*
 * Plain holders for room purchase counts and a lucky draw. The draw info lists items, each with
 * gold bounds and a list of typed reward entries, beside pool and count.
 */
using System.Collections.Generic;

public class S_PrivateRoomInfo
{
    public int currCount;
    public int totalCount;
    public int buyCount;
    public int needJewel;
    public int jewel;
}

public class S_LuckyDrawRewardItem
{
    public int type;
    public int id;
    public int count;
}

public class S_LuckyDrawItem
{
    public int id;
    public string name;
    public int minCount;
    public int minGold;
    public int maxGold;
    public List<S_LuckyDrawRewardItem> rewardInfo;
}

public class S_LuckDrawInfo
{
    public List<S_LuckyDrawItem> list;
    public int pool;
    public int count;
}
