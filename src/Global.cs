/*
 * Holds the client's shared session state in one lazily created object. Player, bag, table and
 * activity data and the flags live in ordinary fields, while the payment, login-token, icon,
 * config-text and phrase settings are read from and written to Unity PlayerPrefs on every access,
 * so they outlast the object. Code that replaces PlayerInfo or BagInfo calls the matching
 * On...Changed method so that subscribers refresh. After Dispose, the next Instance access builds
 * a fresh object with every field back at its initial value, but the PlayerPrefs-backed values
 * stay as they were.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class Global
{
    /// <summary>
    /// Backing store for Instance. It is public and static, so it can be read or cleared directly,
    /// which is what Dispose does.
    /// </summary>
    public static Global _Instance;
    private Global()
    {
    }

    /// <summary>
    /// Creates the object on first access and returns that same object on later calls until Dispose
    /// sets the field back to null.
    /// </summary>
    public static Global Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new Global();
            }

            return _Instance;
        }
    }

    /// <summary>
    /// Only clears the static reference. Handlers attached to the old object stay on it, and
    /// persisted PlayerPrefs keys are left as they are.
    /// </summary>
    public void Dispose()
    {
        _Instance = null;
    }

    /// <summary>
    /// 玩家基础信息
    /// </summary>
    public S_Player PlayerInfo
    {
        get;
        set;
    }

    /// <summary>
    /// 玩家背包信息
    /// </summary>
    public List<S_BagItem> BagInfo
    {
        get;
        set;
    }

    public List<S_TableConfig> TableConfig;
    public string Token;
    public int UID;
    public bool IsOpen = true;
    public bool? loginAuth = new bool?(true);
    public bool IsNoble;
    public bool IsMaster;

    public object Context;

    public bool HasShowSignIn;

    public bool IsComFomLoginPage = true;
    public bool hasOfflineMessage;

    public bool hasNewSocial;
    public bool IsLotteryShow;
    public bool fastDoor;

    public string Host;
    public string Port;

    /// <summary>
    /// Assigning PlayerInfo does not raise this event; callers invoke OnPlayerInfoChanged after
    /// updating it.
    /// </summary>
    public event GenericDelegate PlayerInfoChanged;

    public void OnPlayerInfoChanged()
    {
        // With no handler attached this does nothing.
        if (PlayerInfoChanged != null)
            PlayerInfoChanged();
    }

    public event GenericDelegate BagInfoChanged;

    public void OnBagInfoChanged()
    {
        // Assigning BagInfo alone raises nothing; this is raised only if a handler is attached.
        if (BagInfoChanged != null)
            BagInfoChanged();
    }

    public S_FragmentConfig FragmentConfig;

    /// <summary>
    /// 点击充钱按钮后，充值流程是否结束的标准
    /// 默认为真，真是不用开启服务器发来的推送，定时检测的机制
    /// 充值流程设置为开启状态，然后在游戏焦点返回后，查询一次充值记录
    /// 当收到充值记录推送消息后，设置为关闭状态
    /// </summary>
    public bool IsPayProcessClose
    {
        get
        {
            // Booleans are persisted as the strings "true"/"false", and only the exact string
            // "true" reads as true. An unset key defaults to "true", so a fresh install treats the
            // pay process as closed.
            return PlayerPrefs.GetString("IsPayProcessClose", "true") == "true";
        }
        set
        {
            PlayerPrefs.SetString("IsPayProcessClose", value ? "true" : "false");
        }
    }
    /// <summary>
    /// 点击充值后的单号
    /// </summary>
    public string PayOrderID
    {
        get
        {
            // Returns null, not an empty string, when no order ID has been stored.
            return PlayerPrefs.GetString("PayOrderID", null);
        }
        set
        {
            PlayerPrefs.SetString("PayOrderID", value);
        }
    }

    /// <summary>
    /// 点击充值后的商品id
    /// </summary>
    public int PayGoodID
    {
        get
        {
            // An unset key reads as 0, the same as an explicitly stored 0.
            return PlayerPrefs.GetInt("PayGoodID", 0);
        }
        set
        {
            PlayerPrefs.SetInt("PayGoodID", value);

        }
    }

    /// <summary>
    /// 点击充值后的商品价格
    /// </summary>
    public float PayGoodPrice
    {
        get
        {
            return PlayerPrefs.GetFloat("PayGoodPrice", 0f);
        }

        set
        {
            PlayerPrefs.SetFloat("PayGoodPrice", value);
        }
    }

    /// <summary>
    /// true 已认证真实姓名 false 未认证
    /// </summary>
    public bool IsAuthenRealNumber
    {
        get
        {
            // Unlike IsPayProcessClose, the unset default here is "false", so a fresh install
            // reads as not verified.
            return PlayerPrefs.GetString("IsAuthenRealNumber", "false") == "true";
        }

        set
        {
            PlayerPrefs.SetString("IsAuthenRealNumber", value ? "true" : "false");
        }
    }


    public bool IsFristTimePay
    {
        get
        {
            return PlayerPrefs.GetString("IsFristTimePay", "false") == "true";
        }

        set
        {
            PlayerPrefs.SetString("IsFristTimePay", value ? "true" : "false");
        }
    }



    public string CannonMultiConfig
    {
        get
        {
            // Holds raw text, or an empty string when never stored; nothing here parses it.
            return PlayerPrefs.GetString("CannonMultiConfig", string.Empty);
        }

        set
        {
            PlayerPrefs.SetString("CannonMultiConfig", value);
        }
    }


    public S_CreatePrivateRoomCallBackInfo PrivateRoomConfig;
    public string EnterPrivateRoomTableID;

    public string VIPConfig
    {
        get
        {
            return PlayerPrefs.GetString("VIPConfig", string.Empty);
        }

        set
        {
            PlayerPrefs.SetString("VIPConfig", value);
        }
    }

    public int QuickStartIndex
    {
        get
        {
            // Returns -1 when nothing has been stored yet, so callers can tell an unset index from
            // index 0.
            return PlayerPrefs.GetInt("QuickStartIndex", -1);
        }

        set
        {
            Debug.Log("set quickstartindex :: " + value);
            PlayerPrefs.SetInt("QuickStartIndex", value);
        }
    }

    #region 微支付登陆认证配置
    /// <summary>
    /// openid
    /// </summary>
    public string W_Openid
    {
        // These three values use the plain keys "openid", "access_token" and "refresh_token", and
        // read back as empty strings when absent.
        get { return PlayerPrefs.GetString("openid", string.Empty); }
        set { PlayerPrefs.SetString("openid", value); }
    }

    /// <summary>
    /// access_token
    /// </summary>
    public string W_Access_token
    {
        get { return PlayerPrefs.GetString("access_token", string.Empty); }
        set { PlayerPrefs.SetString("access_token", value); }
    }

    /// <summary>
    /// refresh_token
    /// </summary>
    public string W_Refresh_Token
    {
        get { return PlayerPrefs.GetString("refresh_token", string.Empty); }
        set { PlayerPrefs.SetString("refresh_token", value); }
    }
    #endregion

    #region 自定义头像
    public int Icon_Flag
    {
        get
        {
            return PlayerPrefs.GetInt("Icon_Flag", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Icon_Flag", value);
        }
    }

    #endregion

    public List<string> LoadingTips
    {
        get
        {
            // Read fresh from PlayerPrefs on every get. When the key is missing or empty, the
            // built-in Word.Tips list is returned instead.
            string value = PlayerPrefs.GetString("LoadingTips", string.Empty);

            if (string.IsNullOrEmpty(value))
            {
                return Word.Tips;
            }
            else
            {
                // Deserializes a new list on each access, so changes to the returned list are not
                // saved; assign the modified list back to persist it.
                return JsonConvert.DeserializeObject<List<string>>(value);
            }
        }
        set
        {
            // Stored as a JSON array such as ["a","b"]. Assigning null stores the text "null",
            // which the getter turns back into null rather than falling back to Word.Tips.
            PlayerPrefs.SetString("LoadingTips", JsonConvert.SerializeObject(value));
        }
    }


    public List<string> FishGamePhrase
    {
        get
        {
            string value = PlayerPrefs.GetString("FishGamePhrase", string.Empty);

            if (string.IsNullOrEmpty(value))
            {
                // Uses the same storage scheme as LoadingTips, with Word.FishGamePhrase as the
                // fallback.
                return Word.FishGamePhrase;
            }
            else
            {
                return JsonConvert.DeserializeObject<List<string>>(value);
            }
        }
        set
        {
            PlayerPrefs.SetString("FishGamePhrase", JsonConvert.SerializeObject(value));
        }
    }


    public List<string> MiniGamePhrase
    {
        get
        {
            string value = PlayerPrefs.GetString("MiniGamePhrase", string.Empty);

            if (string.IsNullOrEmpty(value))
            {
                // Same scheme again, with Word.MiniGamePhrase as the fallback.
                return Word.MiniGamePhrase;
            }
            else
            {
                return JsonConvert.DeserializeObject<List<string>>(value);
            }
        }
        set
        {
            PlayerPrefs.SetString("MiniGamePhrase", JsonConvert.SerializeObject(value));
        }
    }

    /// <summary>
    /// Static, so Dispose does not reset it; the same holds for GuideJump.
    /// </summary>
    public static string _mLocation = string.Empty;

    public int MaxRankNum = 500;
    public int MiniMask = 2043;
    public bool IsRankButtonVisiable = true;
    public int AppMask;
    public string TalkingDataCurrentUID;
    public S_PVPTabConfigItem SelectedPVPConfig
    {
        get;
        set;
    }
    public List<S_ActivityConfigItem> ActivityConfigInfo;
    public List<S_ActivityConfigItem> CarouselConfigInfo;

    public List<FishPhraseObject> FishSpeakConfig
    {
        get
        {
            string value = PlayerPrefs.GetString("FishSpeakConfig", string.Empty);

            if (string.IsNullOrEmpty(value))
            {
                // There is no built-in default here, so callers get null until a config has been
                // stored.
                return null;
            }
            else
            {
                return JsonConvert.DeserializeObject<List<FishPhraseObject>>(value);
            }
        }
        set
        {
            PlayerPrefs.SetString("FishSpeakConfig", JsonConvert.SerializeObject(value));
        }
    }

    public enum ShopBarType
    {
        GOLD = 0,
        DIAMOND = 1,
        CONVERT = 2,
        VIP = 3,
    }

    public bool isNeedNobleReward;
    public bool IsDiscount;
    public List<S_FlagInfo> FlagConfig;

    public TDGAAccount TalkingDataAccount;
    public List<GiftSortInfo> GiftSort
    {
        get;
        set;
    }

    public bool IsSwitch2AiPay = false;
    public bool IsSwitchAccount = false;
    public int CasinoVIPLimit = 0;
    public int CasinoGoldLimit = 0;
    public string WebPayUrl;
    public int UnReadMailCount;
    /// <summary>
    /// Nullable, so that null (no reward) is distinct from a reward of 0.
    /// </summary>
    public long? PVPBalanceReward = null;

    public bool IsdayPlayFirst = true;
    public static JumpItemManager GuideJump;
    public EventConfigManager EventConfigs;

    public string MacAdress = string.Empty;
    public string Android_UA = string.Empty;
    public string imei = string.Empty;
    public bool NeedAddictionRealName = false;
    public bool AdivceCompetitive = false;
    public class PlayerBehavior { public enum LogTypeEnum { UserEnterGame, UserEnterSlotGame } }
}
