using System.Collections.Generic;

/// <summary>
/// The red-black war table sent with the enter reply.
/// tableMulti and selfMulti are indexed by door; timer is in milliseconds.
/// </summary>
public class S_RBWarTableInfo
{
	public string status;
	public int timer;
	public int openChat;
	public long pool;
	public List<S_RBWarRoleInfo> role;
	public List<long> tableMulti;
	public List<long> selfMulti;
	public List<S_RBWarOutComeItem> outCome;
}

/// <summary>
/// One past round: win is 0 for black and 1 for red (RBTrendDot.DotTypeEnum), face the winning hand type.
/// </summary>
public class S_RBWarOutComeItem
{
	public int win;
	public string face;
}
