using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Public fields are filled from server messages by name, so renaming a field stops it from being
/// filled. activated is an int flag, not a bool: test it against 1.
/// </summary>
public  class S_FlagInfo
{
	public int id; //‌关卡id
	public int activated; //‌是否激活 0：未激活 1：激活
	
	public string commit; //‌提交信息
}

public class S_PlayerRoleMulti
{
	public int uid; //角色uid
	public int multi;
	public int chair;
	
}

/// <summary>
/// Nothing in this type keeps countArray, requestArray and requestType the same length. Check each
/// index against every list before reading it.
/// </summary>
public class S_PlayerQuestInfo
{
	public ulong id; //任务编号
	public List<int> countArray; //当前进度数组
	public List<int> requestArray; //目标进度数组
	public List<int> requestType;//任务完成条件

	public int type; //任务类型
	public int timer; //任务产生的时间点数
	public DropInfo lootInfo; //奖励列表
	public string name; //任务名称
	public string content; //任务内容
}

public class S_PlayerQuestRewardInfo //领取奖励
{
	public int uid;
	public DropInfo lootInfo;
}

public class S_ChooseDomainInfo
{
	public  List<string> ips; //域名解析 ip列表
    public  List<string> urls; //域名解析 url列表
}


public class S_TaskItemInfo
{
	public int uid; //玩家Uid
	public int quest; //任务ID
	public int count; //任务进度
	public int alive; //任务存活时间
	public int require; //进度要求
	public DropInfo reward; //任务奖励
	public int status; //任务状态
	public string title; //任务信息
	public int flags; //关卡标识
	public string content; //任务描述
	public int jump; //跳转标识
	public int weight; //权重
	public long lasttime; //最后时间

}

/// <summary>
/// The capital letters in Point, Reward and Status are part of the field name that a message must
/// use.
/// </summary>
public class S_StepConfig
{
	public int id; //level
	public int Point; //活跃度
	public DropInfo Reward; //奖励道具
	public int count; //nil
	public int require; //nil
	public int Status; //nil
}

public class S_PlayerOpenQuestPagerItem
{
	public int count;
	public int require;
	public List<int> step;
	public List<S_StepConfig> config;
}

public class S_TaskRewardInfo //金币钻石奖励
{
	public DropInfo reward; //奖励
	public long money;
	public long jewel;
	public int count; //完成任务类型数量
}

public class S_TaskStepRewardInfo
{
	public DropInfo reward; //奖励
	public long money;
	public long jewel;
}

public class S_StoneComposeInfo //神秘石合成
{
	public int  uid;
	public long money;
	public long jewel;
	public List<S_BagItem> bag;
	public DropInfo lootInfo;
}

#region FishScore

public class S_GFScoreListItem
{
	public int uid;
	public string nickname;
	public int vip;
	public int level;
	public string avatar;
	public long score;
	public DropInfo rewardInfo;
	public int index;
	public float percent;

}
public class S_GFScoreList
{
	public int uid;
	public int rank;
	public long score;
	public long pool;
	public List<S_GFScoreListItem> list;
}

public class S_TableChairBomb //炸弹蟹
{
	public string command; //- "bomb:boss"
	public  int chairId; //位置标识
	public  long FingerTime; //神秘指针剩余时间
	public  int targetId; //被炸玩家
	public  int multi;
	public  long jewel; //玩家钻石数量
	public  long money; //玩家金币数量
	public  int itemId; //道具ID
	public  int itemCount; //道具数量
	public  long BombTime; //冰冻蟹剩余时间
	public  long BombCoolDown; //炸弹冷却时间
}
#endregion
#region PlayerAccount

public class S_CreatePrivateRoomCallBackInfo{
	public bool hasBeen;
	public int playerCount; //容纳的人数
	public S_PVPTabConfigItem levelInfo;
	public string tableId;
	public int chairId;
	public int tableType;
	public S_Player masterInfo;
	public List< S_Player> players; //玩家列表

}

