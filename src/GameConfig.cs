/*
 * Holds the client's constants for a fishing game and its side games: screen bounds and cannon
 * seats, sizes, timings, remote file addresses, store product ids, item, drop and fish type
 * numbers, and lookup tables that turn ids into display names, billing codes and analytics event
 * ids. Nearly every field is a readonly instance field filled by its initializer, so each
 * GameConfig instance builds its own copy of every list and dictionary, and a few fields are left
 * writable. Server endpoints are computed properties that join a scheme, the gate host stored in
 * PlayerPrefs and a fixed path, so setting ServerGateBASE redirects every later endpoint read at
 * once. Several tables share id spaces with the int fields, so an id changed in one place must
 * also be changed in the tables that use it. Dictionary initializers call Add, so a duplicated key
 * throws ArgumentException when an instance is constructed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// No base class and no constructor, so each field takes its initializer when an instance is
/// created. Instances share data only through the static ServerGateBASE and ServerGate, which keep
/// no field of their own and read PlayerPrefs. Readonly stops a field from being reassigned, but
/// any holder of an instance can still change the lists and dictionaries it points to.
/// </summary>
public class GameConfig
{
	#region 定位
	#region 静态坐标
	/// <summary>
	/// Writable, unlike most fields here, so a change made through one instance is seen by every
	/// reader of that instance but not by other instances. If callers scale it by elapsed seconds,
	/// a bullet crosses the 1280-unit screen width in 1280 / 800 = 1.6 seconds.
	/// </summary>
	public float BulletSpeed = 800.0f;
	/// <summary>
	/// The four bounds span 1280 by 720 units centred on the origin. 1280 / 720 = 1.777..., the
	/// same value StandAspectRatio computes as 16 / 9, so changing one pair of bounds without the
	/// other breaks that match.
	/// </summary>
	public float ScreenXMin = -640;
	public float ScreenXMax = 640;
	public float ScreenYMin = -360;
	public float ScreenYMax = 360;
	/// <summary>
	/// Four seats. Indices 0 and 1 sit at the bottom (y -286) and 2 and 3 at the top (y 286),
	/// mirrored at x -240 and 240, so the order runs counter-clockwise: bottom-left, bottom-right,
	/// top-right, top-left. Each seat is 360 - 286 = 74 units inside the vertical bound. Reading
	/// index 4 throws ArgumentOutOfRangeException unless a fifth seat has been appended to this
	/// writable list.
	/// </summary>
	public List<Vector2> CannonPositions = new List<Vector2>()
	{
		new Vector2(-240, -286),
		new Vector2(240, -286),
		new Vector2(240, 286),
		new Vector2(-240, 286),
	};
	#endregion 静态坐标
	#endregion 定位

	#region 尺寸
	public float NetOpenRadius=50;
	public float BulletRadius=22;
	public float BulletSpace=50.0f;
	#endregion 尺寸

	#region URL

    /// <summary>
    /// The addresses in this block are fixed strings and do not go through ServerGateBASE like the
    /// endpoint properties at the end of the class, so changing the stored gate host leaves them as
    /// they are. Entries holding {0}, such as ChatHistoryURL and PutImageURL, are composite format
    /// strings for string.Format. OnlineCustomerUrl takes two arguments, {0} and {1}, and
    /// formatting it with only one throws FormatException.
    /// </summary>
    public readonly string ChooseDomainURL = "https://domain-config.example/uri.json";
	//头像
	public readonly string DefaultHeaderURL = "http://media-bucket.example/header%2F0ecf5c30-9964-4dcf-9700-379480b5f4ca.png";
	/// <summary>
	/// Ten avatar addresses. Their file numbers run 1 to 10 while list indices run 0 to 9, so index
	/// 0 names file 1 and index 9 names file 10. Reading index 10 throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public List<string> HeaderURLs = new List<string>()
	{
		"http://media-bucket.example/header/header1.png",
		"http://media-bucket.example/header/header2.png",
		"http://media-bucket.example/header/header3.png",
		"http://media-bucket.example/header/header4.png",
		"http://media-bucket.example/header/header5.png",
		"http://media-bucket.example/header/header6.png",
		"http://media-bucket.example/header/header7.png",
		"http://media-bucket.example/header/header8.png",
		"http://media-bucket.example/header/header9.png",
		"http://media-bucket.example/header/header10.png",
	};

	//聊天记录
	public readonly string ChatHistoryURL = "http://media-bucket.example/chats/{0}.json";

	//快捷语
	public readonly string FishGamePhraseURL = "http://media-bucket.example/phrase/fishQuickPhrase.json";
	public readonly string miniQuickPhrase = "http://media-bucket.example/phrase/MiniGamePhraseURL.json";
	//头像URL
	public readonly string PutImageURL = "http://avatar-upload.example/{0}.png";

	//活动配置文件URL
	public readonly string GetActivityConfigURL = "http://activity-bucket.example/activity/activityConfigNew.json";

	//鱼说话配置URL
	public readonly string FishSpeakConfigURL = "https://media-bucket.example/config/fishphrase.json";

    //水果机 快捷语
    public readonly string MiniGamePhraseURL = "http://media-bucket.example/phrase/miniQuickPhrase.json";
	//不可见点
	public readonly Vector3 InVisiablePosition = Vector3.one * 100000.0f;

	//服务器端口号
	public readonly int ServerPort = 3014;

	//鱼配置表路径
	public readonly string FishConfigPath = "Config/FishConfig/";
	//轨迹表路径
	public readonly string TrackConfigPath = "Config/PathConfig/";
	//鱼的材质球路径
	public readonly string FishMaterialPath = "FishMaterial/";
	//炮配置表路径
	public readonly string CannonMultiConfigPath = "Config/CannonConfig/cannonMulti";
	/// <summary>
	/// FishConfigPath and TrackConfigPath end in a slash, so a file name is appended to them. The
	/// cannon, whole-table and item-template paths each name a single resource. None of these paths
	/// carries a file extension, and being relative they do not depend on any server host.
	/// </summary>
	public readonly string CannonTypeConfigPath = "Config/CannonConfig/cannonType";
	//路径配置表路径
	public readonly string AllPathConfigPath = "Config/PathConfig/PathConfig";
	//鱼配置表路径
	public readonly string AllFishConfigPath = "Config/FishConfig/FishConfig";

	//物品模板配置表路径
	public readonly string ItemTemplateConfigPath = "Config/itemTemplate";

    public readonly string GetFragmentConfigURL = "http://media-bucket.example/game/jigsaw/jigsewConfig.json";
    public readonly string QuadPath = "Quad";

    public readonly string TalkingDataAppID = "YOUR_TALKINGDATA_APP_ID";

    public readonly string BuglyAppID = "YOUR_BUGLY_APP_ID";
    #endregion URL

    #region RU
    /// <summary>
    /// Remote rule and table files end in .json, .txt or .bytes, so each must be parsed in its own
    /// format. Like the block above, these fixed addresses ignore ServerGateBASE.
    /// </summary>
    public readonly string GrandCompetitiveRuleURL = "http://activity-bucket.example/activity/blackRole.json";
    public readonly string AppSecret = "YOUR_APP_SECRET";
    //红黑大战规则
    public readonly string RBWarRule = "http://activity-bucket.example/activity/blackRule.json";
    //闪电赛规则
    public readonly string SlotMachineRule = "http://activity-bucket.example/activity/shakeRule.txt";
    //管理系统炮倍配置表
    public readonly string CannonMultiConfigRemotePath = "http://web-bucket.example/config/cannonMulti.json";
    // VIP对应数值配置表
    public readonly string VIPConfigRemotePath = "http://web-bucket.example/config/vipConfig.json";
    //国战活动配置表
    public readonly string FlagConfigPath = "http://activity-bucket.example/activity/flagConfig.json";
    //国战玩法规则
    public readonly string CenterWarRulePath = "http://activity-bucket.example/activity/CenterWarRule.txt";
    //pk赛玩法规则
    public readonly string PKCompetitiveRulePath = "http://activity-bucket.example/activity/PKCompetitveRule.txt";
    //捕鱼赚真钱界面提示语
    public readonly string LoadingTipsPath = "http://activity-bucket.example/activity/LeanTips.txt";
    //点石成金金币炸弹规则
    public readonly string BombGoldRulePath = "http://activity-bucket.example/activity/goldBomb.json";
    //快速赛活动规则
    public readonly string KSCompetitiveRulePath = "http://activity-bucket.example/activity/fastGame.txt";
    //水果机内的规则
    public readonly string FruitMachineRuleImageURL = "https://rules-cdn.example/guizeneirong.bytes";

    //在线客服Url
    public readonly string OnlineCustomerUrl = "http://support.example:3000/kfHome?uid={0}&nickname={1}";

    public readonly string Public_LoginEncryption = "YOUR_LOGIN_ENCRYPTION_KEY";

    //万年青pay
    public readonly string IAPNobelProductID = "noble_888_28_888";
    /// <summary>
    /// Each product id string repeats numbers held in fields below. The gold one carries 32, 50 and
    /// 1280000, matching QuickGoldID, QuickGoldPrice and QuickGoldAmount. The jewel one carries 31,
    /// 50 and 800 for the diamond fields, and the VIP one carries 8, 6 and 30000. IAPNobelProductID
    /// carries 888 and 28, matching NobleGiftID and NobleGiftPrice. Changing a price or amount in
    /// one place without the other leaves them out of step.
    /// </summary>
    public readonly string IAPGoldQuickProductID = "gold_32_50_1280000";
    public readonly string IAPDiamonQuickProductID = "jewel_31_50_800";
    public readonly string IAPVIPQuickProductID = "gold_8_6_30000";
    //牛牛大作战游戏规则
    public readonly string BullFightRuleURL = "http://web-bucket.example/content/commit.txt";
    #endregion RU


    #region Time
    // 子弹发射时间间隔 (/秒)
    public readonly float BulletInterval = 0.25f;
	/// <summary>
	/// A BulletInterval of 0.25 seconds gives 1 / 0.25 = 4 shots per second of continuous fire.
	/// CheckTimeInterval holds 3.0, the same value as BulletCheckTime further down.
	/// </summary>
	public readonly float CheckTimeInterval = 3.0f;
	#endregion Time

	#region String
	//无效UID值
	public readonly int Invalid_UID = -1;
	#endregion String

	//金币排序
	public readonly int ScoreSortOrder = 10;
	/// <summary>
	/// If these are used as renderer sorting orders, larger values draw later and so appear on top:
	/// cannon fire at 15 over score at 10 over coins at 2. Raising CoinSortOrder past 10 would put
	/// coins over the score.
	/// </summary>
	public readonly int CoinSortOrder = 2;
	public readonly int CannonFireSortOrder = 15;
	//玩家过于小白时, 互动鱼在换场时会疯狂旋转
	public readonly int ChangeSceenSpeenMultii = 10;
	public readonly float FishLeaveScreenMaxTime = 2.0f;
	/// <summary>
	/// BonusFishType 2, BossFishType 3 and GoldDragonType 4 are separate fish type numbers, and the
	/// prefab types 100, 101 and 102 lie above them. CrazyBulletType 1 is kept apart from
	/// CrazyBulletNetPrefabType 100.
	/// </summary>
	public readonly int BonusFishType = 2;
	public readonly int GoldDragonType = 4;
	public readonly int CrazyBulletNetPrefabType = 100;
	public readonly int GoldBuffBulletPrefabType = 101;
	public readonly int DiamondBuffBulletPrefabType = 102;
	public readonly int CrazyBulletType = 1;
	/// <summary>
	/// Both are written as a count times 1000 and stored as long: 15 * 1000 = 15000 and 10 * 1000 =
	/// 10000. CDTime below holds 10.0 as a float without that factor, so the two kinds must be
	/// converted before they are compared.
	/// </summary>
	public readonly long LampCDTime = 15 * 1000;
	public readonly long BombCDTime = 10 * 1000;
	/// <summary>
	/// OneNetFishType 39 sits between LightHitType 38 and BombHitType 40, so these three numbers
	/// are consecutive.
	/// </summary>
	public readonly int OneNetFishType = 39;
	public readonly int LightHitType = 38;
	public readonly int BombHitType = 40;
	public readonly float CDTime = 10.0f;
	public readonly long BulletPrepareMaxTime = 200;
	public readonly int BossFishType = 3;
	/// <summary>
	/// GoldDropID 1000 and DiamondDropID 1001 are the keys RewardNameMap names as coins and
	/// diamonds, and TelephoneFare 232 further down is its phone-credit key. Bomb coupons 1 to 5
	/// map through BombType to item ids 237 to 241. RewardNameMap names those ids as the bronze to
	/// diamond bombs, and BagEventIDMap maps them to events 1, 2, 3, 4 and 118. BombBulletMap uses
	/// the same keys 1 to 5; key 3, for example, gives 100000.
	/// </summary>
	public readonly int GoldDropID = 1000;
	public readonly int DiamondDropID = 1001;
	public readonly int AutoFireDropID = 188;
	public readonly int AnyDoorDropID = 150;
	public readonly int BombParkDropID = 10001;
	//鱼趋向哪个颜色(调试用)
	public readonly Color HurtColor = new Color(0.8078f, 0.29f, 0.29f, 1.0f);

	public readonly int MAX_VIP_LEVEL = 9;

	//炮筒个数
	public readonly int MAX_CANNONTYPE = 48;
	/// <summary>
	/// Has no initializer and is set by no constructor, so it holds the int default 0 in every
	/// instance. Because the field is readonly, only a constructor of this class could give it
	/// another value.
	/// </summary>
	public readonly int PrivateRoomType;
	//默认头像ID
	public readonly int DefaultHeaderID = 2;
	//ipad 16:9
	public readonly float StandAspectRatio = (16.0f / 9.0f);
	//子弹被卡住多久，算异常子弹
	public readonly float BulletCheckTime = 3.0f;
	//国战竞技场炮倍限制最低多少
	public readonly int ForgingMinMulti = 1000;
	//国战竞技场炮倍限制最高多少
	public readonly int ForgingMaxMulti = 10000;
	//打一发子弹需要消耗的吉祥石
	public readonly int ForgingNeedLuckyStone = 100;
	//打子弹自动充值金币消耗的钻石数
	public readonly int ForgintNeedDiamond = 20;
	/// <summary>
	/// Holds 2, the same number as BonusFishType. The two stay equal only as long as both are
	/// edited together.
	/// </summary>
	public readonly int FishTypeCanNotBeGoldFinger = 2;
	//正常帧率
	public readonly int targetFrameRate = 30;
	//高频帧率
	public readonly int targetHighFrameRate = 60;
	//贵族礼包ID
    public readonly int NobleGiftID = 888;
    //客服端虚拟道具ID
    public readonly int ClientCrystalID = 10000;
    //贵族礼包价格
    public readonly int NobleGiftPrice = 28;
	//快速购买金币id
	public readonly int QuickGoldID = 32;
	//快速购买金币价格
	public readonly int QuickGoldPrice = 50;
	//快速购买金币数量
	public readonly int QuickGoldAmount = 1280000;
	//快速购买钻石id
	public readonly int QuickDiamonID = 31;
	//快速购买钻石价格
	public readonly int QuickDiamonPrice = 50;
	//快速购买钻石数量
	public readonly int QuickDiamonAmount = 800;
	//快速购买VIPid
	public readonly int QuickVIPId = 8;
	//快速购买VIP价格
	public readonly int QuickVIPPrice = 6;
	//快速购买VIP数量
	public readonly int QuickVIPAmount = 30000;
	//最大缓存子弹数
	public readonly int CacheMaxBulletCount = 20;
	//开心礼包类型
	public readonly int HappyGiftType = 17;
	//魔法礼包类型
	public readonly int MagicGiftType = 19;
	//初级开心礼包ID
	public readonly int PrimaryHappyGift = 85;
	//高级开心礼包ID
	public readonly int SeniorHappyGift = 86;
	//初级魔法礼包ID
	public readonly int PrimaryMagicGift = 87;
	//高级魔法礼包ID
	public readonly int SeniorMagicGift = 88;
	//是否是百度浏览器环境
	public readonly int IsBaiduFLY = 0;

	public readonly int NewRoleGiftJumpID = 666;
	/// <summary>
	/// Holds 19, the same number as MagicGiftType. The two are separate fields, so changing one
	/// leaves the other unchanged.
	/// </summary>
	public readonly int PrivateRoomJumpID = 19;

	//奖励类型映射
	public readonly Dictionary<int, string> RewardNameMap = new Dictionary<int, string>
	{
		{1000,"金币"},
		{1001,"钻石"},
		{1  , "锁定"},
		{2  , "冰冻"},
		{3  , "神灯"},
		{4  , "炸弹"},
		{5  , "狂暴"},
		{6  , "金手指"},
        {16 , "鱼券"},
        {232 , "话费"},
        {233 , "红宝石"},
        {234 , "黄宝石"},
        {235 , "绿宝石"},
        {236 , "紫宝石"},
        {237 , "炸弹-铜"},
        {238 , "炸弹-银"},
        {239 , "炸弹-金"},
        {240 , "炸弹-铂"},
        {241 , "炸弹-钻"}
    };

	//炸弹计算
	public readonly Dictionary<int, int> BombBulletMap = new Dictionary<int, int>
	{
		{1,10000},
		{2,50000},
		{3,100000},
		{4,500000},
		{5,1000000},
	};

	//金手指概率表 ID
	public readonly int GoldFingerTableConfigID = 6;
	//乐园概率表 ID
	public readonly int HappyBombTableConfigID = 7;
	//兑换券ID-->炸弹ID
	public readonly Dictionary<int, int> BombType = new Dictionary<int, int>()
	{
		{1,237},
		{2,238},
		{3,239},
		{4,240},
		{5,241}
	};

	//爱贝计费与服务器对照数据(微信充值与爱贝一样)
	public readonly Dictionary<int, int> AiPayGoodIDMap = new Dictionary<int, int>()
	{
		{888, 17},
		{32, 15},
		{31, 16},
		{37,18},
		{38,19},
		{39,20},
		{40,21},
		{41,29},
		{42,30},
		{43,31},
		{44,32},
		{45,33},
		{46,34},
		{47,35},
		{48,22},
		{49,23},
		{50,24},
		{51,25},
		{52,26},
		{53,27},
		{54,28},
		{58,36},
		{59,37},
		{60,38},
		{61,39},
		{62,40},
		{63,41},
		{64,42},
		{65,43},
		{66,44},
		{67,45},
		{68,46},
		{69,47},
		{70,48},
		{71,49},
		{72,50},
		{73,51},
		{74,52},
		{75,53},
		{76,54},
		{77,55},
		{78,56},
		{79,57},
		{80,58},
		{81,59},
		{82,60},
		{83,61},
		{84,62},
		{85,63},
		{86,64},
		{87,65},
		{88,66},
		{89,67},
		{90,68},
		{91,69},
	};

	//联想计费与服务器对照数据
	public readonly Dictionary<string, string> Lenovo_GoodIDMap = new Dictionary<string, string>()
	{
		{"8","235152"},
		{"9","235153"},
		{"10","235154"},
		{"11","235155"},
		{"12","235156"},
		{"13","235157"},
		{"14","235158"},
		{"32","235159"},
		{"1","235144"},
		{"2","235146"},
		{"3","235147"},
		{"4","235148"},
		{"5","235149"},
		{"6","235150"},
		{"7","235151"},
		{"31","235160"},
		{"888","235161"},
		{"38","235163"},
		{"37","235162"},
		{"39","235164"},
		{"40","235165"},
		{"48","235166"},
		{"49","235167"},
		{"50","235168"},
		{"51","235169"},
		{"52","235170"},
		{"53","235171"},
		{"54","235172"},
		{"41","235173"},
		{"42","235174"},
		{"43","235175"},
		{"44","235176"},
		{"45","235177"},
		{"46","235178"},
		{"47","235179"},
		{"58","235180"},
		{"59","235181"},
		{"60","235182"},
		{"61","235183"},
		{"62","235184"},
		{"63","235185"},
		{"64","235186"},
		{"65","235187"},
		{"66","235188"},
		{"67","235189"},
		{"68","235190"},
		{"69","235191"},
		{"70","235192"},
		{"71","235193"},
		{"72","235194"},
		{"73","235195"},
		{"74","235196"},
		{"75","235197"},
		{"76","235198"},
		{"77","235199"},
		{"78","235200"},
		{"79","235201"},
		{"80","235202"},
		{"81","235203"},
		{"82","235204"},
		{"83","235205"},
		{"84","235206"},
		{"85","235207"},
		{"86","235208"},
		{"87","235209"},
		{"88","235210"},
		{"89","235211"},
		{"90","235212"},
		{"91","235213"},
	};

	//battery百度支付
	public readonly Dictionary<string, string> BAIDU_Key_Map = new Dictionary<string, string>();

	//----------------------------------pay------------------------------------------
	//      UID//
	//      LEVEL//
	//      VIP//
	//      TRADEID//
	//--------------------------------------------------------------------

	public Dictionary<string, object> PayInfo = new Dictionary<string, object>()
	{
		{"UID",null},
		{"LEVEL",null},
		{"VIP",null},
		{"TRADEID",null}
	};

	//场景映射
	public readonly Dictionary<int, string> SceneMap = new Dictionary<int, string>()
	{
		{(int)PlayerData.GameScene.GAME_LOGIN,"登录界面"},
		{(int)PlayerData.GameScene.GAME_MAIN, "主界面"},
		{(int)PlayerData.GameScene.GAME_FISHING, "普通渔场"},
		{(int)PlayerData.GameScene.GAME_LOADING, "Loading界面"},
		{(int)PlayerData.GameScene.GAME_GOLDFINGER, "点石成金"},
		{(int)PlayerData.GameScene.GAME_SLOTMACHINE, "水浒传"},
		{(int)PlayerData.GameScene.GAME_BULLFIGHT, "百人"},
		{(int)PlayerData.GameScene.GAME_LUCKY, "时时乐"},
		{(int)PlayerData.GameScene.GAME_DICE, "骰子"},
		{(int)PlayerData.GameScene.GAME_GrandCompetitiveReady, "竞技场等待"},
		{(int)PlayerData.GameScene.GAME_GrandCompetitiveLoading, "竞技场"},
		{(int)PlayerData.GameScene.GAME_CENTERSLOTMACHINE, "金沙银鲨"},
		{(int)PlayerData.GameScene.GAME_GrandPVP, "大奖赛"},
		{(int)PlayerData.GameScene.GAME_RBWar, "红黑大战"},
		{(int)PlayerData.GameScene.GAME_CENTERWAR, "逐鹿中原"},
		{(int)PlayerData.GameScene.GAME_BOMBHAPPY, "炸弹乐园"}
    };
	//计费分类
	public readonly Dictionary<int, string> PayEventMap = new Dictionary<int, string>()
	{
		{1, "商城钻石6元"},
		{2, "商城钻石30元"},
		{3, "商城钻石68元"},
		{4, "商城钻石128元"},
		{5, "商城钻石198元"},
		{6, "商城钻石328元"},
		{7, "商城钻石648元"},
		{8, "商城金币6元"},
		{9, "商城金币30元"},
		{10, "商城金币68元"},
		{11, "商城金币128元"},
		{12, "商城金币198元"},
		{13, "商城金币328元"},
		{14, "商城金币648元"},
		{888, "月卡礼包28元"},
		{31, "破产钻石50元"},
		{32, "破产金币50元"},
		{37, "破产钻石8元"},
		{38, "破产金币8元"},
		{39, "破产钻石108元"},
		{40, "破产金币108元"},
		{41, "钻石特惠6元"},
		{42, "钻石特惠30元"},
		{43, "钻石特惠68元"},
		{44, "钻石特惠128元"},
		{45, "钻石特惠198元"},
		{46, "钻石特惠328元"},
		{47, "钻石特惠648元"},
		{48, "金币特惠6元"},
		{49, "金币特惠30元"},
		{50, "金币特惠68元"},
		{51, "金币特惠128元"},
		{52, "金币特惠198元"},
		{53, "金币特惠328元"},
		{54, "金币特惠1元"},
		{58, "首充1元"},
		{59, "充值特惠3元"},
		{60, "充值特惠12元"},
		{61, "充值特惠30元"},
		{62, "充值特惠88元"},
		{63, "充值特惠168元"},
		{64, "充值特惠388元"},
		{65, "充值特惠998元"},
		{66, "每日礼包第1日6元"},
		{67, "每日礼包第2日6元"},
		{68, "每日礼包第3日6元"},
		{69, "每日礼包第1日30元"},
		{70, "每日礼包第2日30元"},
		{71, "每日礼包第3日30元"},
		{72, "每日礼包第1日128元"},
		{73, "每日礼包第2日128元"},
		{74, "每日礼包第3日128元"},
		{75, "每日礼包第1日588元"},
		{76, "每日礼包第2日588元"},
		{77, "每日礼包第3日588元"},
		{78, "限时礼包6元"},
		{79, "限时礼包30元"},
		{80, "限时礼包68元"},
		{81, "限时礼包128元"},
		{82, "限时礼包198元"},
		{83, "限时礼包328元"},
		{84, "限时礼包648元"},
		{85, "乐园18元"},
		{86, "乐园98元"},
		{87, "魔法18元"},
		{88, "魔法98元"},
		{89, "抽奖礼包3元"},
		{90, "抽奖礼包6元"},
		{91, "抽奖礼包12元"},
    };

	//----------------------------------UserInfo------------------------------------------
	//      UID//
	//      LEVEL//
	//      VIP//
	//      CANNON//
	//--------------------------------------------------------------------

	public Dictionary<string, object> UserInfo = new Dictionary<string, object>()
	{
		{"UID",null},
		{"LEVEL",null},
		{"VIP",null},
		{"CANNON",null},
	};

	// 背包物品ID映射事件ID
	public readonly Dictionary<int, int> BagEventIDMap = new Dictionary<int, int>
	{
		{233,5},
		{234,6},
		{235,7},
		{236,8},
		{237,1},
		{238,2},
		{239,3},
		{240,4},
		{241,118},
	};
	// 计费点映射表
	public readonly Dictionary<int, Dictionary<FishingType, int>> FishingEventConfig = new Dictionary<int, Dictionary<FishingType, int>>
	{
		{0,new Dictionary<FishingType, int>{
			{ FishingType.Fishing_1, 40 },
			{ FishingType.Fishing_2, 46 },
			{ FishingType.Fishing_3, 51 },
            { FishingType.BombHappy, 56 },
            { FishingType.GoldFinger, 60},
            { FishingType.GrandCompetive, 64 }} },
		{1,new Dictionary<FishingType, int>{
			{ FishingType.Fishing_1, 43 },
			{ FishingType.Fishing_2, 49 },
            { FishingType.Fishing_3, 54 },
            { FishingType.BombHappy, 59 },
            { FishingType.GoldFinger, 63},
            { FishingType.GrandCompetive, 67 }} },
		{2,new Dictionary<FishingType, int>{
			{ FishingType.Fishing_1, 104 },
			{ FishingType.Fishing_2, 105 } ,
            { FishingType.Fishing_3, 106 },
            { FishingType.BombHappy, 108},
            { FishingType.GoldFinger, 107 },
            { FishingType.GrandCompetive, 116}} },

		{3,new Dictionary<FishingType, int>{
			{ FishingType.Fishing_1, 110 },
			{ FishingType.Fishing_2, 111 },
            { FishingType.Fishing_3, 112 },
            { FishingType.BombHappy, 114 },
            { FishingType.GoldFinger, 113 },
            { FishingType.GrandCompetive, 117}} },

		{4,new Dictionary<FishingType, int>{
			{ FishingType.Fishing_1, 41 },
			{ FishingType.Fishing_2, 47 } ,
            { FishingType.Fishing_3, 52 },
            { FishingType.BombHappy, 57 },
            { FishingType.GoldFinger, 61},
            { FishingType.GrandCompetive, 65 }} },
		{5,new Dictionary<FishingType, int>{
			{ FishingType.Fishing_1, 42 },
			{ FishingType.Fishing_2, 48 } ,
            { FishingType.Fishing_3, 53},
            { FishingType.BombHappy, 58 },
            { FishingType.GoldFinger, 62 },
            { FishingType.GrandCompetive, 66 }} },
    };
	// Prop ids (DropTypeEnum) and room types (LowRoomType..HighRoomType)
	public enum PropType { BOMB = 4, FRENZY = 5 }
	/// <summary>
	/// RoomType's values 1, 2 and 3 equal LowRoomType, MiddleRoomType and HighRoomType. PropType's
	/// BOMB 4 and FRENZY 5 are RewardNameMap keys 4 and 5. Casting either enum to int therefore
	/// gives the number the int fields and tables use. FishingEventConfig above is read in two
	/// steps, an outer key from 0 to 5 and then a FishingType. For example,
	/// FishingEventConfig[2][FishingType.Fishing_1] gives 104, and a missing key at either level
	/// throws KeyNotFoundException.
	/// </summary>
	public enum RoomType { Normal = 1, Advanced = 2, Gupao = 3 }
	//------------------------------------EventType

	public enum EventType
	{
		/// <summary>
		/// Values 0 to 120 are written out. Editing any of them changes the number that member
		/// converts to and the EventMap key built from it.
		/// </summary>
		MoblieLogin = 0,
		NickNameRegiestLogin = 1,
		GuestLogin = 2,
		WeChatLogin = 3,
		NickNameLogin = 4,
		SlotMachineEnter = 5,
		SlotMachineUpBanker = 6,
		SlotMachineBet = 7,
		BullFightEnter = 8,
		BullFightUpBanker = 9,
		BullFightBet = 10,
		BullFightWithBanker = 11,
		WaterMaginEnter = 12,
		WaterMaginGameStart = 13,
		LotteyEnter = 14,
		LotteyBet = 15,
		CenterGameEnter = 16,
		CenterGameBet = 17,
		RBWarEnter = 18,
		RBWarBet = 19,
		KSClick = 20,
		KSPrimaryJoinNums = 21,
		KSMiddleJoinNums = 22,
		KSSeniorJoinNums = 23,
		KSMasterJoinNums = 24,
		DJSClick = 25,
		DJSJoinNums = 26,
		DJSScoreBonusClick = 27,
		PKClick = 28,
		PK2JoinNums = 29,
		PK4JoinNums = 30,
		HYYZClick = 31,
		/// <summary>
		/// Going by EventMap's texts, the first digit after Open is the seat count and the rest is
		/// the stake in units of ten thousand. HYYZOpen21 is a two-seat room at 1 × 10000, and
		/// HYYZOpen4100 is a four-seat room at 100 × 10000.
		/// </summary>
		HYYZOpen21 = 32,
		HYYZOpen210 = 33,
		HYYZOpen250 = 34,
		HYYZOpen2100 = 35,
		HYYZOpen41 = 36,
		HYYZOpen410 = 37,
		HYYZOpen450 = 38,
		HYYZOpen4100 = 39,
		HYYZWXInvitation = 40,
		HYYZFriendInvitation = 41,
		DSCJMergeClick = 42,
		DSCJPropGoldFinger = 43,
		DSCJPropCarzy = 44,
		DSCJPropLamp = 45,
		DSCJPropFrozen = 46,
		DSCJPropLock = 47,
        DSCJLotteyClick = 48,
        /// <summary>
        /// The three classic-room blocks each hold 24 members in the same order: Fishing1Enter is
        /// 49, Fishing2Enter 73 and Fishing3Enter 97. Any member of room n therefore equals its
        /// room-1 counterpart plus 24 × (n - 1); for example, Fishing2Chat is 70 + 24 = 94. Adding
        /// a member to only one block breaks that stride.
        /// </summary>
        Fishing1Enter = 49,
        Fishing1PropCarzy = 50,
        Fishing1PropLamp = 51,
        Fishing1PropFrozen = 52,
        Fishing1PropLock = 53,
        Fishing1AutoFire = 54,
        Fishing1LuckydrawClick = 55,
        Fishing1Luckydraw1 = 56,
        Fishing1Luckydraw2 = 57,
        Fishing1Luckydraw3 = 58,
        Fishing1Luckydraw4 = 59,
        Fishing1Luckydraw5 = 60,
        Fishing1Luckydraw6 = 61,
        Fishing1UnLock = 62,
        Fishing1ClickUser = 63,
        Fishing1SendGift1 = 64,
        Fishing1SendGift2 = 65,
        Fishing1SendGift3 = 66,
        Fishing1SendGift4 = 67,
        Fishing1SendGift5 = 68,
        Fishing1SendGift6 = 69,
        Fishing1Chat = 70,
        Fishing1ChangeGun = 71,
        Fishing1Lottey = 72,
        Fishing2Enter = 73,
        Fishing2PropCarzy = 74,
        Fishing2PropLamp = 75,
        Fishing2PropFrozen = 76,
        Fishing2PropLock = 77,
        Fishing2AutoFire = 78,
        Fishing2LuckydrawClick = 79,
        Fishing2Luckydraw1 = 80,
        Fishing2Luckydraw2 = 81,
        Fishing2Luckydraw3 = 82,
        Fishing2Luckydraw4 = 83,
        Fishing2Luckydraw5 = 84,
        Fishing2Luckydraw6 = 85,
        Fishing2UnLock = 86,
        Fishing2ClickUser = 87,
        Fishing2SendGift1 = 88,
        Fishing2SendGift2 = 89,
        Fishing2SendGift3 = 90,
        Fishing2SendGift4 = 91,
        Fishing2SendGift5 = 92,
        Fishing2SendGift6 = 93,
        Fishing2Chat = 94,
        Fishing2ChangeGun = 95,
        Fishing2Lottey = 96,
        Fishing3Enter = 97,
        Fishing3PropCarzy = 98,
        Fishing3PropLamp = 99,
        Fishing3PropFrozen = 100,
        Fishing3PropLock = 101,
        Fishing3AutoFire = 102,
        Fishing3LuckydrawClick = 103,
        Fishing3Luckydraw1 = 104,
        Fishing3Luckydraw2 = 105,
        Fishing3Luckydraw3 = 106,
        Fishing3Luckydraw4 = 107,
        Fishing3Luckydraw5 = 108,
        Fishing3Luckydraw6 = 109,
        Fishing3UnLock = 110,
        Fishing3ClickUser = 111,
        Fishing3SendGift1 = 112,
        Fishing3SendGift2 = 113,
        Fishing3SendGift3 = 114,
        Fishing3SendGift4 = 115,
        Fishing3SendGift5 = 116,
        Fishing3SendGift6 = 117,
        Fishing3Chat = 118,
        Fishing3ChangeGun = 119,
        Fishing3Lottey = 120,
        /// <summary>
        /// From here on no values are written, so each member is the previous one plus one:
        /// MainpageFriend is 121, MainnpageBag 122 and EnterWorld 140. Inserting or removing a
        /// member anywhere below shifts every later value and the EventMap keys built from them.
        /// </summary>
        MainpageFriend,
        MainnpageBag,
        MainnpageBag2Scene,
        MainnpageBagBuy,
        MainpageRank,
        MainpageEmail,
        MainpageActivity,
        MainpageActivity2Scene,
        MainpageTask,
        MainpageTask2Scene,
        MainnpageVIP,
        MainpageVIPBuy,
        MainpageRealName,
        MainpageQuickStart,
        MainpageConvert,
        MainpageShare,
        MainpageChangePassword,
        MainpageChangeAvatar,
        MainpageChangeNickName,
        EnterWorld,
        EnterGoldFinger,
        CheckVersionScuess,
        CheckVersionFail,
        EnterWorldFail,
        //登录礼包相关
        JumpNewRoleGift,
        ClickNewRoleGiftAndShowGuide,
        FristPayInGame,
        //3-9新增
        AllChannelLoginScuess,
        EnterCatchFishSuccess,
        EnterCatchFishFail,
        Click_Fishing_LevelUp,
        Fish_ReporterLevel,
        //联邮通道三合一新增
        ChannelLoginSuccess,
        ChannelCheckVersionFail,
        /// <summary>
        /// These five members take 155 to 159. EventMap has no entries for them or for the three
        /// members on the next line, so reading EventMap with its indexer for any of these eight
        /// throws KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        Event_Carzy_From_GlodFinger, GoldenFingerPropFrozen, GolderFingerButton, GolderFingerLamp, GolderFingerLock,
        /// <summary>
        /// JoinGrandHall, GrandCompetitiveBalanceChange and Rank are 160, 161 and 162. A member
        /// appended after Rank takes 163 and leaves every earlier value unchanged.
        /// </summary>
        JoinGrandHall, GrandCompetitiveBalanceChange, Rank
    };
	// 统计事件映射
	public readonly Dictionary<int, string> EventMap = new Dictionary<int, string>
	{
		{ (int)EventType.MoblieLogin,"手机号登录" },
		{ (int)EventType.NickNameRegiestLogin,"昵称注册登录" },
		{ (int)EventType.GuestLogin,"游客登录" },
		{ (int)EventType.WeChatLogin,"微信登录" },
		{ (int)EventType.NickNameLogin,"昵称登录" },
		{ (int)EventType.SlotMachineEnter,"进入金鲨银" },
		{ (int)EventType.SlotMachineUpBanker,"金鲨银鲨上庄" },
		{ (int)EventType.SlotMachineBet,"金鲨银鲨押注" },
		{ (int)EventType.BullFightEnter,"百人进入" },
		{ (int)EventType.BullFightUpBanker,"百人上庄" },
		{ (int)EventType.BullFightBet,"百人押注" },
		{ (int)EventType.BullFightWithBanker,"百人跟庄" },
		{ (int)EventType.WaterMaginEnter,"水浒传进入" },
		{ (int)EventType.WaterMaginGameStart,"水浒传开始游戏" },
		{ (int)EventType.LotteyEnter,"时时乐进入" },
		{ (int)EventType.LotteyBet,"时时乐押注" },
		{ (int)EventType.CenterGameEnter,"逐鹿中原进入" },
		{ (int)EventType.CenterGameBet,"逐鹿中原押注" },
		{ (int)EventType.RBWarEnter,"红黑大战进入" },
		{ (int)EventType.RBWarBet,"红黑大战押注" },
		{ (int)EventType.KSClick,"点击快速赛" },
		{ (int)EventType.KSPrimaryJoinNums,"参加快速赛初级场" },
		{ (int)EventType.KSMiddleJoinNums,"参加快速赛中级场" },
		{ (int)EventType.KSSeniorJoinNums,"参加快速赛高级场" },
		{ (int)EventType.KSMasterJoinNums,"参加快速赛大师场" },
		{ (int)EventType.DJSClick,"点击大奖赛" },
		{ (int)EventType.DJSJoinNums,"参加大奖赛" },
		{ (int)EventType.DJSScoreBonusClick,"点击大奖赛积分加成" },
		{ (int)EventType.PKClick,"点击pk赛" },
		{ (int)EventType.PK2JoinNums,"参加2人pk赛" },
		{ (int)EventType.PK4JoinNums,"参加4人pk赛" },
		{ (int)EventType.HYYZClick,"点击好友约战" },
		{ (int)EventType.HYYZOpen21,"开2人房间1万" },
		{ (int)EventType.HYYZOpen210,"开2人房间10万" },
		{ (int)EventType.HYYZOpen250,"开2人房间50万" },
		{ (int)EventType.HYYZOpen2100,"开2人房间100万" },
		{ (int)EventType.HYYZOpen41,"开4人房间1万" },
		{ (int)EventType.HYYZOpen410,"开4人房间10万" },
		{ (int)EventType.HYYZOpen450,"开4人房间50万" },
		{ (int)EventType.HYYZOpen4100,"开4人房间100万" },
		{ (int)EventType.HYYZWXInvitation,"好友约战微信邀请" },
		{ (int)EventType.HYYZFriendInvitation,"好友约战好友邀请" },
		{ (int)EventType.DSCJMergeClick,"点石成金晶石合成" },
		{ (int)EventType.DSCJPropGoldFinger,"点石成金道具金手指" },
		{ (int)EventType.DSCJPropCarzy,"点石成金道具狂暴" },
		{ (int)EventType.DSCJPropLamp,"点石成金道具神灯" },
		{ (int)EventType.DSCJPropFrozen,"点石成金道具冰冻" },
		{ (int)EventType.DSCJPropLock,"点石成金道具锁定" },
        { (int)EventType.DSCJLotteyClick,"点石成金时时乐点击" },
        { (int)EventType.Fishing1Enter,"经典初级场进入" },
        { (int)EventType.Fishing1PropCarzy,"经典初级场道具狂暴" },
        { (int)EventType.Fishing1PropLamp,"经典初级场道具神灯" },
        { (int)EventType.Fishing1PropFrozen,"经典初级场道具冰冻" },
        { (int)EventType.Fishing1PropLock,"经典初级场道具锁定" },
        { (int)EventType.Fishing1AutoFire,"经典初级场自动开炮" },
        { (int)EventType.Fishing1LuckydrawClick,"经典初级场点击充值抽奖" },
        { (int)EventType.Fishing1Luckydraw1,"经典初级场充值抽奖普通" },
        { (int)EventType.Fishing1Luckydraw2,"经典初级场充值抽奖青铜" },
        { (int)EventType.Fishing1Luckydraw3,"经典初级场充值抽奖白银" },
        { (int)EventType.Fishing1Luckydraw4,"经典初级场充值抽奖黄金" },
        { (int)EventType.Fishing1Luckydraw5,"经典初级场充值抽奖白金" },
        { (int)EventType.Fishing1Luckydraw6,"经典初级场充值抽奖至尊" },
        { (int)EventType.Fishing1UnLock,"经典初级场解锁" },
        { (int)EventType.Fishing1ClickUser,"经典初级场点击用户头像" },
        { (int)EventType.Fishing1SendGift1,"经典初级场送炸弹" },
        { (int)EventType.Fishing1SendGift2,"经典初级场送啤酒" },
        { (int)EventType.Fishing1SendGift3,"经典初级场送番茄" },
        { (int)EventType.Fishing1SendGift4,"经典初级场送钻戒" },
        { (int)EventType.Fishing1SendGift5,"经典初级场送玫瑰花" },
        { (int)EventType.Fishing1SendGift6,"经典初级场送支票" },
        { (int)EventType.Fishing1Chat,"经典初级场聊天" },
        { (int)EventType.Fishing1ChangeGun,"经典初级场换炮" },
        { (int)EventType.Fishing1Lottey,"经典初级场进入时时乐" },
        { (int)EventType.Fishing2Enter,"经典中级场进入" },
        { (int)EventType.Fishing2PropCarzy,"经典中级场道具狂暴" },
        { (int)EventType.Fishing2PropLamp,"经典中级场道具神灯" },
        { (int)EventType.Fishing2PropFrozen,"经典中级场道具冰冻" },
        { (int)EventType.Fishing2PropLock,"经典中级场道具锁定" },
        { (int)EventType.Fishing2AutoFire,"经典中级场自动开炮" },
        { (int)EventType.Fishing2LuckydrawClick,"经典中级场点击充值抽奖" },
        { (int)EventType.Fishing2Luckydraw1,"经典中级场充值抽奖普通" },
        { (int)EventType.Fishing2Luckydraw2,"经典中级场充值抽奖青铜" },
        { (int)EventType.Fishing2Luckydraw3,"经典中级场充值抽奖白银" },
        { (int)EventType.Fishing2Luckydraw4,"经典中级场充值抽奖黄金" },
        { (int)EventType.Fishing2Luckydraw5,"经典中级场充值抽奖白金" },
        { (int)EventType.Fishing2Luckydraw6,"经典中级场充值抽奖至尊" },
        { (int)EventType.Fishing2UnLock,"经典中级场解锁" },
        { (int)EventType.Fishing2ClickUser,"经典中级场点击用户头像" },
        { (int)EventType.Fishing2SendGift1,"经典中级场送炸弹" },
        { (int)EventType.Fishing2SendGift2,"经典中级场送啤酒" },
        { (int)EventType.Fishing2SendGift3,"经典中级场送番茄" },
        { (int)EventType.Fishing2SendGift4,"经典中级场送钻戒" },
        { (int)EventType.Fishing2SendGift5,"经典中级场送玫瑰花" },
        { (int)EventType.Fishing2SendGift6,"经典中级场送支票" },
        { (int)EventType.Fishing2Chat,"经典中级场聊天" },
        { (int)EventType.Fishing2ChangeGun,"经典中级场换炮" },
        { (int)EventType.Fishing2Lottey,"经典中级场进入时时乐" },
        { (int)EventType.Fishing3Enter,"经典高级场进入" },
        { (int)EventType.Fishing3PropCarzy,"经典高级场道具狂暴" },
        { (int)EventType.Fishing3PropLamp,"经典高级场道具神灯" },
        { (int)EventType.Fishing3PropFrozen,"经典高级场道具冰冻" },
        { (int)EventType.Fishing3PropLock,"经典高级场道具锁定" },
        { (int)EventType.Fishing3AutoFire,"经典高级场自动开炮" },
        { (int)EventType.Fishing3LuckydrawClick,"经典高级场点击充值抽奖" },
        { (int)EventType.Fishing3Luckydraw1,"经典高级场充值抽奖普通" },
        { (int)EventType.Fishing3Luckydraw2,"经典高级场充值抽奖青铜" },
        { (int)EventType.Fishing3Luckydraw3,"经典高级场充值抽奖白银" },
        { (int)EventType.Fishing3Luckydraw4,"经典高级场充值抽奖黄金" },
        { (int)EventType.Fishing3Luckydraw5,"经典高级场充值抽奖白金" },
        { (int)EventType.Fishing3Luckydraw6,"经典高级场充值抽奖至尊" },
        { (int)EventType.Fishing3UnLock,"经典高级场解锁" },
        { (int)EventType.Fishing3ClickUser,"经典高级场点击用户头像" },
        { (int)EventType.Fishing3SendGift1,"经典高级场送炸弹" },
        { (int)EventType.Fishing3SendGift2,"经典高级场送啤酒" },
        { (int)EventType.Fishing3SendGift3,"经典高级场送番茄" },
        { (int)EventType.Fishing3SendGift4,"经典高级场送钻戒" },
        { (int)EventType.Fishing3SendGift5,"经典高级场送玫瑰花" },
        { (int)EventType.Fishing3SendGift6,"经典高级场送支票" },
        { (int)EventType.Fishing3Chat,"经典高级场聊天" },
        { (int)EventType.Fishing3ChangeGun,"经典高级场换炮" },
        { (int)EventType.Fishing3Lottey,"经典高级场进入时时乐" },
        { (int)EventType.MainpageFriend,"点击好友按钮" },
        { (int)EventType.MainnpageBag,"点击背包" },
        { (int)EventType.MainnpageBag2Scene,"从背包跳转场景" },
        { (int)EventType.MainnpageBagBuy,"在背包中购买道具" },
        { (int)EventType.MainpageRank,"点击排行榜" },
        { (int)EventType.MainpageEmail,"点击邮件" },
        { (int)EventType.MainpageActivity,"点击活动" },
        { (int)EventType.MainpageActivity2Scene,"从活动跳转场景" },
        { (int)EventType.MainpageTask,"点击任务" },
        { (int)EventType.MainpageTask2Scene,"从任务跳转场景" },
        { (int)EventType.MainnpageVIP,"点击VIP特权" },
        { (int)EventType.MainpageVIPBuy,"从VIP特权中点击充值" },
        { (int)EventType.MainpageRealName,"点击实名认证" },
        { (int)EventType.MainpageQuickStart,"点击快速开始" },
        { (int)EventType.MainpageConvert,"点击兑换商城" },
        { (int)EventType.MainpageShare,"点击微信分享" },
        { (int)EventType.MainpageChangePassword,"修改密码" },
        { (int)EventType.MainpageChangeAvatar,"修改头像" },
        { (int)EventType.MainpageChangeNickName,"修改昵称" },
        { (int)EventType.EnterWorld,"进入世界成功" },
        { (int)EventType.EnterGoldFinger,"进入点石成金" },
        { (int)EventType.CheckVersionScuess,"校验版本号成功" },
        { (int)EventType.CheckVersionFail,"校验版本号失败" },
        { (int)EventType.EnterWorldFail,"进入世界失败" },
        { (int)EventType.JumpNewRoleGift,"跳出起航礼包" },
        { (int)EventType.ClickNewRoleGiftAndShowGuide,"点击起航礼包出现引导" },
        { (int)EventType.FristPayInGame,"下载之后首次进行充值" },
        { (int)EventType.AllChannelLoginScuess,"所有方式登录成功事件" },
        { (int)EventType.EnterCatchFishSuccess,"进入渔场游戏成功" },
        { (int)EventType.EnterCatchFishFail,"进入渔场游戏失败" },
        { (int)EventType.Click_Fishing_LevelUp,"渔场点击升级炮倍" },
        { (int)EventType.Fish_ReporterLevel,"上报角色升级信息" },
        { (int)EventType.ChannelLoginSuccess,"第三方渠道登录:{0}" },
        { (int)EventType.ChannelCheckVersionFail,"第三方渠道校验版本失败:{0}" }
    };
	public readonly int LoudSpeakerItemCount = 10;

	public readonly Vector3 WaterSlotLoudSpeakerPosition = new Vector3(0f, -70f, 0f);

	//客服端提示用品价格
	public readonly int BossPrice = 500;
	public readonly long EnterHeighRoomLimit = 100000;

	//服务端控制炮倍
	public readonly int ChangeVIP0CannonMulit = 30;
	public readonly string RedPacketGameObjectName = "~RedPacket";
	/// <summary>
	/// Both copy the int values of PlayerData.PayResourceType members when an instance is created,
	/// so they follow that enum's values after a rebuild and are not tied to it in any other way.
	/// </summary>
	public readonly int PayGoldType = (int)PlayerData.PayResourceType.Gold;
	public readonly int PayDiamonType = (int)PlayerData.PayResourceType.Diamon;
	//庄家金额
	public readonly long SystemBankerMoney = 99990000;
	//跑马灯高度
	public readonly float BullFightItemHgiht = 100f;
	//跑马灯移动速度
	public readonly float LoudSpeakerMoveSpeed = 150f;
	//所有场的类型

	//低频场
	public readonly int LowRoomType = 1;
	//中频场
	public readonly int MiddleRoomType = 2;
	//高频场
	public readonly int HighRoomType = 3;
	//大奖赛准备房间
	public readonly int GrandPVPType = 5;
	//金手指进入类型
	public readonly int GoldFingerRoomType = 6;
	//开心炸弹乐园进入类型
	public readonly int HappyBombRoomType = 7;

	//--低频场场炮倍最高到多少
	public readonly int MaxCannonMultiInLowRoom = 30;

	//点石成金中的奖池中芯片的最大数量
	public readonly int MaxChipCountInPool = 30;

	//骰子旋转多久，结算多倍
	public readonly float DiceMultiTime = 20f;
	//签到数据版本：1-玩家每月的签到数据存为一条数据（key格式为SignInList_Year_Month）
	public readonly int SignInVersion = 1;

	//话费的编号
	public readonly int TelephoneFare = 232;

	//新人补贴礼包的ID范围

	public readonly int PreferentialRechargeStartID = 41;
	/// <summary>
	/// Billing ids 41 to 91, used in the int-keyed billing map and in PayEventMap, fall inside this
	/// 41 to 150 range, while 31, 32, 37 to 40 and 888 fall outside it. The two billing maps key
	/// the same ids as int and as string, so an id must be turned into text before the string-keyed
	/// lookup. For example, 888 gives 17 in the int-keyed map and "235161" in the string-keyed one.
	/// </summary>
	public readonly int PreferentialRechargeEndID = 150;
	/// <summary>
	/// Ten rank bands stored as strings. The first three are single ranks and the rest are written
	/// as low-high, so reading a band means splitting on the hyphen. Rank 7 falls in "4-10" at
	/// index 3, and rank 60 falls in "51-100" at index 5.
	/// </summary>
	public readonly List<string> GrandCompetitiveRankConfig = new List<string>() { "1", "2", "3", "4-10", "11-50", "51-100", "101-200", "201-300", "301-500", "500-1000" };
	//人物发送弹幕的类型映射的偏移量
	public readonly int SendGiftOffset = 6;
	//玩家发送的聊天信息的类型Offset
	public readonly int ChatOffset = 7;
	public readonly int AvatarOffset = 9;
    //==================================划分配置===================================================
    // 1 快速赛 
    // 2 pk赛 
    // 3 房间赛

    public readonly int QuickCompetitiveConfigType = 1;
    public readonly int PKCompetitiveConfigType = 2;
    public readonly int PrivateRoomConfigType=3;
    //vip商城最大宽度是166
    public readonly float MaxIpadAspectRatio = 1.464f;// 1200/820; 

	#region Server
	public static string ServerGateBASE
	{
		get { return PlayerPrefs.GetString("ServerGateBASE", "gate.example"); }
		set { PlayerPrefs.SetString("ServerGateBASE", value); }
	}

	/// <summary>
	/// Static alias that returns ServerGateBASE unchanged, so it also reads PlayerPrefs on each
	/// call.
	/// </summary>
	public static string ServerGate
	{
		get { return ServerGateBASE; }
	}

	/// <summary>
	/// Instance alias that returns whatever ServerGateBASE holds, a host name rather than a
	/// resolved IP address.
	/// </summary>
	public string ServerIP
	{
		get { return ServerGateBASE; }
	}

	public string LOGIN_URL
	{
		get { return "https://" + ServerGate + "/user/login"; }
	}

	public string CHANGE_PSWD_URL
	{
		get { return "https://" + ServerGate + "/account/password"; }
	}

	public string REGISTER_URL
	{
		get { return "https://" + ServerGate + "/user"; }
	}

	/// <summary>
	/// Same path as REGISTER_URL with userPlc in place of user, and PLCFastCreate_URL below pairs
	/// with FastCreate_URL the same way.
	/// </summary>
	public string PLCREGISTER_URL
	{
		get { return "https://" + ServerGate + "/userPlc"; }
	}

	public string CREATEROLE_URL
	{
		get { return "https://" + ServerGate + "/account/create/player"; }
	}

	public string FastCreate_URL
	{
		get { return "https://" + ServerGate + "/user/fastCreate"; }
	}

	/// <summary>
	/// Differs from FastCreate_URL only by the trailing /encryption segment; this class does not
	/// choose between the two.
	/// </summary>
	public string FastCreate_URL_Encrypted
	{
		get { return "https://" + ServerGate + "/user/fastCreate/encryption"; }
	}

	public string PLCFastCreate_URL
	{
		get { return "https://" + ServerGate + "/userPlc/fastCreate"; }
	}

	public string PhoneNumberCreate_URL
	{
		get { return "https://" + ServerGate + "/userPlcPhone/create"; }
	}

	/// <summary>
	/// Shares the userPlcPhone prefix with PhoneNumberCreate_URL and MultiModeLogin_URL. Its last
	/// segment is band, which must match the server path exactly.
	/// </summary>
	public string UserBindAccount_URL
	{
		get { return "https://" + ServerGate + "/userPlcPhone/band"; }
	}

	public string GetAliAuthLogin_URL
	{
		get { return "https://" + ServerGate + "/account/onGetAliLoginAuth"; }
	}

	public string MultiModeLogin_URL
	{
		get { return "https://" + ServerGate + "/userPlcPhone/login"; }
	}

	/// <summary>
	/// VERSIONCHECK_URL and RECORD_LOIGIN_URL both sit under /version/, so moving that prefix on
	/// the server means editing both.
	/// </summary>
	public string VERSIONCHECK_URL
	{
		get { return "https://" + ServerGate + "/version/auth"; }
	}

	public string RECORD_LOIGIN_URL
	{
		get { return "https://" + ServerGate + "/version/isUserExist"; }
	}

	/// <summary>
	/// This property and the next four are the payment endpoints. They follow ServerGateBASE,
	/// unlike the store product ids and billing tables above, which stay the same whatever host is
	/// stored.
	/// </summary>
	public string AuthenIAPURL
	{
		get { return "https://" + ServerGate + "/applepay/payment"; }
	}

	public string GetOrderIDURL
	{
		get { return "https://" + ServerGate + "/account/alipay"; }
	}

	public string GetNewOrderIDURL
	{
		get { return "https://" + ServerGate + "/account/getNewOrder"; }
	}

	public string GetPrepareIDUL
	{
		get { return "https://" + ServerGate + "/account/weipay"; }
	}

	public string GetAiPayIDURL
	{
		get { return "https://" + ServerGate + "/account/iapppay"; }
	}

	public string WeChatLogin_URL
	{
		get { return "https://" + ServerGate + "/weichat/login"; }
	}

	public string GetPLCCURL
	{
		get { return "https://" + ServerGate + "/userPlc/smsCode"; }
	}

	public string ChannelLogoutAccountURL
	{
		get { return "https://" + ServerGate + "/account/unbind"; }
	}
	#endregion Server
}
