using System;
using UnityEngine;

/// <summary>
/// These are one void callback shape for each arity from 0 to 6. Callbacks that need more arguments
/// need a new overload.
/// </summary>
public delegate void GenericDelegate();
public delegate void GenericDelegate<T1>(T1 t1);
public delegate void GenericDelegate<T1, T2>(T1 t1, T2 t2);
public delegate void GenericDelegate<T1, T2, T3>(T1 t1, T2 t2, T3 t3);
public delegate void GenericDelegate<T1, T2, T3,T4>(T1 t1, T2 t2, T3 t3, T4 t4);
public delegate void GenericDelegate<T1, T2, T3, T4, T5>(T1 t1, T2 t2, T3 t3, T4 t4,T5 t5);
public delegate void GenericDelegate<T1, T2, T3, T4, T5,T6>(T1 t1, T2 t2, T3 t3, T4 t4, T5 t5,T6 t6);


/// <summary>
/// 组件接口 标签用于 UI组件标记
/// </summary>
public interface IDialog
{
    void Close();
}

/// <summary>
/// Spwan and DeSpwan are a pair. Instances from Spwan are meant to be handed back through DeSpwan
/// of the same factory.
/// </summary>
public interface IFactory
{
     Transform Spwan(int type);
     void DeSpwan(Transform instance);
}


/// <summary>
/// Values are implicit and counted from Start = 0, so inserting or reordering a member shifts every
/// member after it. Stored or transmitted numbers would then point at a different sound.
/// </summary>
public enum SoundTypeEnum
{
    Start=0,
    Boss,       //boss
    Main,       //主背景音乐 大厅背景音乐 赚更多背景音乐
    Alarm,      //警告声音
    Bomb,       //炸弹打死了
    Click,      //点击声音
    Close,      //关闭声音
    Combat,      //战斗音乐
    Equipment,     //购买配置购买时的声音
    Explosion,      //打boss死亡的声音
    Frozen,      //冰冻的声音
    Glod,      //金炮命中未死亡声音
    Hit,      //普通炮命中未死亡声音
    Success,      //购买成功声音
    Fire,       //开炮的声音
    L1,         //命中1级鱼声音
    L2,         //命中2级鱼声音
    L3,         //命中3级鱼声音
    L4,         //命中4级鱼声音
    L5,         //命中5级鱼声音
    Thunder,       //闪电鱼银子被打死的声音
    Levelup,    //升级声音
    Lamp,      //激光鱼的声音
    GoldFinger, //摇发财的声音
    Flip,       //翻牌声音 翻牌鱼
    RotateTable,   //转盘声音 转盘鱼
    CoinFly,    //金币飞的声音 摇金币鱼
    /// <summary>
    /// Max is not the last member. It equals 27, and the members after it go on counting from 28.
    /// Max cannot be used as a count or loop bound for the whole enum.
    /// </summary>
    Max,
    Iron,          //打死八戒音乐
    ZhongYiTang,     //关羽的准心音乐
    TiTianXingDao,       //关羽死了音乐
    SongJiang,     //秒杀鱼出现的音效
    LinChong,     //秒杀死亡音效
    ShuiHuZhuan,     // 押注界面背景音乐
    Sha,     //秒杀鱼游动的背景音乐
    Win,     //获得游戏奖励的时候
    Connecting,      //正在连接游戏
    GetScore,      // 结算时得分音效   
    LuZhiShen,       //结算背景音乐

    /// <summary>
    /// The Lottery_1 to Lottery_6 members are in sequence. An index 1 to 6 maps to Lottery_1 +
    /// (index - 1).
    /// </summary>
    Lottery_1,   //坚果
    Lottery_2,   //灯泡
    Lottery_3,   //樱桃灯
    Lottery_4,   //烟花
    Lottery_5,   //硬币
    Lottery_6,   //金元宝
    Lottery_Win,   //推钱

    /// <summary>
    /// Niu_0 to Niu_10 are consecutive, so a hand value n from 0 to 10 maps to Niu_0 + n.
    /// </summary>
    Niu_0,       //没牛
    Niu_1,       //牛一
    Niu_2,       //牛二
    Niu_3,       //牛三
    Niu_4,       //牛四
    Niu_5,       //牛五
    Niu_6,       //牛六
    Niu_7,       //牛七
    Niu_8,       //牛八
    Niu_9,       //牛九
    Niu_10,      //牛牛 大人
    Niu_4Zha,      //牛牛 叔叔
    Niu_WuHuaNiu,    //牛牛 婶婶
    Niu_WuXiaoNiu,   //牛牛 孩子
    Niu_BGM,         //游戏背景

