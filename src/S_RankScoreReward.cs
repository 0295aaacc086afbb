/// <summary>
/// Two plain holders pairing a DropInfo with money and jewel; the second adds uid and cid.
/// </summary>
public class S_GrandCompetitiveRewardInfo
{
     public DropInfo rewardInfo;
     public long money;
     public long jewel;
}

public class S_RankScoreReward
{
     public int uid;
     public int cid;
     public long money;
     public long jewel;
     public DropInfo rewardInfo;
}
