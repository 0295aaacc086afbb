/*
 * Plain holders for a ranking competition. The page info nests a list of rank items and two
 * S_GrandCompetitiveWeekTop records. Most reward-bearing types carry a DropInfo next to a
 * rewardContent string. The balance info nests purchase options and two GrandCurrentReward tiers.
 * The buy-chance result ends with a list of GrandRewardLineItem, the score and reward pairs
 * defined in S_Table.cs.
 */
using System.Collections.Generic;

public class S_GrandCompetitiveRankItem {

     public string nickName;
     public int uid;
     public int score;
     /// <summary>
     /// score and scoreString are separate fields, so each one must be set on its own.
     /// </summary>
     public string scoreString;
     public DropInfo rewardInfo;
     public string rewardContent;
     public string img;
     public int index;
}

public class S_GrandCompetitiveWeekTop {
     public string nickName;
     public int uid;
     public int level;
     public int vip;
     public string avatar;
     public int score;
     public string scoreString;
     public string date;
     public int reward;
     public DropInfo rewardInfo;
     public string rewardContent;
     public string img;
}

public class S_GrandCompetitivePageInfo {
     public List<S_GrandCompetitiveRankItem> rankList;
     public S_GrandCompetitiveWeekTop weekTop;
     public int rank;
     public bool hasRankInfo;
     public int score;
     public string activeTime;
     /// <summary>
     /// rankInfo has the same type as weekTop, and hasRankInfo is a separate flag beside it.
     /// </summary>
     public S_GrandCompetitiveWeekTop rankInfo;
     /// <summary>
     /// canEnter is an int, not a bool, so readers compare its numeric value.
     /// </summary>
     public int canEnter;
     public string cdkString;
     public string baseUrl;
     public long endTimer;
}

public class S_GrandCompetitiveRewardItem {
     public string dateStr;
     public string date;
     public int week;
     public DropInfo reward;
     public int rank;
     public string flag;
     public string rewardContent;
     public int status;
     public int notify;
     public string notice;
}

public class S_GrandCompetitiveFamousItem {
     public int uid;
     public string nickName;
     public int score;
     public int level;
     public int vip;
     public string avatar;
     public string date;
     public int index;
}

public class S_GrandCompetitiveDailyRankItem {
     public int uid;
     public string nickName;
     public int score;
     public int level;
     public int vip;
     public string avatar;
     public DropInfo rewardInfo;
     public string rewardContent;
     public string date;
     public bool isShowDate;
     public int index ;
}

public class S_RankFishBuyInfo
{
     public int id;
     public int count;
     public long money;
     public int vip;
}

/// <summary>
/// Holds four float rates next to the integer score, total and highest values; this class only
/// stores them and computes nothing from them.
/// </summary>
public class S_RankFishBalanceInfo
{
     public int score;
     public int total;
     public int highest;
     public int rank;
     public float cannonRate;
     public float vipRate;
     public float addRate;
     public float rate;
     public string content;
     public int buyCount;
     public int buyId;
     public long needMoney;
     public List<S_RankFishBuyInfo> buyInfoList;
     public GrandCurrentReward currentReward;
     public GrandCurrentReward nextReward;
}

/// <summary>
/// Pairs a list of rank numbers with a single DropInfo reward.
/// </summary>
public class GrandCurrentReward
{
     public List<int> ranks;
     public DropInfo reward;
}

/// <summary>
/// Carries chairId and uid with jewel, money, score and bullet longs and a reward line list.
/// </summary>
public class S_RankFishBuyChanceResultInfo
{
     public int chairId;
     public int uid;
     public long jewel;
     public long money;
     public long score;
     public long bullet;
     public List<GrandRewardLineItem> rewardLine;
}