    ShakeDice,       //摇筛子
    DiceGameStart,       //发牌音效
    DiceBet,       //发牌音效
    PVP_Start_1,     //PVP开始押1
    PVP_Start_2,     //PVP开始押2
    PVP_Start_3,     //PVP开始押3
    PVP_Start_go,        //PVP开始 go
    PVPBalance,           //pvp结算音效
    PVPBGM,          //PVP 背景音乐
    PVPSignUp,       //pvp报名音效

    RewardRotation,       //升级奖励转轮
    SlotBGM,       //升级奖励转轮
    
    RBBGM,          //红黑大战背景音乐
    CountDown,
    Jetton,    //筹码筹码下注

    Slot_Begin,                       //老虎机老虎机一开始启动的音效
    Slot_Fast,                        //老虎机老虎机中间的正常转动的音效
    Slot_End,                         //老虎机老虎机一开始启动的音效
    Slot_Slowdown,                    //老虎机老虎机临近停止的时候减速的音效

    RBBet,
    RBBetStart,
    RBBetStop,
    RBGetChips,
    RBOpenCard,
    RBSendCards,
    RBWinCup,
    RBNotice,

    CutScreen,

    ButterflyFish,  //蝴蝶鱼
    BounsJellyFish, //奖池海蜇
    FivePipedFishbody, //五管鱼
    BounsWhales, //大海鲸
    Piranha,    //食人鱼
    WaterDemon, //水鬼
    Fugu,       //河豚
    Majestic,   //霸王鱼
    ClowFish,   //小丑鱼
    BounsGiantTurtle, //巨型龙龟
    CenterWarMultiBGM,       //中心沼泽背景音乐 一倍阶段
    CenterWarCombatBGM,       //中心沼泽背景音乐 战斗阶段
    CenterWarChipFly,       //中心沼泽背景音乐 战斗阶段
    CenterWarLevelUp,       //搜索的时候 中心沼泽背景音乐 玩家升级了
    CenterWarBoxOpen,       //中心沼泽背景音乐 击杀怪物死亡后的爆炸闷响加龙吟声
    NoBGM,                  //中心沼泽背景音乐
    CenterWarFight,
    CenterWarRestBGM,
    /// <summary>
    /// 全民狂欢
    /// </summary>
    EveryTimeHappy,
    /// <summary>
    /// 金钱豹
    /// </summary>
    GoldFingerBGM,
    /// <summary>
    /// 炸弹泥牛
    /// </summary>
    BombParkBGM,
    BombBossMultiGold,
    BombParkBoom,
    BombParkFire,
    BombBossBGM,

    /// <summary>
    /// Fruit_0 to Fruit_7 and Fruit_Run_0 to Fruit_Run_7 are each consecutive runs of eight. A
    /// symbol index i maps to Fruit_0 + i or Fruit_Run_0 + i, and this only holds while nothing is
    /// inserted inside a run.
    /// </summary>
    Fruit_0,                           //水果机  樱桃音效
    Fruit_1,                           //水果机  橙子音效
    Fruit_2,                           //水果机  木瓜音效
    Fruit_3,                           //水果机  苹果音效
    Fruit_4,                           //水果机  铃铛音效
    Fruit_5,                           //水果机  西瓜音效
    Fruit_6,                           //水果机  BAR音效
    Fruit_7,                           //水果机  7音效
    Fruit_Main,                        //水果机  主场景背景音乐
    Fruit_Faster,                      //水果机  旋转加速背景音乐
    Fruit_End,                         //水果机  旋转即将停止背景音乐
    Fruit_EndBefore,                   //水果机  旋转停止前5S音效
    Fruit_Run_0,                       //水果机  旋转樱桃音效  
    Fruit_Run_1,                       //水果机  旋转橙子音效
    Fruit_Run_2,                       //水果机  旋转木瓜音效
    Fruit_Run_3,                       //水果机  旋转苹果音效
    Fruit_Run_4,                       //水果机  旋转铃铛音效
    Fruit_Run_5,                       //水果机  旋转西瓜音效
    Fruit_Run_6,                       //水果机  旋转BAR音效
    Fruit_Run_7,                       //水果机  旋转7音效
    Fruit_Special_DMG,                 //水果机  旋转中特有音效 大满贯
    Fruit_Special_XMG,                 //水果机  旋转中特有音效 小满贯
    Fruit_Special_XSY,                 //水果机  旋转中特有音效 小三元
    Fruit_Special_DSY,                 //水果机  旋转中特有音效 大三元
    Fruit_Special_DSX,                 //水果机  旋转中特有音效 大四喜
    Fruit_Special_Train,               //水果机  旋转中特有音效 火车
    Fruit_Win,                         //水果机  旋转中特有音效 奖励
    Fruit_Fail,                        //水果机  旋转中特有音效 未中奖

