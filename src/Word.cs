/*
 * Holds the client's player-facing Chinese text as static fields, so screens and handlers read
 * wording from one place and not from literals. Most members are fixed strings, and many are
 * composite format templates filled by the caller through string.Format. A few members turn
 * numbers into names: dice bet types and cannon types by list index, room types through a switch
 * over FishEnum.RoomType, and lucky-draw reward ids through a switch over literal ids. LoadingTip
 * picks a random index sized by the Tips list and reads the matching entry from
 * Global.Instance.LoadingTips. The static lists and the non-readonly strings can be changed at
 * runtime, and every caller sees that change.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Declares only static members, so an instance carries no data and nothing needs to be set up
/// before use. The one exception is LoadingTip, which needs Global.Instance to be usable when it is
/// read.
/// </summary>
public class Word
{
    //维护游戏经常使用的文字信息

    public static readonly string QueryQuite = "真的不想再玩一会了吗?";
    public static readonly string UnGetRewardFishExit = "还有奖励未领取，确定退出吗？";

    /// <summary>
    /// Works the index out again on every read, so two reads can return different tips. The int
    /// overload of Random.Range excludes its upper bound: with the 28 entries in Tips it returns 0
    /// to 27. The index is sized by Tips but read from Global.Instance.LoadingTips, so that
    /// collection must hold at least Tips.Count entries. Random here resolves to UnityEngine.Random
    /// only because System is not imported. Adding `using System;` makes the name ambiguous and
    /// stops the build.
    /// </summary>
    public static string LoadingTip { get { return Global.Instance.LoadingTips[Random.Range(0, Tips.Count)]; } }

    /// <summary>
    /// Public, mutable and not readonly, so adding or removing entries at runtime changes the index
    /// range LoadingTip draws from. The range moves even though LoadingTip reads its text from
    /// another collection.
    /// </summary>
    public static List<string> Tips = new List<string>() { "有些鱼死亡时会掉落钻石",
                                                           "记得每天都来签到哦，VIP等级越高签到的奖励越多。签到是积累财富的快速途径",
                                                           "获得的充值卡可以在兑换商城兑换话费，后续会开放兑换更多种类的奖励",
                                                           "击杀BOSS和奖金鱼有几率获得充值卡",
                                                           "游戏中的小鱼也是不能放过的财富，小小的身体里都带着钻石",
                                                           "游戏问题咨询可通过点击返回按钮或登录界面的\"联系客服\"进行咨询",
                                                           "客服不会问玩家要求提供密码，请谨防上当，请认准官方客服QQ：10001000",
                                                           "炮台使用钻石就可以直接升级",
                                                           "请经常关注游戏的活动，经常会有超值的金币赠送活动",
                                                           "请搜索添加唯一官方客服QQ：\"10001000\"。有更多服务内容在等你哦",
                                                           "自动开炮免费使用，轻松挂机捕鱼",
                                                           "好友赠送的鲜花、钻戒和西红柿可以在背包内进行出售获得金币",
                                                           "赠送给别人支票，需要支付20%的手续费",
                                                           "在好友里赠送的礼物都会通过邮件进行发放，注意不要送错人哦",
                                                           "击杀奖金鱼可以参加免费抽奖",
                                                           "充值贵族礼包可享受30天自动开炮",
                                                           "金币商城内首次充值任意金额可额外获得1-2倍金币奖励",
                                                           "钻石商城内首次充值任意金额可额外获得50%钻石奖励",
                                                           "击杀带有晶石标记的鱼种可获得晶石，晶石有几率可以合成金手指道具",
                                                           "大奖赛不但鱼比其他场好打，每周冠军更有高额奖励",
                                                           "大奖赛日排名上榜玩家可获得海量金币奖励",
                                                           "爆金榜上榜可以瓜分亿万奖金池",
                                                           "完成任务可以领取大量奖励，完成任务记得领取哦",
                                                           "赶快邀请好友参与好友约战吧，自主开房私密捕鱼空间",
                                                           "PK赛全新模式，更快的PK节奏，轻松祝您登上富豪榜",
                                                           "快速赛每日可获得免费参与次数",
                                                           "“月卡尝鲜”活动期间可以免费使用自动开炮",
                                                           "晶石合成内有合成配方可以提供合成帮助"
                                                           };

    /// <summary>
    /// Fifteen one-line taunt phrases kept as a plain mutable list. Nothing in this class indexes
    /// it, so callers choose how to pick an entry and must respect its bounds themselves.
    /// </summary>
    public static List<string> MiniGamePhrase = new List<string>() {"运气来了，挡也挡不住呀！", "辛辛苦苦几十年，一把回到解放前！", "神挡杀神，佛挡杀佛！", "谁来与我大战三百回合！", "来来来，见面分一半！",
                                                                "千金散尽，一笑置之！", "天空一声巨响，大爷闪亮登场！", "开个好牌呀！", "人在江湖飘，哪能不挨刀？", "搏一搏，单车变摩托！",
                                                                "不是不爆，时候未到！", "今天运气不好，我改日再来！", "赢了别想跑啊！相识就是缘分，再来!", "生活终于对我这只小猫咪动手了", "翻盘了翻盘了！"
                                                                };
    /// <summary>
    /// The last two entries repeat the first two of MiniGamePhrase word for word. The lists are
    /// separate objects, so editing a phrase in one list leaves the other unchanged.
    /// </summary>
    public static List<string> FishGamePhrase = new List<string>() {"我就是传说中的捕鱼达人！欧耶！", "我有钱，我任性！", "我才是真正的捕鱼达人！", "放开那鲨鱼，让我来！", "不要和我抢！大鱼是我的！",
                                                               "哈哈，这回赚大了！","为何大鱼总是与我擦肩而过？","前方高能预警！","你气不气？哈哈哈","和我斗？你还嫩了点！", "都让开，让我来！",
                                                               "运气来了，挡也挡不住呀！", "辛辛苦苦几十年，一把回到解放前！"
                                                                };


    public static readonly string DisConnectWithServer = "您已与服务器断开连接, 官方客服QQ：10001000";
    public static readonly string Kick = "您的帐号已在其他客户端登录";
    public static readonly string KickByServer = "您已被踢出游戏";
    /// <summary>
    /// The {0} slot is filled by string.Format. A caller that passes no argument gets a
    /// FormatException. Literal braces added to this text later would have to be doubled, as {{ and
    /// }}.
    /// </summary>
    public static readonly string NetWorkWarningText = "您的网络状况不佳，玩命连线中... {0}";
    /// <summary>
    /// Index is the cannon type: 0 is the beginner cannon, and 1 to 9 are the nine cannons that the
    /// VIPDetailString entries unlock, in the same order. GetCannonName reads this list with no
    /// bounds check.
    /// </summary>
    private static List<string> _cannonNames = new List<string>() { "新手炮", "黄灵骑士", "风卷残云", "赤霄红莲", "万佛朝宗", "冰封万里", "雷霆万钧", "森林之歌", "刹那芳华", "冥王镇狱" };
    /// <summary>
    /// Entry i describes VIP level i + 1, so VIP1 is at index 0 and VIP9 at index 8; there is no
    /// entry for VIP0. Each entry's unlock line names _cannonNames[i + 1]; for example index 0
    /// unlocks _cannonNames[1]. Renaming a cannon means editing both lists. The embedded \n
    /// characters break each entry into separate display lines.
    /// </summary>
    public static List<string> VIPDetailString = new List<string>() { "可以领取VIP1礼包\n解锁黄灵骑士\n每日签到奖励加成10%\n开启狂暴\n大奖赛积分加成1%",
                                                                                       "可以领取VIP2礼包\n解锁风卷残云\n每日签到奖励加成20%\n开启神灯\n大奖赛积分加成1%",
                                                                                       "可以领取VIP3礼包\n解锁赤霄红莲\n每日签到奖励加成30%\n大奖赛积分加成2%",
                                                                                       "可以领取VIP4礼包\n解锁万佛朝宗\n每日签到奖励加成40%\n大奖赛积分加成2%",
                                                                                       "可以领取VIP5礼包\n解锁冰封万里\n每日签到奖励加成50%\n大奖赛积分加成3%",
                                                                                       "可以领取VIP6礼包\n解锁雷霆万钧\n每日签到奖励加成60%\n减免手续费1%\n击杀概率增加1%\n大奖赛积分加成3%",
                                                                                       "可以领取VIP7礼包\n解锁森林之歌\n每日签到奖励加成70%\n减免手续费2%\n击杀概率增加2%\n大奖赛积分加成4%",
                                                                                       "可以领取VIP8礼包\n解锁刹那芳华\n每日签到奖励加成80%\n减免手续费5%\n击杀概率增加3%\n大奖赛积分加成4%",
                                                                                       "可以领取VIP9礼包\n解锁冥王镇狱\n每日签到奖励加成100%\n免手续费\n击杀概率增加4%\n大奖赛积分加成5%"
                                                                                      };
    /// <summary>
    /// The list index is the bet type number, so order matters: inserting or removing an entry
    /// renumbers every type after it. Layout: 0 invalid, 1–6 single die faces, 7–20 totals 4 to 17
    /// (index = total + 3), 21 big, 22 small, 23–28 triples of faces 1 to 6 (index = face + 22), 29
    /// any triple; 30 entries in all.
    /// </summary>
    private static List<string> _diceType2NameMap = new List<string>() {
                                                                        "Invalide", //无效
                                                                        "压骰1点", //骰子1
                                                                        "压骰2点", //骰子2
                                                                        "压骰3点", //骰子3
                                                                        "压骰4点", //骰子4
                                                                        "压骰5点", //骰子5
                                                                        "压骰6点", //骰子6
                                                                        "压点4点", //点数4
                                                                        "压点5点", //点数5
                                                                        "压点6点", //点数6
                                                                        "压点7点", //点数7
                                                                        "压点8点", //点数8
                                                                        "压点9点", //点数9
                                                                        "压点10点", //点数10
                                                                        "压点11点", //点数11
                                                                        "压点12点", //点数12
                                                                        "压点13点", //点数13
                                                                        "压点14点", //点数14
                                                                        "压点15点", //点数15
                                                                        "压点16点", //点数16
                                                                        "压点17点", //点数17
                                                                        "压大", //大点数
                                                                        "压小", //小点数
                                                                        "围骰1点", //双骰1点
                                                                        "围骰2点", //双骰2点
                                                                        "围骰3点", //双骰3点
                                                                        "围骰4点", //双骰4点
                                                                        "围骰5点", //双骰5点
                                                                        "围骰6点", //双骰6点
                                                                        "任意围骰",    //任意围骰
                                                                       };

    /// <summary>
    /// Looks up the name for a bet type number, returning an empty string when the number falls
    /// outside the list rather than throwing.
    /// </summary>
    public static string GetDiceTypeName(int type)
    {
        // Both ends are checked because List<T> throws on a negative index as well as on one at or
        // past Count. With 30 entries, valid types are 0 to 29.
        if (type < 0 || type >= _diceType2NameMap.Count)
        {
            // Returns string.Empty, not null, so callers can assign the result to a label without
            // a null check. Type 0 is inside the range, though, and returns the literal
            // "Invalide".
            return string.Empty;
        }

        // Example: type 10 gives index 10 and "压点7点", the total 7, since totals start at index 7
        // with the value 4.
        return _diceType2NameMap[type];
    }


    /// <summary>
    /// Maps a room type number to its display name, returning an empty string for any number
    /// without a case.
    /// </summary>
    public static string GetRoomTypeName(int roomType)
    {
        string result = string.Empty;
        // Casting an int to an enum never fails in C#, so out-of-range numbers reach the switch
        // and land in default. The member names Private, Primary, Mddle and Advek must match
        // FishEnum.RoomType exactly.
        switch ((FishEnum.RoomType)roomType)
        {
            case FishEnum.RoomType.Private:
                result = "私人渔场";
                break;
            case FishEnum.RoomType.Primary:
                result = "初级场";
                break;
            case FishEnum.RoomType.Mddle:
                result = "中级场";
                break;
            case FishEnum.RoomType.Advek:
                result = "高级场";
                break;
            // Unmatched room types leave result as string.Empty. Adding a new RoomType member
            // shows a blank name until a case is added here.
            default:
                break;
        }
        return result;
    }
    /// <summary>
    /// Indexes _cannonNames directly. Any cannonType below 0 or above 9 throws
    /// ArgumentOutOfRangeException from the List&lt;T&gt; indexer, unlike GetDiceTypeName, which
    /// returns an empty string for a bad number.
    /// </summary>
    public static string GetCannonName(int cannonType)
    {
        return _cannonNames[cannonType];
    }

    /// <summary>
    /// Maps the six reward ids handled here to item names. The ids are not contiguous (7 to 10, 16
    /// and 232), which is why a switch is used and not a list index.
    /// </summary>
    public static string GetLuckDrawRewardName(int id)
    {
        // Starts as null rather than string.Empty, so an unknown id yields null. Callers must
        // check for null before using the result as text.
        string result = null;
        switch (id)
        {
            case 7:
                result = "玄铁宝盒";
                break;
            case 8:
                result = "白银宝盒";
                break;
            case 9:
                result = "黄金宝盒";
                break;
            case 10:
                result = "白金宝盒";
                break;
            case 16:
                result = "鱼券";
                break;
            case 232:
                result = "话费卡";
                break;
            // Example: id 9 returns the gold box name, while id 11 or any other unlisted id falls
            // through here and returns null.
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// NotOwn, OwnUse and OwnNotUse are separate fields from Equipment_Buy, Equipment_OwnUse and
    /// Equipment_OwnNotUse further down. The two "own" pairs share the same text, but NotOwn and
    /// Equipment_Buy differ, and editing one field never updates its counterpart.
    /// </summary>
    public static readonly string NotOwn = "获取";
    public static readonly string OwnUse = "已装备";
    public static readonly string OwnNotUse = "装备";
    /// <summary>
    /// {0} follows the slash and the text before it is fixed, so the caller supplies only what
    /// comes after the slash.
    /// </summary>
    public static readonly string RankListText = "您目前的排名，暂未上榜 /{0}";

    /// <summary>
    /// A .NET custom date format: yyyy gives a four-digit year, and MM and dd give a zero-padded
    /// month and day. The Chinese characters between them are not format specifiers, so they are
    /// copied into the output unchanged.
    /// </summary>
    public static readonly string DateTimeFormat = "yyyy年MM月dd日";

    public static readonly string MailDelete = "仍然删除";
    public static readonly string MailReceive = "领取附件";
    public static readonly string MessageBoxOK = "确认";
    public static readonly string MessageBoxCancel = "取消";

    public static readonly string ConfirmDeleteMail = "附件未领取，是否确认删除邮件？";
    /// <summary>
    /// Uses Unity rich text color tags with eight-digit hex values, where the last two digits are
    /// alpha (ff, fully opaque). The text component displaying it must have rich text enabled, or
    /// the tags appear literally.
    /// </summary>
    public static readonly string LockNote = "请点击<color=#00ff00ff>任意鱼</color>进行<color=#ff0000ff>锁定</color>";

    public static readonly string BombNote = "请点击屏幕内<color=#00ff00ff>任意位置</color>作为核弹的<color=#ff0000ff>投射中心</color>";

    public static readonly string GoldFinger = "请点击屏幕内<color=#00ff00ff>任意鱼</color>炼化为<color=#ffff00ff>金币</color>";
    public static readonly string TooPoorOnDiamond = "钻石不足请补充";
    public static readonly string TooPoorOnGold = "金币不足请补充";
    /// <summary>
    /// A template whose single {0} is filled by the caller. The same rule applies to every field
    /// here containing {n}: the caller must pass at least n + 1 arguments to string.Format.
    /// </summary>
    public static readonly string ChangeMultiOnGoldNotEnough = "稍后自动切换炮倍率 {0}";
    public static readonly string BankruptcyReward = "恭喜获得破产奖励 {0}";
    /// <summary>
    /// Two arguments in order: the cannon multiplier first, then the gold reward. Swapping them at
    /// the call site swaps the numbers on screen.
    /// </summary>
    public static readonly string UnLockReward = "解锁{0}倍炮，奖励金币{1}";
    /// <summary>
    /// Needs four arguments, {0} to {3}. The \n breaks put each value on its own line.
    /// </summary>
    public static readonly string ServerError = "Error Happen\n route : {0},\n code : {1},\n reason : {2}\n Input{3}";

    /// <summary>
    /// Account-form validation messages. Only the message text lives here; the checks that choose
    /// which message to show are not part of this class.
    /// </summary>
    public static readonly string USERNAME_CANNOT_EMPTY = "用户名不能为空";
    public static readonly string PASSWORD_CANNOT_EMPTY = "密码不能为空";
    public static readonly string PASSWORD_NOT_EQUAL = "两次输入的密码不一致";
    public static readonly string NickName_CANNOT_EMPTY = "昵称不能为空";
    public static readonly string NICKNAME_TOO_LONG = "昵称过长";
    public static readonly string NICKNAME_TOO_SHORT = "昵称过短";
    public static readonly string NICKNAME_ALREADY_EXIST = "该昵称已经被被人注册";
    public static readonly string PHONE_NO_CANNOT_EMPTY = "电话号码不能为空";
    public static readonly string PHONE_NO_WRONG = "电话号码不合法";
    /// <summary>
    /// The length and character rule in this text (6–12 characters, starting with a letter) is
    /// wording only. If the real username rule changes, this message must be edited separately to
    /// stay accurate.
    /// </summary>
    public static readonly string REGISTER_INVALIDE_USER_NAME = "用户名只能由字母开头长度为6-12个字母或者数字或下划线组成";
    public static readonly string REGISTER_INVALIDE_PASSWORD = "密码只能由字母开头长度为6-12个字母或者数字或下划线组成";
    public static readonly string USERNAME_OR_PASSWORDMISSING = "用户名或密码不全";

    /// <summary>
    /// The fields from here to CREATINGROLE hold one message each. Several are identical in text,
    /// such as ACCOUNT_ALREADY_EXIST and PLAYER_NICKNAME_ALREADY_EXIST, but they remain independent
    /// fields.
    /// </summary>
    public static readonly string PASSWORD_INVALID_LENGTH = "密码长度超过上限";
    public static readonly string USERNAME_HASTOKEN = "该用户名已被占用";
    public static readonly string LOGIN_INVALID = "登录失败";
    public static readonly string SIMIDMISSING = "SIM卡缺失";
    public static readonly string SIMWITHMAXUSER = "SIM卡被多个账号使用";
    public static readonly string PLAYER_NOT_EXIST = "账号不存在";
    public static readonly string USERNAME_INVALID_LENGTH = "用户名长度错误";
    public static readonly string ACCOUNT_IS_BANED = "账号为空";
    public static readonly string UID_INVALID = "无效的UID";
    public static readonly string UNKNOWNERROR = "未知错误";
    public static readonly string ACCOUNT_ALREADY_EXIST = "昵称已被占用";
    public static readonly string PLAYER_NICKNAME_TOO_LONG = "昵称太长";
    public static readonly string PLAYER_NICKNAME_TOO_SHUT = "昵称太短";
    public static readonly string PLAYER_NICKNAME_ALREADY_EXIST = "昵称已被占用";
    public static readonly string PLAYER_SEX_IS_OUT_RANGE = "性别不对";
    public static readonly string PLAYER_PROFILE_MISSING = "创建角色错误";
    public static readonly string PLAYER_PROFILE_NULL = "昵称输入为空";
    public static readonly string PLAYER_SIGNATURE_TOO_LONG = "签名太长";
    public static readonly string PLAYER_PROFILE_DB_ERR = "DB Error";
    public static readonly string PLAYER_PHONE_NUM_MISSING = "手机号码不合法";
    public static readonly string WITH_OUT_OP_TARGET = "没有角色可以操作";
    public static readonly string YOU_CAN_NOT_DO_THIS_OP = "这个操作不合法";
    public static readonly string FAIL = "服务器内部错误";
    public static readonly string PHONEMISSING = "手机号码不合法";
    public static readonly string LOGING = "正在登录中...";
    public static readonly string RRGISTERING = "正在注册中...";
    public static readonly string CREATINGROLE = "角色创建中...";
    /// <summary>
    /// Same text as RequestTimeOut. They are distinct fields, so changing the wording of one leaves
    /// the other as it was.
    /// </summary>
    public static readonly string QUITEALERT = "与服务器断开连接, 官方客服QQ：10001000";

    public static readonly string NetWorkUnReachable = "当前网络不可用，请确认网络状态";
    /// <summary>
    /// {0} is placed before the level unit character, so the caller passes the bare level number.
    /// </summary>
    public static readonly string LevelUpReward = "恭喜获得{0}级升级奖励";
    public static readonly string ServerCanNotReach = "连接服务器失败 [{0}], 官方客服QQ：10001000";
    public static readonly string LogInError = "登录失败, 官方客服QQ：10001000";
    public static readonly string RegisterError = "注册失败, 官方客服QQ：10001000";
    public static readonly string GetPLCError = "获取验证码失败, 官方客服QQ：10001000";
    public static readonly string GetPLCNoMore = "获取验证码次数已达当日上限";

    public static readonly string CHECK_VERSION_ERROR = "版本校验失败, 官方客服QQ：10001000";
    public static readonly string PropSellResult = "出售成功， 获得{0}金币";
    public static readonly string PropBuyResult = "购买成功";

    /// <summary>
    /// {0} is followed by the currency unit, so the caller passes a plain amount with no unit of
    /// its own.
    /// </summary>
    public static readonly string VIPPay = "您只需要再充值{0}元，即可升至";
    public static readonly string DeleteAllMailConfirm = "还有附件未领取，\n确认删除已读邮件吗？";
    public static readonly string RequestTimeOut = "与服务器断开连接, 官方客服QQ：10001000";

    public static readonly string UIDCAN_NOT_EMPTY = "UID不能为空";
    public static readonly string GivePropSuccess = "赠送成功";

    public static readonly string BAG_CLIENT_ERROR = "客户端逻辑错误";
    public static readonly string BAG_NOT_ENOUGH_DIAMON = "钻石不足";
    public static readonly string BAG_NOT_ENOUGH_ITEM = "物品不足";
    public static readonly string BAG_CAN_NOT_OPERATION = "物品不支持此操作";
    public static readonly string BAG_SERVER_ERROR = "服务器逻辑错误";
    public static readonly string BAG_UID_NOT_EXIST = "您要赠送的UID不存在";
    /// <summary>
    /// The two spaces after the colon are part of the text, and string.Format keeps them. The same
    /// applies to BAG_BUY_TOTLE_PRICE.
    /// </summary>
    public static readonly string BAG_SELL_TOTLE_PRICE = "获得金币:  {0}";
    public static readonly string BAG_BUY_TOTLE_PRICE = "所需钻石:  {0}";

    public static readonly string CAN_NOT_ENTER_FRESHROOM = "您已经不是新手了，换个房间试试";
    /// <summary>
    /// {0} is a cannon multiplier shown before the multiplier unit, so a caller passing 100
    /// displays a 100× cannon requirement.
    /// </summary>
    public static readonly string CAN_NOT_ENTER_HEIGH_MULTI_ROOM = "您需要先解锁{0}倍炮，才可以进入此房间";

    public static readonly string PrivateRoomVIP = "您是VIP{0}";
    public static readonly string PrivateRoomBuyTimes = "可以购买{0}次";
    /// <summary>
    /// {0} is the remaining seconds and sits inside full-width parentheses. Reformatting this every
    /// second updates the countdown without rebuilding the rest of the sentence.
    /// </summary>
    public static readonly string BossDie = "Boss已死亡，请离开渔场，距离渔场关闭还有（{0}秒）";
    public static readonly string PrivateOutOfBuyTimes = "你今天已经达到了购买上限";

    public static readonly string PrivateBuyPrice = "花费钻石X{0}";

    public static readonly string UnlockCannonMulti = "解锁{0}倍炮";

    /// <summary>
    /// Takes two arguments, days then hours. The caller must split the remaining time into whole
    /// days and leftover hours itself.
    /// </summary>
    public static readonly string MailLeftTime = "有效期：{0}天{1}小时";

    public static readonly string GoldName = "金币";
    public static readonly string DiamonName = "钻石";
    /// <summary>
    /// {0} is followed by the ten-thousand unit, so the caller must pass the amount already divided
    /// by 10,000. For example, passing 35 displays 35万, which is 350,000.
    /// </summary>
    public static readonly string WanCount = "{0}万";
    public static readonly string RMBPrice = "{0}元";
    public static readonly string CanNotSendSlef = "背包物品不能赠送给自己";

    /// <summary>
    /// Like UnlockCannonMulti, takes only the target multiplier, which is shown before the
    /// multiplier unit.
    /// </summary>
    public static readonly string ForgingTitle = "锻造至{0}倍炮";
    public static readonly string LackOfLuckStone = "好运石会在私人渔场BOSS掉落";
    public static readonly string LackOfDiamon = "钻石不足，请前往充值";
    public static readonly string LackOfMaterial = "所锻造材料不足，锻造材料可以通过击杀奖金鱼或者好友赠送获得";
    public static readonly string MaxCannon = "您的炮已经升到顶级";
    public static readonly string FunctionInValide = "功能暂未开放";
    /// <summary>
    /// The 100× and 1000× thresholds in this line and the next are fixed in the text.
    /// GrandCompetitive_CannonRule takes its threshold as {0} instead.
    /// </summary>
    public static readonly string CannonMulitNotEnough = "必须解锁100倍炮才可以进入渔场";
    public static readonly string ForgingCannonMulitNotEnough = "必须解锁1000倍炮才可以锻造高倍炮";
    public static readonly string CanNotUserGoldFinger = "金手指只能炼化普通鱼和奖金鱼";

    public static readonly string YOU_ARE_BANED = "您的帐号已被冻结";
    public static readonly string USERNAME_OR_PASSWORD_WRONG = "用户名或密码错误";
    public static readonly string Custom_key_word = "游客_";
    /// <summary>
    /// {0} is the number of recharge cards the item costs, inserted into the middle of a fixed
    /// sentence.
    /// </summary>
    public static readonly string TicketNotEnough = "兑换该物品需要{0}话费卡，您的话费卡不足";
    public static readonly string ConvertSuccess = "兑换成功";
    public static readonly string UpdateSuggest = "检测到有新版本，建议前往更新";

    public static readonly string GoodGold = "{0}金币";
    /// <summary>
    /// Three subject templates that differ only in the reward word; each takes the price as {0},
    /// placed before the currency unit.
    /// </summary>
    public static readonly string PreferentialRechargeSubject = "{0}元特惠大礼包";
    public static readonly string PreferentialGlodSubject = "{0}元特惠金币大礼包";
    public static readonly string PreferentialDiamondSubject = "{0}元特惠钻石大礼包";
    public static readonly string PreferentialRechargeBody = "特惠大礼包";
    public static readonly string GoodDiamond = "{0}钻石";
    public static readonly string PayUnCompleted = "哎～充值未能成功！捕鱼里又少一个高富帅了！";
    public static readonly string PaySuccessGold = "充值成功，恭喜您获得{0}金币！";
    public static readonly string PaySuccessDiamond = "充值成功，恭喜您获得{0}钻石！";
    /// <summary>
    /// Takes two arguments: gold first, diamonds second. Passing them in the wrong order swaps the
    /// amounts shown.
    /// </summary>
    public static readonly string PaySuccessGoldDiamond = "充值成功，恭喜您获得{0}金币和{1}钻石";
    public static readonly string PaySuccessNobel = "充值成功，恭喜您获得贵族礼包";
    /// <summary>
    /// The text opens with a conjunction, so on its own it reads as the continuation of another
    /// sentence. It takes gold as {0} and diamonds as {1}.
    /// </summary>
    public static readonly string PaySucccessExtraReward = "并获得额外获得{0}金币,{1}钻石";
    public static readonly string GiftName = "贵族礼包";
    public static readonly string PayFailed = "支付失败，请联系客服, 官方客服QQ：10001000";
    public static readonly string ProcessingPayResult = "正在处理充值结果，请稍候 {0}";
    public static readonly string QuitAlert = "每天都有免费奖励可以领取哟，请明天再来吧";
    public static readonly string SigninError = "您今天已经签到完成了，请明天再来吧";
    public static readonly string NobleGiftTitle = "贵族礼包";
    public static readonly string NewRoleGiftBagTitle = "新手礼包奖励";
    public static readonly string VIPLevelNotEnough = "需要VIP{0}才能解锁本功能";
    public static readonly string YOU_VIP_LEVEL_TOO_LOW = "需要VIP2才能使用赠送";
    public static readonly string LevelUpReward_Text = "领取{0}";
    /// <summary>
    /// The run of spaces between the first character and X{0} is kept exactly by string.Format.
    /// Trimming it would shift {0} left in the displayed text.
    /// </summary>
    public static readonly string Forging_Daimond = "需       X{0}";
    public static readonly string ShopGiftGold = "额外赠送{0}金币";
    public static readonly string ShopGiftDiamond = "额外赠送{0}钻石";

    public static readonly string AddFriendUIDNull = "请输入好友的UID";
    public static readonly string InvalideUID = "UID格式错误";
    
    public static readonly string AddFriendSuccess = "好友添加成功，等待对方验证";
    public static readonly string HAS_SOCIAL_ALREADY = "对方已经是您的好友";
    public static readonly string SOCIAL_STATUS_NO_ALLOW_THIS = "对方已经将您列入黑名单";
    public static readonly string YOU_CAN_NOT_OP_SELF = "不能添加自己为好友";
    public static readonly string BLACK_YOU_CAN_NOT_OP_SELF = "您不能将自己列入黑名单";
    public static readonly string CAN_FIND_SUCH_PLAYER = "您要添加的好友不存在";    
    /// <summary>
    /// Unlike UNKNOWNERROR, this variant has a {0} slot, so it must be filled through string.Format
    /// rather than shown as-is.
    /// </summary>
    public static readonly string UNKNOWN_ERROR = "未知错误({0})";
    public static readonly string FA_ERROR_PARAMSL = "参数错误";
    public static readonly string FA_ERROR_DONTGIFTTOSELF = "无法给自己赠送礼物";
    public static readonly string HAVE_NO_SUCH_SOCIAL = "对方不是您的好友";
    /// <summary>
    /// Short prefixes for a level and an ID, each taking a single value.
    /// </summary>
    public static readonly string Level = "LV.{0}";
    public static readonly string UID = "UID:{0}";
    public static readonly string DeleteFriendConfirm = "请确认是否要删除好友";
    public static readonly string SendGift = "请输入赠送{0}的数量";
    public static readonly string SendGiftSuccess = "赠送成功，礼物已通过邮件发送给对方";
    public static readonly string PLAYER_NOT_LOGIN = "玩家没有登录";
    public static readonly string NOT_ENOUGH_MONEY = "没有足够的金币";
    public static readonly string YOU_CAN_NOT_DO_THIS_YET = "该礼物不可以出售";
    public static readonly string TARGET_COUNT_TOO_LESS = "礼物数量不足";
    public static readonly string SellGiftSuccess = "典当成功，恭喜获得{0}金币";
    public static readonly string HAVE_SOCIAL_IGNORE = "无法添加该玩家为好友，对方已经将您列入黑名单";

    /// <summary>
    /// The 3–16 character range is stated only in the text; nothing in this class checks it.
    /// </summary>
    public static readonly string USERNAME_INVALID = "昵称的格式不对，正确的格式为3-16个字符";
    public static readonly string FA_ERROR_HAVE_NO_ROLE_IN_MANAGER = "赠送礼物失败，玩家已经不在房间了";

    public static readonly string UserServiceAgreement = "不同意用户协议将无法进入游戏";
    public static readonly string WATER_PROGRESS_COMPELTE = "请按开始按钮";
    public static readonly string WATER_GOODLUCK = "祝您好运";
    /// <summary>
    /// The two spaces before {0} are part of the displayed text.
    /// </summary>
    public static readonly string WATER_WIN = "中奖  {0}金币";
    public static readonly string NOT_OPEN = "暂未开放";
    public static readonly string GoldPay = "金币充值";
    public static readonly string DiamondPay = "钻石充值";
    public static readonly string NobleGiftPay = "贵族礼包充值";
    public static readonly string PLAYER_IS_NOT_BAND = "请先绑定账号, 之后才可以修改昵称！";
    public static readonly string YOU_ALREADY_NOBLE = "您已经购买了贵族礼包，礼包目前不可以叠加";

    public static readonly string TRACK_PLAYER_NOT_LOGIN = "追踪失败，您的好友还没有登录";
    public static readonly string TRACK_FA_HAVE_NO_TC_ID_IN_SESSION = "追踪失败，您的好友并没有在打鱼";
    public static readonly string TRACK_FA_CAN_NOT_ENTER_PRIVATE_ROOM = "追踪失败，您的好友在私人渔场";
    public static readonly string TRACK_FA_CAN_NOT_ENTER_ROOM = "追踪失败, 您不符合好友所在房间的准入条件";

    public static readonly string ROOM_IS_FULL = "客官 您来晚了，房间已满";
    public static readonly string FA_USER_NOT_EXIST = "您现在不可以进入游戏";
    public static readonly string FA_ROOM_CONFIG_ERR = "房间配置错误";
    public static readonly string FA_CAN_NOT_ENTER_ROOM = "您进入这个渔场的条件不足";


    public static readonly string PickImageFail = "获取图片失败";
    public static readonly string UpLoadFailed = "修改头像失败";
    public static readonly string UpLoadSuccess = "修改头像成功";
    public static readonly string TicketIsNotEnough = "话费卡不足";
    public static readonly string FA_ITEM_NOT_IN_BAG = "背包里没有这种物品";
    /// <summary>
    /// CDKeyCANNOTEMPTY and the empty-content messages below are plain strings with no placeholder,
    /// so they can be shown without formatting.
    /// </summary>
    public static readonly string CDKeyCANNOTEMPTY= "兑换码不可以为空";
    public static readonly string LoudSpeakerCanNotEmpty = "喇叭内容不能为空";

    public static readonly string FA_SPREE_IS_USED_ALREADY = "兑换失败，兑换码已经被使用";
    public static readonly string FA_SPREE_TYPE_USED_ALREADY = "兑换失败，该类型的兑换码只可以使用一次";
    public static readonly string FA_SPREE_CHANNEL_ERROR = "兑换失败，渠道匹配失败";
    public static readonly string FA_SPREE_KEY_TIMEOUT = "兑换失败，兑换吗过期";
    public static readonly string FA_SPREE_TYPE_NOT_IN_DB = "兑换失败，无效的兑换码";

    public static readonly string LotteryCountDown = "等待开奖:{0}秒";
    /// <summary>
    /// The limit of 98 is fixed in the text rather than passed as an argument.
    /// </summary>
    public static readonly string FA_YOU_CAN_NOT_MAX = "时时彩的单注最高为98注";
    public static readonly string LOUD_SPEAKER_CAN_NOT_EMPTY = "发送的内容不能为空";
    public static readonly string LOUT_SPEAKER_VIP_NOT_ENOUGH =  "未满足发送条件";
    public static readonly string LOUD_SPEAKER_TOO_TIMES = "您发送喇叭太频繁了，请稍候再试";
    /// <summary>
    /// The per-bet price of 2万 (20,000) is fixed in this text.
    /// </summary>
    public static readonly string Lottery_Not_EnoughMoney = "时时乐每注金额为2万，您的金币不足";

    public static readonly string CascionMinVIPLevel = "VIP1及以上的玩家才可以进入娱乐城游戏!";
    /// <summary>
    /// The 10万 threshold here is wording only and does not come from a parameter.
    /// </summary>
    public static readonly string CanNotEnterHeighRoom = "您的金币不足10万，无法进入高级场";

    public static readonly string BankSafeWaitingText = "领取免费金币倒计时 {0}";
    public static readonly string BankSafeWaitingCompletedText = "赶快点击领取免费金币吧";

    /// <summary>
    /// Fixed amounts as text. These three fields take no arguments, so a changed price has to be
    /// edited here directly.
    /// </summary>
    public static readonly string GoldQuickPay = "1280000金币";
    public static readonly string DiamonQuickPay = "800钻石";
    public static readonly string VIPQuickPay = "30000金币";
    public static readonly string RedPacketMoney = "抢到{0}";
    public static readonly string WeixinNotInstalled= "请前往应用宝下载安装微信";

    public static readonly string FA_OUT_RANGE_ROOM_RULE = "下注已达上限";
    public static readonly string FA_CAN_NOT_MULTI_SUCH_TYPE = "不能同时在红黑方下注";
    public static readonly string CanNotBetNow = "当前不能下注";
    /// <summary>
    /// This and the following bet-phase texts put {0} at the end, so the caller can reformat them
    /// with a falling counter to show a countdown.
    /// </summary>
    public static readonly string PleaseBet = "请下注... {0}";
    public static readonly string WaitOtherBet = "等待其他玩家下注...{0}";
    public static readonly string NoBetYet = "没有下注";
    public static readonly string BullFightBalancing = "结算中...";
    public static readonly string BullFightRest = "休息一下 {0}";
    public static readonly string BullFightWaitingNextRound = "请耐心等待下一局 {0}";
    public static readonly string SystemBanker = "系统庄家";
    public static readonly string FA_HAVE_NO_TYPE_IN_SESSION = "你还没有进入房间";
    public static readonly string FA_ERROR_HAVE_NO_ENTITY_IN_MANAGER = "角色不存在";
    public static readonly string IN_QUEUE_ALREADY = "您已经在上庄队列中";
    /// <summary>
    /// Same rule as Not_enough_money_2Banker_Format on the next line, but with 3000万 fixed in the
    /// text; only the _Format variant follows a changed threshold.
    /// </summary>
    public static readonly string Not_enough_money_2Banker = "上庄需携带3000万以上的金币";
    public static readonly string Not_enough_money_2Banker_Format = "上庄需携带{0}以上的金币";
    public static readonly string Vip_not_enough_2beBanker = "VIP2以上的玩家才可以上庄";

    /// <summary>
    /// TakeSeatMoneyRule takes a gold amount and TakeSeatVIPRule takes a VIP level, each as {0}.
    /// </summary>
    public static readonly string TakeSeatMoneyRule = "金币大于{0}的玩家可以入座";
    public static readonly string TakeSeatVIPRule = "VIP{0}的玩家可以入座";

    public static readonly string BullFightLeaveWarning = "离开游戏所有下注不可追回";
    public static readonly string BullFightLeaveWarningForBanker = "离开游戏所有下注不可追回,建议您申请下庄";
    public static readonly string BULL_FA_USER_NOT_EXIST = "玩家没有登录";
    public static readonly string BULL_FA_CAN_NOT_ENTER_ROOM = "不符合进入房间的条件";

    public static readonly string BULL_NOSEAT_PLAYER_COUNT = "当前无座玩家人数:{0}";
    public static readonly string BULL_CAN_NOT_LEAVE_BANKER = "您不是庄家，无法执行下庄操作";
    public static readonly string BULL_BANKER_NOW_CAN_NOT_LEAVE = "您现在正在坐庄，无法离开上庄队列，请耐心等待上庄结束";
    public static readonly string BULL_ON_DESK_ALREADY = "您已入座";

    public static readonly string VIP_LEVEL_TOO_LOW_TO_TALK = "您的VIP等级不足不可以发言";
    public static readonly string LEVEL_TOO_LOW_TO_TALK = "您的等级不足不可以发言";
    /// <summary>
    /// The 128-character limit is only stated in the text.
    /// </summary>
    public static readonly string LOUDSPEAKER_LENGTH_LIMIT = "发送广播字数不可以超过128个字符";
    /// <summary>
    /// Both crazy-mode messages take the required VIP level as {0}. They differ only in the effect
    /// described.
    /// </summary>
    public static readonly string Crazy_VIP_Not_Enough = "使用狂暴消耗双倍金币同时击杀获得双倍金币，VIP{0}才可以使用";
    public static readonly string Bomb_Crazy_VIP_Not_Enough = "使用狂暴消耗双倍金币同时获得双倍击杀概率，VIP{0}才可以使用";

    public static readonly string Phone_NO_CanNotEmpty = "修改密码和找回账号都会以手机号作为依据，请务必真实填写。";
    public static readonly string PassWordNotSame = "两次输入的密码不一致";
    public static readonly string ChangePswdFailed = "密码修改失败";
    public static readonly string PhoneNoError = "您输入的电话号码与绑定账号时的电话号码不一致";
    public static readonly string ChangePswdSuccess = "密码修改成功";
    /// <summary>
    /// {0} is the minimum gold, inserted before the gold unit.
    /// </summary>
    public static readonly string CasionGoldLimit = "进入娱乐城需至少携带{0}金币";

    public static readonly string KickFreshMan = "恭喜您脱离新手阶段，进入更广阔海洋战斗吧";

    /// <summary>
    /// Short labels for big, small and triple, separate from the names in _diceType2NameMap, which
    /// spell out the full bet.
    /// </summary>
    public static readonly string DiceBig = "大";
    public static readonly string DiceSmall = "小";
    public static readonly string DiceWei = "围骰";

    public static readonly string CanNotBetInCurrentStage = "当前阶段不能压注";
    /// <summary>
    /// {0} is the cap amount for a single round.
    /// </summary>
    public static readonly string DiceMaxBetLimit = "单局封顶：{0}";
    public static readonly string PVPMiniMulti = "解锁需{0}倍炮";
    public static readonly string PVPCurrentTimeIsNotSuite = "当前不在竞技场的开赛时间";
    public static readonly string YOU_ARE_ON_PVP_LOCK_STATUS = "您正在竞技场状态内，无法进行其他游戏。请回去继续加油比赛哦。";
    public static readonly string YOU_LEVEL_TOO_LOW = "等级不足";
    public static readonly string YOU_LEVEL_TOO_LOW_FOR_TALK = "您的等级不足不可以发言";
    public static readonly string PVP_FA_CAN_NOT_ENTER_ROOM = "当前竞技场正在结算中…";
    /// <summary>
    /// {0} is the headcount needed before a match starts.
    /// </summary>
    public static readonly string PVP_Detail = "报名满{0}人即可开始";

    public static readonly string LackOfGoldFinger = "没有啦~使用4颗紫色晶石合成有几率获得哦";
    public static readonly string GetUserInfoFailed = "获取的信息与指定好友不一致";

    public static readonly string RealNameNumberError= "请输入正确的身份证号码!";
    public static readonly string RealNameNameErrro = "请输入正确的姓名";
    public static readonly string RealNameOK = "实名认证成功";

    public static readonly string FA_ERROR_HAVE_NO_TABLE_IN_MANAGER = "找不到渔场";

    public static readonly string FINGER_GUESS_YOU_CAN_NOT_DO_THIS_YET = "无效操作";
    public static readonly string CAN_NOT_OBJECT_SELF = "您不能将物品送给自己";  
    public static readonly string FRAGMEN_WITH_OUT_OP_TARGET = "没有这项物品";
    public static readonly string FA_ITEM_COUNT_TOO_LESS = "你没有那么多这种物品";
    public static readonly string FRAGMENT_TARGET_COUNT_TOO_LESS = "您还没有集齐足够的卡片";
    /// <summary>
    /// Starts with a space, which string.Format and direct display both keep.
    /// </summary>
    public static readonly string FRAGMENT_SEND_SUCCESS = " 碎片已发送到好友邮箱";

    /// <summary>
    /// FruiteMachineBetText and TotleScoreNumber each take one number after a colon.
    /// </summary>
    public static readonly string FruiteMachineBetText = "单注:{0}";
    public static readonly string TotleScoreNumber = "总积分:{0}";
    public static readonly string NotBetYet = "您尚未下注，请先下注";
    public static readonly string CurrentStateCanNotFellowBanker = "现阶段无法跟庄";
    public static readonly string FA_FOLLOW_BANKER_ALREADY = "您已经在跟庄了";
    public static readonly string Vip_not_enough_FellowBanker = "VIP1以上才可以跟庄";
    public static readonly string NotEnoughMoneyFellowBanker = "跟庄金币不足";
    public static readonly string FA_OUT_RANGE_ROOM_BANKER_RULE = "已经到跟庄上限";
    public static readonly string FA_MASTER_BANKER = "系统庄无法跟庄";

    public static readonly string RedPacketHasBeenCrabComplete = "红包被抢完了";
    public static readonly string RedPacketOutOfTime = "红包已经过期了";

    public static readonly string IS_SIGNED_ALREADY = "已经签到完毕";
    public static readonly string IS_GET_SIGN_REWARD_ALREADY = "签到奖励已领取";
    public static readonly string SINGNIN_CANNOT_NOW = "你现在不能签到";

    public static readonly string PASSWORD_TOO_SIMPLE = "密码过于简单，容易被盗取，请更换密码!";

    /// <summary>
    /// {0} is the daily bet total the player must exceed before taking a seat.
    /// </summary>
    public static readonly string YOU_CAN_NOT_MULTI_ENOUGH = "当日押注金额大于{0}才可以上座";


    public static readonly string PleaseTalkLater = "发言过于频繁，请稍后尝试";
    /// <summary>
    /// Unlike PleaseTalkLater, carries the wait in seconds as {0}.
    /// </summary>
    public static readonly string PleaseWaitSceondToTalk = "发言过于频繁，请{0}秒后尝试";

    public static readonly string PleaseEnterPLC = "请输入验证码";
    public static readonly string HAS_NO_CERTIFICATION = "您还未绑定手机号，请首先进行手机号绑定";
    public static readonly string PHONE_CODE_AUTH_FAIL = "请输入正确的验证码";
    public static readonly string IP_INVALID= "IP被封禁";
    public static readonly string TIMER_COOL_DOWN = "验证码过期";
    public static readonly string GetingAuthenCode = "获取中…";
    /// <summary>
    /// {0} is the seconds left before another code can be requested; reformatting it each second
    /// produces the countdown.
    /// </summary>
    public static readonly string CanSendAuthenCodeAgain = "{0}秒后重新发送";
    public static readonly string GetAuthenCode = "获取验证码";
    public static readonly string YOU_COMPLETE_THIS_ALREADY = "您已经进行实名认证了，无需再次认证";
    public static readonly string AuthenCompleted= "实名认证成功，奖励已通过邮件发放";
    public static readonly string QuiteConfirm = "确定要退出游戏吗？";
    public static readonly string SwitchAccountNotice = "确定要切换账号么？";

    /// <summary>
    /// Takes the entry requirement as {0} and the exit threshold as {1}, while the limit of 10
    /// rounds is fixed in the text.
    /// </summary>
    public static readonly string SlotBankerQueueDetail = "上庄要求：{0} 下庄条件：10轮游戏或小于{1}";
    public static readonly string SlotBetTime = "下注时间";
    public static readonly string SlotWaitTime = "等待下局";

    public static readonly string Slot_NOSEAT_PLAYER_COUNT= "当前玩家人数:{0}";

    public static readonly string GrandCompetitiveWeekTop = "周冠军需要积分";
    public static readonly string GrandCompetitiveScore = "积分: {0}";
    /// <summary>
    /// Use GrandCompetitiveRank1_3 with an exact place for ranks 1 to 3, and
    /// GrandCompetitiveRankAfter_4 with a top-N cutoff for wider bands.
    /// </summary>
    public static readonly string GrandCompetitiveRank1_3 = "第{0}名需要积分";
    public static readonly string GrandCompetitiveRankAfter_4 = "进前{0}名需要积分";
    public static readonly string GrandCompetitiveFamousScore = "{0}分";
    public static readonly string GrandCompetitiveChallengeFree = "免费挑战";
    public static readonly string GradnComepetitiveChallengeContinue = "继续挑战";
    /// <summary>
    /// Multi-paragraph rule text in which \n\n separates the numbered items. The hours, bullet
    /// counts and percentages inside are display text only, and nothing in this class ties them to
    /// game logic.
    /// </summary>
    public static readonly string GrandCompetitive_JoinInRule = "1、大奖赛开放时间为每天10:00-23:00，报名截止时间22:30\n\n2、需要解锁100倍炮才可报名，每天可免费报名一次\n\n3、大奖赛中，未解锁1000倍炮的玩家只能使用当前已有的最大倍数的炮，解锁1000倍炮的玩家最低可使用1000倍炮。";
    public static readonly string GrandCompetitive_PlayRule = "1、报名成功后，每个玩家获得2000发子弹，击杀鱼后可以获得鱼倍数对应的积分，1倍=1积分。（注意：金币的消耗、奖励和经典捕鱼一致）\n\n2、狂暴技能状态下，消耗双倍金币提高双倍击杀概率，子弹也只消耗1发，但是击杀获得积分只有80%。\n\n3、比赛过程中，每射击500发子弹，会触发初始悬赏任务，完成可以获得额外的奖励积分。\n\n4、2000发子弹打完后，本次大奖赛挑战结束，最终积分参与排名。（2000发子弹未打完的成绩不参与排名）。";
    public static readonly string GrandCompetitive_RewardRule = "1、积分相同的情况下，先到达的玩家排在前面\n\n2、日排行奖励的发放时间为24:00，最终排名以23:00以后为准，之前的排名奖励为预览，不实际发放奖励\n\n3、周冠军奖励发放时间为每周日24:00，当周积分最高的玩家为周冠军，可以获得大奖，请务必绑定手机，将有客服联系您发放奖励。\n\n4、经济比赛奖励只保留15天，超过15天后，奖励无法领取，系统会自动清除";
    public static readonly string GrandCompetitive_CannonRule = "需要解锁{0}倍炮才可报名";

    public static readonly string GrandCompetitive_OpenTime = "大奖赛的开放时间为:{0}";
    /// <summary>
    /// Rule text with no placeholders, so it is shown as-is. The card-hand names in it match the
    /// RBWar_ labels below only by shared wording.
    /// </summary>
    public static readonly string RBWarRule = "1、选择红、黑方进行押注，压中大的一方即为获胜\n\n2、选择中立方进行押注，红黑方中有豹子、顺金、金花、顺子、对子9-A即为获胜\n\n3、当红黑方中有任意一方的牌型为豹子，顺金，A金花，235，则从奖池中随机取1%-10%进行派奖，奖励只派给当前局有进行下注的玩家，每个玩家所获金额随机。";
    public static readonly string GrandCompetitive_ChangeChairCannon = "比赛房间只能使用你的最大倍数武器哦！";

    public static readonly string GrandCompetitive_Receive = "签到";
    public static readonly string GrandCompetitive_ReceiveAlready = "已签到";

    /// <summary>
    /// Display names for card hand types. Each is a separate field, so mapping a hand type to its
    /// label happens outside this class.
    /// </summary>
    public static readonly string RBWAR_AAA = "三A";
    public static readonly string RBWAR_flower = "金花";
    public static readonly string RBWar_flush = "顺金";
    public static readonly string RBWar_leopard = "豹子";
    public static readonly string RBWar_none = "单张";
    public static readonly string RBWar_pairs = "对子";
    public static readonly string RBWar_special = "特殊";
    public static readonly string RBWar_straight = "顺子";
    /// <summary>
    /// A fixed two-dash string with no placeholder.
    /// </summary>
    public static readonly string GrandCompetitive_GangGang = "--";

    public static readonly string RBWar_FirstPlayer_Today = "今日盈利";
    public static readonly string RBWar_FirstPlayer_Yestoday = "昨日盈利";

    public static readonly string Equipment_Buy = "购买";
    public static readonly string Equipment_OwnNotUse = "装备";
    public static readonly string Equipment_OwnUse = "已装备";

    public static readonly string SuccessBindAccount = "绑定成功";
    public static readonly string ConfirmCodeError = "请输入正确的验证码";
    /// <summary>
    /// readonly fixes only the list reference. Entries can still be added, removed or replaced at
    /// runtime, which changes the five tab labels, in order, for every reader.
    /// </summary>
    public static readonly List<string> GlobalRankTabString = new List<string>() { "金币", "爆金", "魅力", "积分", "在线" };

    public static readonly string SlotMachineToBeBanker = "上庄";
    public static readonly string SlotMachineBankerQueue = "队列";
    public static readonly string SlotMachineTodayReward = "今日盈利";
    public static readonly string SlotMachineYestodayReward = "昨日盈利";

    /// <summary>
    /// Six draw tier names, indexed 0 to 5. An index outside that range makes the List&lt;T&gt;
    /// indexer throw.
    /// </summary>
    public static readonly List<string> LuckyDrawTypeNames = new List<string>() {
                                                                                    "普通抽奖","青铜抽奖","白银抽奖","黄金抽奖","白金抽奖","至尊抽奖"
                                                                                };
    public static readonly string LuckyDrawClickToDraw = "点击抽奖";
    public static readonly string CheckbonusFish = "查看奖金鱼";
    public static readonly string LuckyDrawContineWord = "击杀奖金鱼可继续积累奖池";
    public static readonly string LuckyDrawMaxWord = "您已达到最高抽奖金额";

    public static readonly string LickyDrawNotEnough = "击杀奖金鱼数量不足";
    public static readonly string LuckDrawKillCount = "奖金鱼击杀数量";
    public static readonly string ShareSuccessful= "分享成功～";
    public static readonly string ShareFail = "分享失败";
    public static readonly string UnstallWechatToShare = "分享需要先安装微信哦～";
    public static readonly string GetRewared = "领取";
    public static readonly string AlreadGetReward = "已领取";

    public static readonly string FA_CAN_NOT_ENTER_RANK_ROOM = "追踪失败，您的好友正在大奖赛";
    public static readonly string WECHAT_NOT_LOGIN_TIMEOUT = "您的登录信息已经失效，请重新进行授权登录...";
    public static readonly string VersionUpdateInstall = "更新完毕，点击”确认”按钮重新安装游戏。";

    public static readonly string AutoFireWord = "自动开炮";
    public static readonly string StopAutoFireWord = "停止开炮";

    public static readonly string FishTaskTimer = "任务倒计时 {0}";
    public static readonly string TaskDailyActiveDegress = "日活跃度:";
    public static readonly string TaskWeeklyActiveDegree = "周活跃度:";
    public static readonly string TaskAlreadyGetReward = "已领取";

    public static readonly string BullFightNoRank = "未上榜";
    public static readonly string OpenMiniGamePage = "打开小游戏选择界面";
    public static readonly string TouristLogin = "注册游客登录";
    public static readonly string OldAccountLogin= "快速开始老账号登录";
    public static readonly string GetWeekSignReward = "领取签到奖励";
    public static readonly string ClickCompititonBtn = "点击主页面大奖赛";
    public static readonly string ClickQuickStartBtn = "点击主页面快速开始";
    public static readonly string ClickFishingBtn = "点击主页面渔场选择界面";
    public static readonly string EnterWorldSuccess = "进入世界成功";
    public static readonly string FetchDataErrorTryAgain = "获取数据失败，请稍后重试";
    /// <summary>
    /// Three arguments in order: the winner's name, the winning index and the total resources. Each
    /// is wrapped in the same green rich text color tag.
    /// </summary>
    public static readonly string CenterWarBigWinner = "恭喜 <color=#2de027>{0}</color> 以 <color=#2de027>{1}</color> 获胜指数\n获得全部资源<color=#2de027>{2}</color>";
    /// <summary>
    /// Needs three arguments: who, which item, and how much power it adds.
    /// UnKonwCenterWarMultiChatFormat on the next line is a fallback item name, not a format.
    /// </summary>
    public static readonly string CenterWarMultiChatFormat = "<color=#4e4cc4>{0}</color>为他的勇士服用了<color=#bd443a>{1}</color>，战力提升<color=#2f8b00>{2}</color>";
    public static readonly string UnKonwCenterWarMultiChatFormat = "九转金丹";
    /// <summary>
    /// Five item names indexed 0 to 4. Like the other static lists, its readonly reference does not
    /// stop its contents from being changed.
    /// </summary>
    public static readonly List<string> CenterWarChipName = new List<string>()
    {
        "行军丹", "小还丹", "千年雪参", "九花玉露丸", "天香断续膏"
    };
    public static readonly string CRAZY_MULTI_TYPE_ERROR = "押注类型错误";
    /// <summary>
    /// Index 0 means not ranked, and 1 to 3 are the top three places. A rank value of 0 to 3 can
    /// therefore index this list directly, and anything else throws.
    /// </summary>
    public static readonly List<string> CenterWarRankType = new List<string>() {
                                                                                            "未上榜","状元", "榜眼", "探花",
                                                                                            };

    /// <summary>
    /// From here to MyRoomNumber, the fields lack readonly, so any code can reassign them at
    /// runtime and later reads return the new text.
    /// </summary>
    public static string GF_TARGET_COUNT_TOO_LESS = "宝石数量不够";
    public static string PKCompetitiveFee ="入场费:{0}";
    public static string PKCompetitiveReward = "奖励:{0}";
    public static string Free = "免费";
    public static string GrandCompetitiveBulletCount = "X{0}发";

    public static string PresentPrice = "现价:{0}元";
    /// <summary>
    /// {0} follows a currency sign; PresentPrice, on the line above, puts the unit after the number
    /// instead.
    /// </summary>
    public static string PresentPriceLimit = "¥{0}抢购";

    /// <summary>
    /// Takes a low and a high gold amount, shown as a range.
    /// </summary>
    public static string SuperLuckydrawRechargePrice = "{0}-{1}金币";
    public static readonly string SuperLuckydrawRechargeMaxPrice = "最高{0}金币";

    /// <summary>
    /// Four arguments: name, package price, gold gained and multiplier. The trailing \n\n lets
    /// formatted entries be concatenated into one log with a blank line between them. The color
    /// tags use named colors rather than hex.
    /// </summary>
    public static string SuperLuckyDrawRechargeLogFormat = "<color=yellow>{0}</color>购买{1}元礼包，获得{2}金币(<color=red>{3}倍</color>)\n\n";

    /// <summary>
    /// BombGoldLocked takes a cannon multiplier, while BombGoldLockeForGold takes a gold amount.
    /// </summary>
    public static string BombGoldLocked = "{0}倍解锁";
    public static string BombGoldLockeForGold = "{0}金币解锁";
    public static string MyRoomNumber = "我的房间号";

    public static readonly string RealNamebeforeConvert = "请先“手机绑定”，绑定成功后才能兑换话费";
    public static readonly string Not_Same_PhoneNumber = "手机号与认证手机号不一致";

    public static readonly string To_Low_Vip_Level = "您的VIP等级不足，VIP1可兑换";
    public static readonly string NobleGiftLeftTime = "月卡剩余{0}天";
    public static readonly string CurrentTimeNotOpen ="当前不在开放时间";
    /// <summary>
    /// Three arguments: the first is placed directly before the {1}-{2} range with no separator, so
    /// any spacing must come from the caller's values.
    /// </summary>
    public static readonly string OpenBuyTime = "{0}{1}-{2}开放购买";
    public static readonly string Competitive_Entrants = "报名参赛";
    public static readonly string Competitive_Entrans_Free = "免费参赛";
    public static readonly string FA_ROOM_HAS_BEEN_DESTROYED = "当前房间已不存在";
    public static readonly string FA_OUT_RANGE_PLAYER_RULE = "当前房间人数不足，无法开始游戏，请耐心等待";
    /// <summary>
    /// Both unit-price lines end in \n, so two of them can be joined without an extra separator.
    /// </summary>
    public static readonly string BagDiamondPrice = "单价:{0}钻石\n";
    public static readonly string BagGoldPrice = "单价:{0}金币\n";

    public static readonly string VIP_TOO_LOW = "VIP等级不足";
    public static readonly string CrystalStoneGift = "晶石礼包";
    public static readonly string BombGiftName= "炸弹礼包";
    public static readonly string HasCompletedGrandCompetitiveLuckyDraw= "已完成积分加成抽奖";
    public static readonly string FA_HAVE_NO_PRIVATE_ROOM = "您输入的房间号不存在";

    public static readonly string TASK_GIFT_CLICK_TITLE = "任务礼包";

    public static readonly string SuperLuckydrawRecharge_CanNotBuy = "已达到今日抽奖礼包最大抽奖次数，请明日再来！";
    /// <summary>
    /// {0} is the package price, placed before the currency unit.
    /// </summary>
    public static readonly string DailyRecharge_CanNotBuy = "今日{0}元礼包已完成连购，请明日再来！";
    /// <summary>
    /// Here {0} must carry its own time unit. MiniGameAddictionTimeOut appends the hours unit after
    /// {0}, so for it the caller passes only the number.
    /// </summary>
    public static readonly string AddictionTimeOut = "您今日累积游戏时间超过{0}，请合理安排游戏时间,劳逸结合，具体防沉迷系统规则可点击确定查看";
    public static readonly string MiniGameAddictionTimeOut = "您今日累积游戏时间超过{0}小时，请合理安排游戏时间,劳逸结合，具体防沉迷系统规则可点击确定查看,实名认证成功后可以解除当前状态";
    public static readonly string RechargeUpperToLimit = "单日充值已达上限";
    public static readonly string AddictionTips = "您今日输赢已达上限，请合理安排时间,享受健康生活,实名认证成功后可以解除当前状态";
    public static readonly string AddictionTips_AlreadyAuth = "您今日输赢已达上限，请合理安排时间,享受健康生活";

    public static readonly string GlobalNewsMailNotice = "收到一封邮件";
    public static readonly string DayFristPlayNotice = "你还没有玩过游戏，是否进入房间游戏？";

    public static readonly string KS_NOT_ENOUGH_VIP_LEVLE = "VIP{0}才能加入房间";
    public static readonly string MINIGAME_UPBANKER_PROTECT = "保护账号安全，实名认证后才能上庄";

    public static readonly string SLOTMACHINE_REWARDPOOL_TODAY = "今日彩王";
    public static readonly string SLOTMACHINE_REWARDPOOL_LAST = "上轮头奖";
    /// <summary>
    /// {1} is followed by the ten-thousand unit, so the prize must be passed already divided by
    /// 10,000. {0} is the winner's name, which is shown in green.
    /// </summary>
    public static readonly string SLOTMACHINE_REWARDPOOL_LOTTEY = "恭喜“<color=#2de027>{0}</color>”喜提头奖，获得：<color=#FFFF00>{1}</color>万";

    public static readonly string FA_ERROR_CHECKVERSION = "版本校验失败";
    public static readonly string FA_ERROR_ENTERWORLD_FAIL = "进入世界失败";
    public static readonly string FA_ERROR_ENTERCATCHFISH_FAIL = "进入渔场失败";

    /// <summary>
    /// FruitBet_Limit takes one count. FruitBet_LimitLevel takes the VIP level first and the player
    /// level second.
    /// </summary>
    public static readonly string FruitBet_Limit = "单门最高压注为{0}注";
    public static readonly string FruitBet_LimitLevel = "您需要达到VIP{0},等级{1}才能开始游戏";
    public static readonly string Channel_Native_UnKnow = "渠道原始未知";

    public static readonly string FruitDoubleLimit = "加倍已达上限";
    public static readonly string FruitCompareLimit = "比倍次数到达上限";

    public static readonly string FA_Register_Fail = "注册游客账号失败";
    public static readonly string FA_MoblieRegister_Fail = "手机号注册失败";
    public static readonly string FA_NickNamePassWord_Fail = "账号密码登录失败";
    public static readonly string FA_WeChatLogin_Fail = "微信登录失败";
    public static readonly string FA_ChannelLogin_Fail = "微信登录失败";
    public static readonly string NeedInstallWeChat = "微信登录需要先安装微信哦～";
    public static readonly string LogoutAccountNotice = "请先完成实名认证后再注销账号";

    public static readonly string ReportTDBugly= "TD上报个人信息失败";

    public static readonly string UnSupportChangeHeader = "自定义头像需要进行手机绑定";
    public static readonly string LisenceNo_Cannot_Empty= "证件号不能为空";
    public static readonly string UserName_Cannot_Empty = "姓名不能为空";

    public static readonly string AliAuth_Fail = "支付宝授权失败，请重新授权";
    public static readonly string CheckAuthLogin_Fail = "认证失败，请重试...";

    /// <summary>
    /// {0} and {1} are the start and end of a blocked time window, joined by a dash.
    /// </summary>
    public static readonly string FA_PARTOF_TIME_CANNOT_GAME= "未实名认证用户：{0}-{1}时间段内无法游戏，实名认证后解除状态";
    public static readonly string ConvertPhone_Fail = "兑换失败(重复认证)";
}
