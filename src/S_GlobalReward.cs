/// <summary>
/// Plain holder pairing a uid and a DropInfo with money and jewel totals.
/// </summary>
public class S_GlobalReward {
     public int uid;
     public DropInfo rewardInfo;
     public long money;
     public long jewel;
}