    Fruit_MiniCat_S,                   //水果机  小猫旋转结束
    Fruit_RunningTrain_S,              //水果机  火车运行       
    Fruit_DSX_S,                       //水果机  大四喜         
    Fruit_Drum,                        //水果机  擂鼓           
    Fruit_DMG_S,                       //水果机  大满贯         
    Fruit_XMG_S,                       //水果机  小满贯         
    Fruit_XSY_S,                       //水果机  小三元         
    Fruit_DSY_S,                       //水果机  大三元         
    Fruit_RunSimple,                   //水果机  条幅转动中的音效 每次光圈移动
    Fruit_RunSimpleDing,               //水果机  条幅转动中的音效 每4次光圈移动结束后
    Fruit_CoinRolling,                 //水果机  金币滚动音效 只在抽奖时
    Fruit_DigitalJumping,              //水果机  数字跳动音效 只在抽奖时
    Fruit_WIN_ALERT,
    Fruit_OVER_ALERT,
}

/// <summary>
/// 赠送礼物类型
/// </summary>
public enum S_GiftTypeEnum
{
    /// <summary>
    /// GiftStart and Bomb share 215, and GiftMax and Rose share 219. The range is inclusive, 215 to
    /// 219, which gives five gifts. Because of the shared values, ToString on 215 or 219 can return
    /// either name.
    /// </summary>
    GiftStart=215,
    Bomb = 215,
    Beer = 216,
    Tomatoes =217,
    Ring = 218,
    Rose = 219,                       //最大的
    /// <summary>
    /// A new gift above Rose needs GiftMax moved with it, or loops bounded by GiftMax will skip the
    /// new gift.
    /// </summary>
    GiftMax = 219,
}
/// <summary>
/// The numbers are explicit ids, not positions. They are out of declaration order (CenterWar 11
/// comes after FruitMachine 12), and 7 to 10 are unused, so they cannot be used as array indexes.
/// </summary>
public enum S_EntranceEnum
{
    /// <summary>
    /// 幸运扭蛋
    /// </summary>
    Lottery = 1,
    /// <summary>
    /// 百人斗牛
    /// </summary>
    Hundred = 2,
    /// <summary>
    /// 骰子游戏
    /// </summary>
    Dice = 3,
    /// <summary>
    /// 水果机
    /// </summary>
    Go2WaterSlotMachine = 4,
    /// <summary>
    /// 冰火水果机
    /// </summary>
    SlotMachine = 5,
    /// <summary>
    /// 红黑大战
    /// </summary>
    RBWar = 6,
    /// <summary>
    /// 水果机
    /// </summary>
    FruitMachine = 12,
    /// <summary>
    /// 中心竞赛
    /// </summary>
    CenterWar=11,
}

/// <summary>
/// 捕鱼枪支类型
/// </summary>
public enum FishingType
{
    /// <summary>
    /// 捕鱼一号
    /// </summary>
    Fishing_1=0,
    /// <summary>
    /// 捕鱼二号
    /// </summary>
    Fishing_2=1,
    /// <summary>
    /// 捕鱼三号
    /// </summary>
    Fishing_3=2,
    /// <summary>
    /// 炸弹开心
    /// </summary>
    BombHappy=3,
    /// <summary>
    /// 金手指
    /// </summary>
    GoldFinger=4,
    /// <summary>
    /// 全民争霸
    /// </summary>
    GrandCompetive=5,
}

