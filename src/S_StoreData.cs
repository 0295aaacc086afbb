/*
 * Plain holders for store, trade and reward data. S_TradeConfig nests its trade list and a
 * NobleGift. That gift's Reward lists S_RewardList id and count pairs with int gold and jewel. The
 * sell and buy results each carry a bag list.
 */
using System.Collections.Generic;

public class ItemTemplate
{
    public int id;
    public long jewel;
}

public class S_TradeItem
{
    public int id;
    /// <summary>
    /// pay is a float, so amounts with fractions such as 6.5 fit.
    /// </summary>
    public float pay;
    public int count;
    public int type;
    public int first;
    public int free;
    public string content;
}

public class S_LevelUpReward
{
    public int uid;
    public int cid;
    public int level;
    public DropInfo reward;
}

public class S_SignIn
{
    public int reward;
    public int vipMulti;
    public int rewardCount;
    public int money;
}

public class S_SellItem
{
    public long modify;
    public long money;
    public List<S_BagItem> bag;
}

public class S_BuyItem
{
    public long modify;
    public long jewel;
    public long money;
    public List<S_BagItem> bag;
}

public class S_TradeConfig
{
    public List<S_TradeItem> tradeList;
    public int vipLevel;
    public int currVipExp;
    public int nextVipExp;
    public int needExp;
    public string tradeStoreText;
    public NobleGift nobleGift;
}

public class NobleGift
{
    public int id;
    public int pay;
    public string name;
    public string title;
    public string content;
    public Reward reward;
}

/// <summary>
/// Reward keeps gold and jewel as ints, while DropInfo keeps gold as a long, so the two shapes are
/// not interchangeable.
/// </summary>
public class Reward
{
    public List<S_RewardList> items;
    public int gold;
    public int jewel;
}

public class S_RewardList
{
    public int id;
    public int count;
}

public class S_VIPItem
{
    public int id;
    public int vipLevel;
    public int cash;
    public int signMulti;
    public int horn;
    public int vipIOU;
    public string unlockContent;
    public string rewardContent;
    public DropInfo reward;
}
