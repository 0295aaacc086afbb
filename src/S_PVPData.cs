/*
 * Plain holders for PVP tables: a tab config with reward lists and with open times built from hour
 * and minute nodes, an entry callback, rank rows, and balance rows that carry a DropInfo.
 */
using System.Collections.Generic;

public class S_PVPReward {
	public int id;
	public long count;
}

public class S_PVPTimeNode {
	public int hour;
	public int min;
}

/// <summary>
/// A time window made of two hour and minute nodes; for example, 20:00 to 21:30 is start {20, 0}
/// and end {21, 30}.
/// </summary>
public class S_PVPTime {
	public S_PVPTimeNode start;
	public S_PVPTimeNode end;
}

public class S_PVPTabConfigItem {
	public int id;
	public int type;
	public string name;
	public int room;
	public int count;
	public int minMulti;
	public long gold;
	public long bulletCount;
	public long timer;
	public int startMulti;
    public List<S_PVPReward> reward;
    public List<S_PVPTime> openTime;
    public bool canEnter;
	public bool isPvP;
	public int classType;
	public int vipMinJoin;
	public int vipMinCreate;
}

public class S_PVPEnterCallBack {
    public int playerCount;
    public string tableId;
	public int chairId;
	public int tableType;
}

public class S_PVPRankItem {
    public int uid;
    public int chairId;
	public int score;
	public string nickname;
	public int bullet;
	public int rank;
}

public class S_PVPBalanceItem {

	public int uid;
	public string nickname;
	public long score;
	public DropInfo reward;
}