/// <summary>
/// 捕鱼的技能类型
/// </summary>
public enum SkillTypeEnum
{
    /// <summary>
    /// Start = 0 marks no skill. Real skills run from 1 to 7, and Max = 8 is one past the last, so
    /// 1 &lt;= skill &lt; Max covers every skill.
    /// </summary>
    Start=0,
    /// <summary>
    /// 双枪锁定技能
    /// </summary>
    Locking = 1,
    /// <summary>
    /// 冰冻技能
    /// </summary>
    Frozen = 2,
    /// <summary>
    /// 激光技能
    /// </summary>
    Lamp = 3,
    /// <summary>
    /// 超级炸弹技能
    /// </summary>
    Bomb = 4,
    /// <summary>
    /// 双枪狂暴技能
    /// </summary>
    Crazy = 5,
    /// <summary>
    /// 金手指 锁定鱼类
    /// </summary>
    GoldFinger = 6,
    /// <summary>
    /// 炸弹炸鱼技能
    /// </summary>
    BombBullet = 7,
    /// <summary>
    /// 万炮破阵
    /// </summary>
    Max = 8,
}

/// <summary>
/// 事件名称
/// </summary>
public enum EventName
{
    /// <summary>
    /// Members without a value count on from the previous member. The explicit jumps leave gaps,
    /// and declaration order is not numeric order. None = 0, and Fishing2_SelfInfo = 49.
    /// </summary>
    None,
    Bag_BuyBomb_T,
    Bag_BuyBomb_Y,
    Bag_BuyBomb_J,
    Bag_BuyBomb_B,

    Bag_RDiamond_Jump,
    Bag_HDiamond_Jump,
    Bag_LDiamond_Jump,
    Bag_ZDiamond_Jump,

    ClickRealName,
    ClickRealNameReward,
    ClickAddiction,
    ClickConvertShop,
    ConvertProduct,
    ClickMainpageActivity,
    ClickMainPageSetting,
    ClickSwitchAccount,
    ClickLeftbtn,
    ClickLeftSignly,
    ClickLeftShare,
    ClickShareFriend,
    ClickShareCircle,
    ClickMainpageDayGift,
    ClickMainpageSelfInfo,
    ClickMainpageCompetive,
    ClickGoldBomb,
    ClickBombHappy,
    ClickMainpageLuckyGift,
    ClickLimitGift,
    ClickTomorrowGift,
    ClickLotteryShop,
    ClickBullFightShop,
    ClickBullFightBankerUp,
    ClickBullFightIWBanker,
    ClickBullFightFellow,
    ClickCenterWarShop,
    ClickJSYSShop,
    ClickJSYSBankerUp,
    ClickJSYSIWBanker,
    ClickRBWarShop,
    Fishing1_Shop,
    Fishing1_Exit,
    Fishing1_Continue,
    Fishing1_SelfInfo,
    Click_Fish_LevelUp,
    Fish_ReporterLevel,
    Fishing2_Shop,
    Fishing2_Exit,
    Fishing2_Continue,
    Fishing2_SelfInfo,
    /// <summary>
    /// Fishing3_Shop is set to 51, so 50 is unused. Fishing3_SelfInfo is 54, and the next jump to
    /// 56 leaves 55 unused.
    /// </summary>
    Fishing3_Shop = 51,
    Fishing3_Exit,
    Fishing3_Continue,
    Fishing3_SelfInfo,
    ClickBombHappy_Shop = 56,
    ClickBombHappy_Exit,
    ClickBombHappy_Continue,
    ClickBombHappy_SelfInfo,
    ClickGoldFinger_Shop,
    ClickGoldFinger_Exit,
    ClickGoldFinger_Continue,
    ClickGoldFinger_SelfInfo,
    ClickGrandCompetive_Shop,
    ClickGrandCompetive_Exit,
    ClickGrandCompetive_Continue,
    ClickGrandCompetive_SelfInfo,
    GetTomorrowGift,
    CloseTomorrowGift,
    Fishing1_SwitchGun,
    Fishing2_SwitchGun,
    Fishing3_SwitchGun,
    FishingPK_SwitchGun,
    Bomb_SwitchGun,
    GoldFinger_SwitchGun,
    GrandCompetive_SwitchGun,
    KS_SwitchGun,
    Fishing1_AutoFire,
    Fishing2_AutoFire,
    Fishing3_AutoFire,
    FishingPK_AutoFire,
    GoldFinger_AutoFire,
    GrandCompetive_AutoFire,
    KS_AutoFire,
    ClickBullFightRedpacket,
    ClickSureBullFightRedpacket,
    GetBullFightRedpacket,
    ClickLotteryRank,
    ClickBullFightRank,
    ClickCenterWarRank,
    ClickJSYSRank,
    ClickRBWarRank,
    ClickLoginCustomer,
    ClickMainpageCustomer,
    /// <summary>
    /// ClickMainpageCustomer is 94, so 95 is unused. ClickFruitShop = 96 makes ClickFruit_ResetBet
    /// 103.
    /// </summary>
    ClickFruitShop = 96,
    ClickFruit_Exit,
    ClickFruit_History,
    ClickFruit_Setting,
    ClickFruit_Rule,
    ClickFruit_StartGame,
    ClickFruit_HangUp,
    ClickFruit_ResetBet,
    /// <summary>
    /// Fishing1_JumpCenterWar to ClickCasinoCenterWar are 110 to 115. They are declared before the
    /// JumpFruit group, which is numerically lower at 104 to 109.
    /// </summary>
    Fishing1_JumpCenterWar = 110,
    Fishing2_JumpCenterWar,
    Fishing3_JumpCenterWar,
    GoldFinger_JumpCenterWar,
    Bomb_JumpCenterWar,
    ClickCasinoCenterWar,
    /// <summary>
    /// Fishing1_JumpFruit to ClickCasinoFruit are 104 to 109. They fill the space between
    /// ClickFruit_ResetBet (103) and 110. Adding a member here without an explicit value would
    /// collide with 110.
    /// </summary>
    Fishing1_JumpFruit = 104,
    Fishing2_JumpFruit,
    Fishing3_JumpFruit,
    GoldFinger_JumpFruit,
    Bomb_JumpFruit,
    ClickCasinoFruit,
    /// <summary>
    /// GrandCompetive_JumpFruit = 116 follows ClickCasinoCenterWar (115). It is followed by
    /// GrandCompetive_JumpCenterWar = 117 and Bag_BuyBomb_Z = 118. New members must start above
    /// 118.
    /// </summary>
    GrandCompetive_JumpFruit = 116,
    GrandCompetive_JumpCenterWar,
    Bag_BuyBomb_Z,
    ShareToCircle,
    ShareToFriend,

}

