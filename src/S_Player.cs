/*
 * Plain holders for the player record, its nested S_PayOpenInfo switches, a payment record and a
 * share result. S_Player sets three fields at declaration, and these defaults stand unless
 * something assigns them.
 */
using System.Collections.Generic;
using UnityEngine;

public class S_PayOpenInfo {
	public bool upDaily;
	public bool timerPay;
	public bool paidGift;
	public bool SuperLuckyDraw;
	public bool TomorrowGift;
}

public class S_Player {

	public int uid;
	public string nickname;
	public int sex;
	public int level;
	public string avatar;
	public int vip_level;
	public long jewel;
	public long money;
	public long max_money;
	public long curr_exp;
	public long next_exp;
	public long cash;
	public int cannon;
	public long energy;
	/// <summary>
	/// Starts at 15, with all four low bits set.
	/// </summary>
	public int miniMask = 15;
	public bool isNoble;
	public bool needNobleReward;
	public bool isAutoFire;
	public int tomorrow;
	public int nobleDate;
	public bool dayFirst;
	public List<int> supperDoor;
	/// <summary>
	/// These two times are stored as doubles, unlike the long and int counters around them.
	/// </summary>
	public double timerPayNextTime;
	public double tomorrowNextTime;
	/// <summary>
	/// authPhone and rankOpen start true, unlike every other bool in this class, which defaults to
	/// false.
	/// </summary>
	public bool authPhone = true;
	public bool rankOpen = true;
	public bool isPlcPlayer;
	public bool payLimitFlag;
	public bool dayPlayFirst;
	public S_PayOpenInfo payOpenInfo;
    public bool accountCancelFlag;
    public bool payAuthFlag;
    public bool avatarFlag;
    public bool newAuthPlayer;
    public string authPhoneNO;
}

public class S_YLPayInfo {
	public int amount;
	public string OutOrderId;
	public string tn;
}

public class S_MainpageShareInfo {
	public bool error;
	public int code;
	public string command;
	public string url;
	public string title;
	public string content;
	public string rewardContent;
}
