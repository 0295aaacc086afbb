// Missing own class, written from its callers: the seated player's profile sent by onGetBlackRoleInfo.

public class S_RBWarPlayerDetailInfo
{
	public int uid;
	public string nickname;
	public string avatar;
	public int vip;
	public int level;
	public long money;
}