#region 通用-服务器错误码
/// <summary>
/// 服务器错误码碰对
/// </summary>
public enum ServerErrorCode
{
    //系统错误
    FAIL = 500,
    /// <summary>
    /// Every value is an explicit server code, and the codes are not in numeric order. Some codes
    /// share a value, so a switch cannot have a case label for both names, and ToString may return
    /// either one.
    /// </summary>
    CODE_APP_SERVER_ERROR_MSG =  40409,
    FA_NEED_CHECK_TIME = 11002,
    FA_ERROR_PARAMS = 3006,
    FA_ERROR_PARAMS_TABLE = 11000,
            
    WECHAT_ERROR_TIMEOUT = 42002,
    //账号错误

    FA_TOKEN_INVALID = 1001,
    FA_TOKEN_EXPIRE = 1002,
    FA_USER_NOT_EXIST = 1003,
    FA_USER_HAS_ENTER = 1004,
    FA_TOKEN_MISSING = 1005,
    FA_MONEY_TOO_LESS = 1006,
    FA_ROOM_CONFIG_ERR = 1007,
    FA_ADDICTIOM_TIME_OUT = 1016,
    FA_ADDICTIOM_IN_COME = 1017,
    
    FA_HAVE_NO_TYPE_IN_SESSION=11008,
    FA_HAVE_NO_TC_ID_IN_SESSION = 11007,
    FA_HAVE_NO_PRIVATE_ROOM = 1015,

    FA_ROOM_HAS_BEEN_DESTROYED = 11021,
    FA_NO_SERVER_AVAILABLE = 2001,
    FA_CAN_NOT_ENTER_ROOM = 1008,
    FA_CAN_NOT_ENTER_RANK_ROOM = 1014,
    FA_CAN_NOT_ENTER_PRIVATE_ROOM=1010,
    ROOM_IS_FULL=1009,


