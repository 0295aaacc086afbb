/// <summary>
/// Plain holder of a chair, uid, reward time and reward type.
/// </summary>
public class S_SuddenRewardInfo
{
    public int chairId;
    public int uid;
    public int rewardTime;
    public int rewardType;
}
