/*
 * Plain holder of jewel, score, bullet and uid with a reward line list.
 */
using System.Collections.Generic;
using UnityEngine;

public class S_ResetPlayerRankInfo {
    public long jewel;
	public long score;
	public long bullet;
	public int uid;
	public List<GrandRewardLineItem> rewardLine;
}
