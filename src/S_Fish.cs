/*
 * Plain holders for fish and bullet state: a fish with path, timing and type fields, and two
 * bullet records, C_Bullet and S_Bullet, that both carry a ulong bulletId.
 */
using UnityEngine;

public class S_Fish {
	public int Id;
	public float moveSpeed;
	public long createTime;
	public int pathId;
	public long pathDelay;
	public Point pathOffset;
	public int type;
	public int specialType;
	public long startDuration;
	public long endDuration;
	public int isPSR;
	public bool isSummon;
	/// <summary>
	/// Starts at -1 and keeps that value unless something assigns it.
	/// </summary>
	public int newType = -1;
}

public class C_Bullet {
	public float Angle;
	public ulong Time;
	public ulong bulletId;
}

public class S_Bullet {
	public int chairId;
	public int cannonType;
	public int energyCannon;
	public ulong Id;
	public int speedMulti;
	public long createTime;
	public float rotation;
	public Point position;
	public int targetId;
	public int type;
	public ulong bulletId;
	public int hitRewardType;
}