    ///////////////////渠道错误////////////
    FA_CHANNEL_CREATE = 3001,
    FA_CHANNEL_NOT_EXIST = 3002,
    FA_UNKNOWN_CONNECTOR = 3003,
    FA_USER_NOT_ONLINE = 3004,
    FA_GET_ROOM_STATUS_ERR = 3005,
    FA_SYSTEM_ERROR_MESSAGE = 3012,
    /// <summary>
    /// This has the same value, 3006, as FA_ERROR_PARAMS, so the two names are interchangeable.
    /// </summary>
    FA_ERROR_PARAMSL = 3006,
    //余额不足
    FA_HAVE_NO_ENOUGH_MONEY = 3007,
    /// <summary>
    /// Several codes stand for a shortage of funds: 3007, 11003, 9004 and 7002. Handling one of
    /// them does not cover the others.
    /// </summary>
    FA_NOT_ENOUGH_MONEY = 11003,
    HAVE_NO_UNREAD_MESSAGE=50003,
    NOT_ENOUGH_MONEY = 9004,
    FA_YOU_CAN_NOT_MAX = 3008,
    FA_YOU_MULTI_MORE_THAN_MAX_FIVE = 3009,
    PARAM_MISSING = 9003,
    FA_TOTAL_MULTI_MORE_THAN_MASTER_MAX_FIVE = 3010,
    OK_RPC_TABLE_REMOTE_PROCESS = 3011,
  
    ///////////////////账户相关///////////////
    USERNAME_OR_PASSWORDMISSING = 4001,
    PASSWORD_INVALID_LENGTH = 4002,
    USERNAME_INVALID = 4003,
    USERNAME_HASTOKEN = 4004,
    LOGIN_INVALID = 4005,
    SIMIDMISSING = 4006,
    SIMWITHMAXUSER = 4007,
    PLAYER_NOT_EXIST = 4008,
    USERNAME_INVALID_LENGTH = 4009,
    ACCOUNT_IS_BANED = 4010,
    UID_INVALID = 4011,//玩家ID不合法
    ACCOUNT_ALREADY_EXIST = 4012,
    PLAYER_PHONE_NUM_MISSING = 5008,
    /// <summary>
    /// This has the same value, 4014, as PLAYER_PHONEMISSING.
    /// </summary>
    PHONEMISSING = 4014,
    USERNAME_OR_PASSWORD_WRONG = 4015,
    PASSWORD_TOO_SIMPLE = 4016,

    HAS_NO_CERTIFICATION = 4017,
    PHONE_CODE_AUTH_FAIL = 4018,
    YOU_ID_IS_INVALID = 9017,
    IP_INVALID=4019,
    TIMER_COOL_DOWN=4020,



    PLAYER_NICKNAME_TOO_LONG = 5001,
    PLAYER_NICKNAME_TOO_SHUT = 5002,
    PLAYER_NICKNAME_ALREADY_EXIST = 5003,
    PLAYER_SEX_IS_OUT_RANGE = 5004,
    PLAYER_PROFILE_MISSING = 5005,
    PLAYER_SIGNATURE_TOO_LONG = 5006,
    PLAYER_PROFILE_DB_ERR = 5007,
    /// <summary>
    /// This has the same value as PHONEMISSING (4014). Code 5008 is a separate code named
    /// PLAYER_PHONE_NUM_MISSING.
    /// </summary>
    PLAYER_PHONEMISSING = 4014,
    PLAYER_IS_NOT_BAND = 5009,

    //公共逻辑层
    TOKEN_MISSING = 40400,
    DEVICEID_MISSING = 40401,
    USER_ID_MISSING = 40402,
    TOKEN_INVALID = 40403,
    PARAMS_MISSING = 40404,
    VERSION_INFO_ERR = 40405,

    //支付相关
    ALIPAY_WITHOUT_ORDER = 6001,
    ALIPAY_TRADE_ID_ERR = 6002,
    ALIPAY_TRADE_FEE_ERR = 6003,
    ALIPAY_TRADE_UNKNOWN_ERR = 6004,
    ALIPAY_USER_ID_INVALID = 6005,
    ALIPAY_ALIPAYID_INVALID = 6006,
    ALIPAY_ALIPAYID_ORDER_ERROR = 6007,

    //交易相关

