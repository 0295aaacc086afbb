/// <summary>
/// The red-black war reward pool push.
/// bigWinner.nickname "none" means nobody has won the pool yet.
/// </summary>
public class S_RBRewardPoolDetail
{
	public long pool;
	public string content;
	public S_RBWarBigWinner bigWinner;
}

public class S_RBWarBigWinner
{
	public string nickname;
	public string avatar;
	public long specialReward;
}