public class S_BuyPlayerScoreChangeInfo
{
	public int chairId;
	public int uid;
	
	public long jewel;
	public long money;
	public long nextMoney;
	
	public float rate;
}

public class S_TommowGiftPageInfo //T+1礼包：领取界面信息
{
	public  DropInfo rewardInfo; //奖励信息
	public  long rewardTime; //领取倒计时
	public  bool canReward;//是否可以领取奖励
	public  long money; //锁定金币
	public  long jewel; //锁定钻石
}

public class S_TommowRewardInfo //T+1礼包：领取奖励过后返回的信息
{
	public  DropInfo lootInfo; //奖励信息
	public  bool hasNext; //是否有下一份
	public  DropInfo rewardInfo; //领取结果显示 道具
	public  long rewardTime; //领取倒计时
	public  long money; //金币
	public  long jewel; //钻石
	public bool end;
}

public class S_DiscountPayArrayItem
{
	public int tradeId;
	public int payType;
	public float payAmount;
	public string content;
	public long goldAmount;
	public long jewelAmount;
	public List<DropItem> items;
	/// <summary>
	/// This is a delegate, not message data. A JSON message cannot set it, so it stays null until
	/// code assigns a handler.
	/// </summary>
	public GenericDelegate<S_TradeItem> Handle;
	public int index;
}
#endregion

/// <summary>
/// first, free and other are int codes, not bools. other uses -1 for no limit.
/// </summary>
public class S_LimitedRechargeTradeInfo //限时礼包tradeList
{
	public int id; //挡位
	public float pay; //需要充值的金额
	public long count; //记数量(可能为金币钻石)
	public int type; //商品存储类型 1钻石 2金币
	public int first; //翻倍数量 1表示翻倍
	public int free; //首充免费道具数量
	public int other; //单笔购买 可购买道具类型 -1为不限制 1为流星 2为钻头
	public string content; //描述
	public string firstContent;//首充描述
	public DropInfo loot; //道具掉落
	public int misc; // 玩家当天充值次数
	public bool AlreadyBuy; //是否已经选中
	public int index;//商品编号
	public bool IsSelected;
}

public class S_LimitedRechargeInfo //限时礼包
{
	public S_LimitedRechargeTradeInfo tradeInfo;
	public long startTime; //礼包有效开始时间
	public long endTime; //礼包有效结束时间 ,0表示长期有效
	public bool isCanBuy; //是否能买， 此处为鱼机，在非运营商环境使用
}

public class S_DailyPayItem //每日礼包
{
	public int id; //挡位
	public string name; //名字
	public string content; //内容
	public int count; //最大可供购买的次数
	public int misc; //玩家当前购买的次数
	public bool canBuy;//是否能够购买
	public List<S_LimitedRechargeTradeInfo> tradeList;
	public bool isSelected; //是否选中自身
}
#region LuckyPay
public class S_LuckyPayItem
{
	public int id; //挡位
	public string name; //名字
	public int pay; //需要充值的金额
	public int tradeId; //商城对应编号（对应在线商城）
	public int mean; //中奖倍数
	public long minVal; //倍数范围最小
	public long maxVal; //倍数范围最大
	public bool canBuy; //此处为鱼机专用
	public int surplus;//幸运付剩余命名数量
}

public class S_LuckyPayLogItem
{
	public string nickName; //昵称
	public int vip; //vip等级
	public string avatar; //头像
	public int level; //玩家等级
	public int pay; //幸运付金额
	public int coin; //中奖金币
	public float rate; //中奖倍率
}

public class S_LuckyPayInfo
{
	public List<S_LuckyPayItem> tradeList;
	public List<S_LuckyPayLogItem> luckLog;
}

#endregion
public class S_GiftBagInfo
{
	public List<GiftItemInfo> list;
}