    TRADE_HAVE_NOT_ENOUGH_JEWEL = 7001,
    TRADE_HAVE_NOT_ENOUGH_MONEY = 7002,//余额不足
    TRADE_MISS_TRADE_INFO = 7003,
    TRADE_NOT_SUCH_PLAYER = 7004,
    TRADE_FAIL_WITH_UNKNOWN_ERR = 7005,
    TRADE_FAIL_BUY_ONLY_ONCE = 7006,
    TRADE_FAIL_PARAM_ERR_OR_MISSING = 7007,
    TRADE_FAIL_ITEM_TOO_LESS = 7008, //物品不足
    TRADE_YOU_CANT_SALE_THIS_ITEM = 7009,
    TRADE_YOU_CANT_BUY_THIS_ITEM = 7010,
    CRAZY_MULTI_TYPE_ERROR=9010,


    //保险箱相关
    NOT_EXISTS = 8001,
    PASSWORD_ERROR = 8002,
    COIN_GREATER = 8003,
    COIN_INVALID = 8004,
    PASSWORD_LENGTH_ERROR = 8005,

    ////////////////社交相关//////////////////////
    

    CAN_NOT_OBJECT_SELF = 9001,
    HAS_SOCIAL_ALREADY = 50000,
    HAVE_NO_SUCH_SOCIAL = 50001,
    SOCIAL_STATUS_NO_ALLOW_THIS = 50002,
    YOU_CAN_NOT_OP_SELF = 50004,
    CAN_FIND_SUCH_PLAYER = 50005,
    HAVE_SOCIAL_IGNORE=50006,

    YOU_ARE_BANED=10001,

    ////////////////任务相关/////////////////////
    WITH_OUT_OP_TARGET = 9002,
    TARGET_COUNT_TOO_LESS = 9005,
    TARGET_IS_USED_DAILY = 9006,
    YOU_CAN_NOT_COMPLETE_THIS = 9007,
    YOU_CAN_NOT_DO_THIS_OP = 9008,
    YOU_CAN_NOT_DO_THIS_YET = 9009,

    ////////////////游戏相关////////////////
    //优惠卷失效
    FA_SPREE_IS_USED_ALREADY=13000,

    //优惠卷相关
    FA_SPREE_TYPE_USED_ALREADY=13001,
    FA_SPREE_CHANNEL_ERROR=13002,
    FA_SPREE_KEY_TIMEOUT=13003,
    FA_SPREE_TYPE_NOT_IN_DB = 13004,
       //彩金类游戏相关
    //彩金游戏用代码集-------start------------
    IN_QUEUE_ALREADY = 9011,//军团已经在队列中了
    IS_MAX_TYPE_ALREADY = 9012,//这是最大的军团了
    PLAYER_NOT_LOGIN = 9013,//玩家还没登陆
    YOU_COMPLETE_THIS_ALREADY = 9016,//您已经领取过了
    YOU_VIP_LEVEL_TOO_LOW = 9015,//你的VIP等级不够


    IS_SIGNED_ALREADY=9021,
    IS_GET_SIGN_REWARD_ALREADY=9022,
    YOU_ARE_ON_PVP_LOCK_STATUS=9020,
    YOU_LEVEL_TOO_LOW=9018,
    NOT_ENOUGH_JEWEL = 9019,
    YOU_CAN_NOT_MULTI_ENOUGH=9023,
    MINI_GAME_CLOSE = 9024,
    ADDICITION_UPBANDER_PROTECT=9025,
    //中心竞技场
    FA_ERROR_HAVE_NO_TABLE_IN_MANAGER = 11001,
    FA_ERROR_HAVE_NO_ENTITY_IN_MANAGER = 11005,
    FA_ERROR_HAVE_NO_ROLE_IN_MANAGER = 11006,
    FA_OUT_RANGE_ANGLE = 11004,
    FA_OUT_RANGE_ROOM_RULE = 11009,
    FA_OUT_RANGE_ROOM_BANKER_RULE=11014,
    FA_OUT_RANGE_PLAYER_RULE = 11020,
    FA_CAN_NOT_MULTI_SUCH_TYPE = 11019,
    FA_LESS_BULLET_COUNT=11016,
    FA_CAN_NOT_SET_SUCH_ENERGY=11018,

    //道具
    FA_ITEM_COUNT_TOO_LESS=12000,
    FA_ITEM_NOT_IN_BAG=12001,

