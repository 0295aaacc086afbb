/// <summary>
/// The seated player's profile sent by onGetBlackRoleInfo.
/// </summary>
public class S_RBWarPlayerDetailInfo
{
	public int uid;
	public string nickname;
	public string avatar;
	public int vip;
	public int level;
	public long money;
}