/// <summary>
/// first and free are ints used as flags. other is a long even though its comment describes a
/// yes/no value.
/// </summary>
public class GiftItemInfo
{
	public int id; //id
	public int first; //首充不显示道具
	public long other; //弹出框购买后是否还显示该道具
	public long count; //金币数量或者团数量
	public int type; //0表示金币钻石，1表示道具
	public float pay; //消费金额
	public string content; //文本内容
	public int free; //首次显示免费(1免费、不免费)
	public GiftItems loot; //商品
	/// <summary>
	/// Starts true. It only becomes false when something assigns false.
	/// </summary>
	public bool canBuy = true;
}

public class GiftItems
{
	public long gold; //奖励获得的金币数量
	public long jewel;
	public List<DropItem> items;
}

public class BombChangeChair //转换位置
{
	public int chairId; //新位置
	public long multi;
	public int type;
	public int count;
}

public class BombOutCoin //开火获得掉落
{
	public long reward;
	public bool killBoss;
	public int chairId;
	public int uid;
	public float x;
	public float y;
	public long money;
	public int id; //鱼编号
	public int timer; //鱼存活时间
	public float speed; //鱼速度
}

public class BombBossFishCome //boss准备出现，通知客户端做准备动画
{
	public long liveTimer; //boss在场景存活时间
	public int id; //bossID
	public long pool; //BOSS血量
	public int bossType; //Boss种类
}

public class BombBossFishDie //boss死亡通知客户端死亡动画
{
	public int uid; //- 玩家UID
	public int id; //- 鱼ID
	public long coin; //- 玩家此次开火获得的总金币数量
	public long money; //- 玩家此次开火获得的总金币数量
	public int bossMulti;
}

public class S_NobleGiftConfig
{
	public int id;
	public float pay;
	public string name;
	public string title;
	public string content;
	public DropInfo reward;
}
public class S_OpenConfigItem
{
	public int id;
	public int type; //标识符
	public string name; //钥匙名称
	public int vip; //增加vip
	public int energy; //增加充能
	public List<S_PVPTime> openTime;

}
public class BombBossLeave //boss离场
{
	public int bossId; //bossId
	public int uid; //玩家Uid
	public int chairId; //玩家位置
}

public class PVPPlayerLeaveQueueInfo //离开排队
{
	public int count; //当前排队人数
	public int uid; //排队玩家uid
	public S_Player masterInfo;
}

public class HornChatInfo
{
	public int sender;
	public string message;
	public bool priority;
	public long delayTime;
}

public class S_GlobalNews //跑马灯
{
	public string text; //信息
	public long displayTime; //信息显示时间
	public long fadeTime;//信息淡化时间
	public int icon; // 是否描述前面有图标   0 是思密达  1是管理员
	
}
#region LuckyTurntable
public class S_GetRewardPool
{
	public int code;
	public SlotRewardListItem lastFirstPrize;
	public SlotRewardListItem todayFirstPrize;
	public long poolDate;
	public long poolCoin;
	public bool error;
}

public class SlotRewardListItem
{
	public string avatar;
	
	public int uid;
	
	public int id;
	
	public long coin;
	
	public int vip;
	
	public string card;
	
	public string name;
	
	public long total;
	
	public string title;
}
public class S_SlotMachinePrizePool
{
	public string name; //名称
	public int id; //道具    0-7 依次为华 biang 嗨麻了 宇航员 直升机
	/// <summary>
	/// score and amount are strings, so parse them before doing any arithmetic.
	/// </summary>
	public string score;//分数?
	public string amount;//数量?
	public string poolCard;
}

public class S_FruitMachineConfig
{
	public  int multi; //当前玩家选择的倍数
    public  List<int> multiList; //可选的倍数列表
    public  bool error; //错误标识，服务端只在参数错误的情况下会发送
    public  int code; //错误码
    public  int miniLevel; //玩家需要的最小玩家等级
    public  int miniVipLevel; //玩家需要的最小玩家vip等级
    public  int betsMax; //menu当前图标的下标 前三排已经清零
    public  long maxMulti; //玩家按照最大倍数下注的金额
}

public class S_FruitBetObject
{
	public int id; //swing [1~20]
    public int count; //最终抽奖结果，如果是普通奖励，返回奖励的数量 -1是小玛丽3 -2是大玛丽2 -3是转盘3 -4是跑火车1
}