    //庄存在
    FA_MASTER_BANKER=11013,
    FA_FOLLOW_BANKER_ALREADY=11015,
    FA_IN_PVP_ROOM=1011,
    FA_IN_PVP_BALANCE=1012,
    //VIP等级不够
    CASION_VIP_TOO_LOW = 1013,
    // Other names for the codes above, as some screens spell them
    SUCCESS = 0,
    IsBaned = YOU_ARE_BANED,
    GOLD_NOT_ENOUGH = FA_MONEY_TOO_LESS,
    VIP_IS_NOT_ENOUGH = CASION_VIP_TOO_LOW,
    PLAYER_ADDITION_MINORS = FA_ADDICTIOM_IN_COME,
    PLAYER_ADDITION_VISITOR = FA_ADDICTIOM_TIME_OUT,
    YOU_ARE_POOR_GIVE_UP_THE_CHANCE = FA_OUT_RANGE_PLAYER_RULE,
    ROLE_MUTIL_MONEY_TOO_MUCH = YOU_CAN_NOT_MULTI_ENOUGH,
    FISH_MULTI_NOT_ENOUGH = FA_CAN_NOT_SET_SUCH_ENERGY,
}
#endregion



public enum WaterCardStateEnum
{
    /// <summary>
    /// Invalid = 0 is also the default value of an uninitialised field of this type.
    /// </summary>
    Invalid =0,
    Init,
    /// <summary>
    /// 牌初始进来是随机字母的时候
    /// </summary>
    RandomScroll,

    /// <summary>
    ///  显示最开始的牌
    /// </summary>
    Appear,
    
     
    /// <summary>
    /// 被选中哪一张
    /// </summary>
    BeChosen,

    /// <summary>
    /// 被选中之后的翻牌动画
    /// </summary>
    DisplayAnimation,

    ShowResult,

    //正常牌
    Normal

}

#region 渔场类型枚举

public enum FishMaterialType
{
    Normal= 0,      //正常
    Shadow=1,       //阴影
    Hurt = 2,       //受伤
    Die = 3,        //死亡
    DieShadow = 4,  //死亡阴影
    /// <summary>
    /// Max = 5 equals the number of real materials, 0 to 4, so it can size an array indexed by this
    /// enum.
    /// </summary>
    Max = 5,         //最大值
}
#endregion

#region 签到相关的数据结构类
/// <summary>
/// 签到类型枚举
/// </summary>
[Flags]
public enum SignInDayEnum
{
    /// <summary>
    /// Each day is one bit, so days combine with |. Monday | Wednesday = 5, and all seven days =
    /// 127. Test a day with HasFlag or a mask, not ==.
    /// </summary>
    Monday = 1 << 0,
    Tuesday = 1 << 1,
    Wednesday = 1 << 2,
    Thursday = 1 << 3,
    Friday = 1 << 4,
    Saturday = 1 << 5,
    Sunday = 1 << 6,
}

#endregion


#region 邮件数据结构类

/// <summary>
/// 邮件状态枚举
/// </summary>
public enum MailStateEnum
{
    /// <summary>
    /// UnRead = 0, so a mail state that has not been assigned reads as unread.
    /// </summary>
    UnRead,
    Read,
    AlreadReceiveAttachment,
}
#endregion

#region 选择器类型
public enum PickHeaderEnum
{
    SystemHeader,
    FromAlbumb,
    FromCamera
}
#endregion

#region 好友类型
public enum FriendType {
    /// <summary>
    /// ApplyList = 0 is the default value for a field of this type.
    /// </summary>
    ApplyList = 0,
    GoodFriend,
    BlackList
}
#endregion

#region 跨域区域
public enum RBWarAreaType
{
    Black,
    Red,
    Special
}
#endregion

/// <summary>
/// UniWebView-Demo - Toolbar position enum
/// </summary>
public enum UniWebViewToolbarPosition {
  /// <summary>
  /// On the top of the web view.
  /// </summary>
  Top,
    
  /// <summary>
  /// On the bottom of the web view
  /// </summary>
  Bottom,
}

/// <summary>
/// UniWebView-Transition demo  - Transition edge.
/// </summary>
public enum UniWebViewTransitionEdge {
  /// <summary>
  /// None of edge. 
  /// </summary>
  None,
    
  /// <summary>
  /// Top edge.
  /// </summary>
  Top,
    
  /// <summary>
  /// Left edge.
  /// </summary>
  Left,
    
  /// <summary>
  /// Bottom edge.
  /// </summary>
  Bottom,
    
  /// <summary>
  /// Right edge.
  /// </summary>
  Right,
}