public class S_FruitMachineReslut
{
	public  int code; //如果code不等于0，显示errMessage
	public  long money;
    public  long userModifyMoney; //每场可以上分的额度，服务端只发送一次数据
    public  int normalId;
    public  int paoHuoCheCount; //跑火车次数
    public  long normalProfit;
    public  long[] specialProfit; //那手气转盘 所获取的分数
    public  int specialType; //当前激活的大奖类型 1是手气转盘 2是大玛丽 3是小玛丽 4是跑火车
    public  string specialName; //错误信息，可能没有该字段
    public  int totalMulti; //游戏赢取分数的总倍数 等于imagesMulti*lineMulti
    public  List<int> specialIds; //所有光亮图标的id
}
public class FruitAnimationConfig
{
	public  int Start;
	public int End;
	public bool IsWise;
	public int Count;
	public bool IsFast;	
	public List<int> LightPoint;
	public bool IsSimple;  //是否需要过场动画

	/// <summary>
	/// Declaring this constructor removes the parameterless one, so every instance is built here
	/// with all seven values. s_index and e_index go to Start and End unchanged.
	/// </summary>
	public FruitAnimationConfig(int s_index,int e_index,bool iswise,int count,bool isfast,List<int> points,bool issimple)
	{
		Start = s_index;
		End = e_index;
		IsWise = iswise;
		Count = count;
		IsFast = isfast;
		// Stores the caller's list itself, not a copy. Later edits to that list change LightPoint
		// too.
		LightPoint = points;
		
		IsSimple = issimple;
	}
}
public class FruitGuessResult
{
	public  int code ;
	public long money; //玩家金币，如果猜失败了， money就是玩法最新的金币
    public long modifyMoney; //item.coin的所以只有当code 不等于1时才发送
	public int dice;
	public bool winFlag;
	public long coin; //只在猜成功后才发送数据
	public bool error;
}
#endregion
public class HistoryInfo //历史记录对象
{
	public string rewardName;
	public long betMoney;
	public long winScore;
	public long realmoney;
	public long curmoney;
	public string time; //年月日
	/// <summary>
	/// Like FruitAnimationConfig, this type has no parameterless constructor. time is kept as the
	/// given string and is never parsed here.
	/// </summary>
	public HistoryInfo(string Name,long bet,long win,long real,long cur,string curtime)
	{
		rewardName = Name;
		betMoney = bet;
		winScore = win;
		realmoney = real;
		curmoney = cur;
		time = curtime; //年月日
		
	}
}

public class CommendExit //推荐退出游戏列表
{
	public bool error;
	public int code;
	public List<int> recommendGames;
}

public class TaskRewardTips
{
	public int count;
	public List<int> hasRewardQuestList;
}

public class GlobalTipsControl
{
	public TaskRewardTips TaskRewardTips;
	public int MailTips;
	public int FriendTips;
}

public class GoldFingerFrogConfig
{
	public int code;
	public bool error;
	public List < GoldFingerConfigList> goldCompose; //随机数组
}

public class GoldFingerConfigList
{
	public List < int> stone; //随机数组
	public List<FrofDropItem> compose;//掉落信息
}

public class FrofDropItem
{
	public int id;
	public int count;
	public int type;
}
public class FishSparkPhrase
{
	public List<FishPhraseObject> FishPhrase;
}

public class FishPhraseObject
{
	public int id;
	public List<string> Phrase;
}

public class GetGiftContentSort
{
	public int code;
	public bool error;
	public List<GiftSortInfo> giftPaidContentData;
}

public class GiftSortInfo
{
	public int id;
	public string name;
	public int sort;
}

public class GiftPayControl
{
	/// <summary>
	/// Starts true. Only an explicit assignment turns the limit off.
	/// </summary>
	public  bool LimitOpen=true;
}

public class AuthLisenceWay
{
	public int code;
	public bool error;
	public List<int> plcMethod;
}
