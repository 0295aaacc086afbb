/*
 * Runs the login screen. Awake sets up crash reporting and copies device details from the Android
 * activity into Global. Start shows a remembered account and, if a location string is already
 * stored, starts the version check. Each login or registration entry point first re-runs
 * CheckVersion while a forced update is pending, and then requires both the agreement flag and the
 * adult toggle through CanEnter. The login coroutines post JSON built from Global's device fields
 * to configured URLs, save the returned credentials through Authen, and load the main page when
 * the server reports success.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MobileLogin : DialogBase
{
    public Text AccountText;

    public GameObject Account;

    public Image Check;

    /// <summary>
    /// Set from the version check's change flag. While it is true, the WeChat, quick start, phone
    /// fast-create, register and login-dialog entry points all restart CheckVersion instead of
    /// going on.
    /// </summary>
    private bool IsForceUpdate = false;

    /// <summary>
    /// These three are copied from Global when the WeChat button is pressed. WeChatLogin sends them
    /// when Global holds a full token set.
    /// </summary>
    private string m_token;
    private string m_refershtoken;
    private string m_openid;
    /// <summary>
    /// This is static, so the one-second Escape throttle carries across instances of this screen.
    /// It holds the realtimeSinceStartup of the last Escape press that was handled.
    /// </summary>
    private static float time = 0;
    private Authen _authon = new Authen();
    /// <summary>
    /// This is filled by WeChatLoginCallBack. It is sent as the login code only when Global lacks a
    /// full token set.
    /// </summary>
    private string m_code;
    public Toggle AdultToggle;
    /// <summary>
    /// It starts true, but the Check image is only brought into line once the IsAgree setter runs.
    /// </summary>
    private bool _isAgree = true;
    /// <summary>
    /// This is assigned in Start, not Awake, so it stays null until the first Start has run.
    /// </summary>
    public static MobileLogin Instance = null;
    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
    }

    void Awake()
    {
        BuglyAgent.ConfigDefault(ChannelName.Name, string.Empty, string.Empty, 0);

        BuglyAgent.InitWithAppId(ConfigManager.GameConfig.BuglyAppID);

        BuglyAgent.EnableExceptionHandler();
        // Native messages sent through UnitySendMessage find their receiver by object name. The
        // native side must therefore use this exact name to reach SetImei, StartCheckVersion or
        // WeChatLoginCallBack.
        gameObject.name = "UnityObject";
        AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("setUriFile", "com.soltetor.fish.fileprovider");
        jo.Call("getDeviceID");

        // The user-agent and MAC strings stored here are sent with the WeChat login, quick start
        // and registration requests.
        Global.Instance.Android_UA = jo.Call<string>("getUAstring");
        Global.Instance.MacAdress = jo.Call<string>("GetMacAdress");

        // Global persists, so the event config is loaded only the first time a login screen wakes.
        if (Global.Instance.EventConfigs == null)
        {
            Global.Instance.EventConfigs = Resources.Load<EventConfigManager>("EventPoint/EventConfig");
        }
    }

    /// <summary>
    /// A null or empty IMEI is replaced by a fixed fallback. This means every later request carries
    /// a non-empty imei field.
    /// </summary>
    public void SetImei(string imei)
    {
        Debug.Log("imei::" + imei);
        if (!string.IsNullOrEmpty(imei))
        {
            Global.Instance.imei = imei;
        }
        else
        {
            Global.Instance.imei = "66666666";
        }
    }

    void Start()
    {
        ServerProxy.Dispose();

        Application.runInBackground = true;
        Application.targetFrameRate = ConfigManager.GameConfig.targetFrameRate;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // If the current credentials are both set, that account is shown. Otherwise the first
        // entry the saved map enumerates becomes current. For example, with a map of {a: p1, b:
        // p2}, "a" and "p1" are chosen. With an empty map, the account panel is hidden.
        if (!string.IsNullOrEmpty(_authon.CurUserName) && !string.IsNullOrEmpty(_authon.CurPassWord))
        {
            Account.SetActive(true);
            AccountText.text = _authon.CurUserName;
        }
        else
        {
            if (_authon.AccountPassWordMap.Count > 0)
            {
                Account.SetActive(true);
                _authon.CurUserName = _authon.AccountPassWordMap.Keys.First();
                _authon.CurPassWord = _authon.AccountPassWordMap[_authon.AccountPassWordMap.Keys.First()];
                AccountText.text = _authon.CurUserName;
            }
            else
            {
                Account.SetActive(false);
            }
        }


        Instance = this;
        SoundControler.Instance.PlaySound(SoundTypeEnum.Main);

        // The version check starts here only if a location arrived earlier. Otherwise it waits for
        // StartCheckVersion.
        if (!string.IsNullOrEmpty(Global._mLocation))
        {
            StartCoroutine(CheckVersion(Global._mLocation));
        }
        TalkingDataGA.OnStart(ConfigManager.GameConfig.TalkingDataAppID, ChannelName.Name);
    }
    /// <summary>
    /// Empty input is ignored. A non-empty location is kept in Global._mLocation, so that
    /// button-driven retries of CheckVersion reuse it.
    /// </summary>
    public void StartCheckVersion(string locationInfo)
    {
        if (!string.IsNullOrEmpty(locationInfo))
        {
            Debug.Log(locationInfo);
            JsonObject jsonObject = SimpleJson.SimpleJson.DeserializeObject(locationInfo) as JsonObject;
            Global._mLocation = locationInfo;
            StartCoroutine(CheckVersion(locationInfo));
        }
    }

    void Update()
    {
        // Escape is acted on at most once a second. For example, if the last press was handled at
        // 9.5 s, a press at 10.2 s is ignored and one at 10.6 s opens the quit dialog. Because
        // time starts at 0, nothing is handled during the first second after launch.
        if (Utility.IsPressedEscKey && ((Time.realtimeSinceStartup - time) > 1f))
        {
            time = Time.realtimeSinceStartup;
            OnQuiteButtonClicked();
        }
    }

    /// <summary>
    /// Unlike the other entry points, this one does not check IsForceUpdate. It only enforces
    /// CanEnter.
    /// </summary>
    public void ShowSwitchPage()
    {
        if (!CanEnter)
        {
            UnCanEnterGame();
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.SwitchAccount);
    }

    public void OnQuiteButtonClicked()
    {
        MessageBox.ShowDialog(Word.QueryQuite, MessageBox.StyleEnum.OKCancel, isOK =>
        {
            if (isOK)
            {
                Application.Quit();
            }
        });
    }

    /// <summary>
    /// The checks run in a fixed order: forced update first, then CanEnter, then network. A failed
    /// network check returns after the click sound has already played.
    /// </summary>
    public void OnWeChatLoginButtonClicked()
    {
        if (IsForceUpdate)
        {
            StartCoroutine(CheckVersion(Global._mLocation));
            return;
        }
        if (!CanEnter)
        {
            UnCanEnterGame();
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }
        m_token = Global.Instance.W_Access_token;
        m_refershtoken = Global.Instance.W_Refresh_Token;
        m_openid = Global.Instance.W_Openid;
        // If any of the three tokens is missing, the native activity is asked to start WeChat
        // authorisation. Otherwise the stored tokens go straight to the server.
        if (string.IsNullOrEmpty(m_token) || string.IsNullOrEmpty(m_refershtoken) || string.IsNullOrEmpty(m_openid))
        {
            AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("WeChatLogin");
        }
        else
            StartCoroutine(WeChatLogin());
    }

    /// <summary>
    /// This builds the login body in one of two shapes. Without a full Global token set, it sends
    /// only m_code. With one, it sends code "0" plus the cached tokens. The device and location
    /// fields are added in both cases.
    /// </summary>
    IEnumerator WeChatLogin()
    {
        Loading.Show();
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["content-type"] = "application/json";
        header["x-device_id"] = Utility.DeviceID;
        JsonObject input = new JsonObject();
        if (string.IsNullOrEmpty(Global.Instance.W_Access_token) || string.IsNullOrEmpty(Global.Instance.W_Refresh_Token) || string.IsNullOrEmpty(Global.Instance.W_Openid))
        {
            input["code"] = m_code;
        }
        else
        {
            input["code"] = "0";
            input["access_token"] = m_token;
            input["refresh_token"] = m_refershtoken;
            input["openid"] = m_openid;
        }
        input["channel"] = ChannelName.Name;
        input["MAC"] = Global.Instance.MacAdress;
        input["Android_UA"] = Global.Instance.Android_UA;
        input["LocationInfo"] = Global._mLocation;
        input["imei"] = Global.Instance.imei;
        input["flag"] = ConfigManager.GameConfig.IsBaiduFLY;
        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());
        WWW www = new WWW(ConfigManager.GameConfig.WeChatLogin_URL, data, header);
        yield return www;
        Loading.Hidden();
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            BuglyAgent.ReportException(Word.FA_WeChatLogin_Fail, www.error, string.Empty);
            MessageBox.ShowDialog(Word.RegisterError);
            yield break;
        }
        // The reply is deserialized before success is checked. CheckLoginRegisterResult on the raw
        // text decides whether the login succeeded.
        S_WeChatStartInfo info = JsonConvert.DeserializeObject<S_WeChatStartInfo>(www.text);

        if (_authon.CheckLoginRegisterResult(www.text))
        {
            // If the returned password contains the text "password", the account is saved locally
            // as a new one. Otherwise the current account is switched to the returned nickname,
            // which must already be stored.
            if (info.password.Contains("password"))
            {
                _authon.CurUserName = info.nickname.ToString();
                _authon.CurPassWord = info.password.ToString();
                _authon.AddAccount(info.nickname.ToString(), info.password.ToString());
            }
            else
            {
                _authon.ChangeCurAccount(info.nickname.ToString());
            }
            SceneControler.Go2MainPageAsync();
        }
    }

    /// <summary>
    /// Three fixed status strings stop the flow. Any other value, including an empty one, is taken
    /// as the authorisation code and starts WeChatLogin.
    /// </summary>
    public void WeChatLoginCallBack(string code)
    {
        if ("IsNotWeChat" == code)
        {
            MessageBox.ShowDialog(Word.NeedInstallWeChat);
            return;
        }
        else if ("CANCLE" == code)
        {
            Debug.Log("login is cancle");
            return;
        }
        else if ("DENIED" == code)
        {
            Debug.Log("login is denied");
            return;
        }
        
        Debug.Log("login is ok");
        m_code = code;

        StartCoroutine(WeChatLogin());
    }

    public void OnQuicklyStartButtonClicked()
    {
        if (IsForceUpdate)
        {
            StartCoroutine(CheckVersion(Global._mLocation));
            return;
        }
        if (!CanEnter)
        {
            UnCanEnterGame();
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }

        // Without saved credentials, a new account is created through the signed quick-start
        // request. Otherwise the saved pair is used for a normal login.
        if (string.IsNullOrEmpty(_authon.CurUserName) || string.IsNullOrEmpty(_authon.CurPassWord))
        {
            StartCoroutine(EncryptedQuicklyStart());
        }
        else
        {
            StartCoroutine(_authon.LoginRequest(_authon.CurUserName, _authon.CurPassWord));
        }
    }

    public void OnPhoneCreateFast()
    {
        if (IsForceUpdate)
        {
            StartCoroutine(CheckVersion(Global._mLocation));
            return;
        }
        if (!CanEnter)
        {
            UnCanEnterGame();
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.MobileFastCreate);
    }

    /// <summary>
    /// This posts a signed quick-start request. The JSON fields and the key=value strings are
    /// filled side by side, so that the signature covers exactly the values sent.
    /// </summary>
    IEnumerator EncryptedQuicklyStart()
    {
        Loading.Show(true);
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["content-type"] = "application/json";
        header["x-device_id"] = Utility.DeviceID;

        string[] _params = new string[8];
        JsonObject input = new JsonObject();
        input["sim_id"] = SystemInfo.deviceUniqueIdentifier;
        _params[0] = "sim_id=" + SystemInfo.deviceUniqueIdentifier;
        input["channel"] = ChannelName.Name;
        _params[1] = "channel=" + ChannelName.Name;
        input["MAC"] = Global.Instance.MacAdress;
        _params[2] = "MAC=" + Global.Instance.MacAdress;
        input["LocationInfo"] = Global._mLocation;
        _params[3] = "LocationInfo=" + Global._mLocation;
        input["Android_UA"] = Global.Instance.Android_UA;
        _params[4] = "Android_UA=" + Global.Instance.Android_UA;
        input["imei"] = Global.Instance.imei;
        _params[5] = "imei=" + Global.Instance.imei;

        // The timestamp is read once, so the JSON field and the signed string carry the same
        // value.
        long timeStamp = Utility.NowTimeStamp;
        input["timeStamp"] = timeStamp;
        _params[6] = "timeStamp=" + timeStamp;
        input["flag"] = ConfigManager.GameConfig.IsBaiduFLY;
        _params[7] = "flag=" + ConfigManager.GameConfig.IsBaiduFLY;


        // _params加密
        System.Array.Sort(_params, string.CompareOrdinal);
        // The params were sorted ordinally just above, so uppercase keys come first: Android_UA,
        // LocationInfo, MAC, channel, flag, imei, sim_id, timeStamp. The config entry is added
        // after sorting, so it is always last in the joined string. It is never placed in the JSON
        // body itself.
        var templist = new List<string>(_params);
        templist.Add("serect=" + ConfigManager.GameConfig.Public_LoginEncryption);
        string[] r_sign = templist.ToArray();
        string _str_value = string.Join("&", r_sign);
        // Only the digest of the joined string is sent, in the sign field.
        input["sign"] = Utility.GetLoginEncryption(_str_value);
        // 加密结束
        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());
        WWW www = new WWW(ConfigManager.GameConfig.FastCreate_URL_Encrypted, data, header);
        yield return www;
        Loading.Hidden();
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            BuglyAgent.ReportException(Word.FA_Register_Fail, www.error, string.Empty);
            MessageBox.ShowDialog(Word.RegisterError);
            yield break;
        }
        S_QuickStartInfo info = JsonConvert.DeserializeObject<S_QuickStartInfo>(www.text);
        // By default, the message is the unknown-error text formatted with the server code. Only
        // SIMWITHMAXUSER gets its own text.
        if (info.error)
        {
            string message = string.Format(Word.UNKNOWN_ERROR, info.code);
            ServerErrorCode code = (ServerErrorCode)info.code;
            switch (code)
            {
                case ServerErrorCode.SIMWITHMAXUSER:
                    message = Word.SIMWITHMAXUSER;
                    break;
                default:
                    break;
            }
            MessageBox.ShowDialog(message);
        }
        else
        {
            #region 记录账号,更新本地存储
            // The account is written to the store when the map is null, lacks this nickname, or
            // holds a different password for it. This avoids rewriting an identical entry.
            if (_authon.AccountPassWordMap == null || !_authon.AccountPassWordMap.ContainsKey(info.nickname)
                || _authon.AccountPassWordMap[info.nickname] != info.password)
            {
                _authon.AddAccount(info.nickname, info.password);
            }
            // IsOpen can only be lowered here. If it is true, it takes the server's value. If the
            // version check already set it false, it stays false.
            if (Global.Instance.IsOpen)
            {
                Global.Instance.IsOpen = info.isOpen;
            }

            _authon.CurUserName = info.nickname;
            _authon.CurPassWord = info.password;

            //赋值
            Global.Instance.Token = info.token;
            // The session fields are filled before the scene change starts, so the main page can
            // read them.
            Global.Instance.UID = info.uid;
            Global.Instance.Host = info.host;
            Global.Instance.Port = info.port;
            #endregion

            SceneControler.Go2MainPageAsync();

            //快速注册计入登陆游戏流
            Global.Instance.IsComFomLoginPage = true;

            // Behaviour code 2 is reported with the new account's uid.
            Utility.ReportPlayerBehavior(2, info.uid, -1, -1, -1);
        }
    }

    /// <summary>
    /// This follows the same flow as EncryptedQuicklyStart. It posts to FastCreate_URL without a
    /// timestamp or sign field.
    /// </summary>
    IEnumerator QuicklyStart()
    {
        Loading.Show(true);
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["content-type"] = "application/json";
        header["x-device_id"] = Utility.DeviceID;
        JsonObject input = new JsonObject();
        input["sim_id"] = SystemInfo.deviceUniqueIdentifier;
        input["channel"] = ChannelName.Name;
        input["MAC"] = Global.Instance.MacAdress;
        input["LocationInfo"] = Global._mLocation;
        input["Android_UA"] = Global.Instance.Android_UA;
        input["imei"] = Global.Instance.imei;
        input["flag"] = ConfigManager.GameConfig.IsBaiduFLY;
        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());
        WWW www = new WWW(ConfigManager.GameConfig.FastCreate_URL, data, header);
        yield return www;
        Loading.Hidden();
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            BuglyAgent.ReportException(Word.FA_Register_Fail, www.error, string.Empty);
            MessageBox.ShowDialog(Word.RegisterError);
            yield break;
        }
        S_QuickStartInfo info = JsonConvert.DeserializeObject<S_QuickStartInfo>(www.text);
        if (info.error)
        {
            string message = string.Format(Word.UNKNOWN_ERROR, info.code);
            ServerErrorCode code = (ServerErrorCode)info.code;
            switch (code)
            {
                case ServerErrorCode.SIMWITHMAXUSER:
                    message = Word.SIMWITHMAXUSER;
                    break;
                default:
                    break;
            }
            MessageBox.ShowDialog(message);
        }
        else
        {
            #region 记录账号,更新本地存储
            if (_authon.AccountPassWordMap == null || !_authon.AccountPassWordMap.ContainsKey(info.nickname)
                || _authon.AccountPassWordMap[info.nickname] != info.password)
            {
                _authon.AddAccount(info.nickname, info.password);
            }
            if (Global.Instance.IsOpen)
            {
                Global.Instance.IsOpen = info.isOpen;
            }

            _authon.CurUserName = info.nickname;
            _authon.CurPassWord = info.password;

            //赋值
            Global.Instance.Token = info.token;
            Global.Instance.UID = info.uid;
            Global.Instance.Host = info.host;
            Global.Instance.Port = info.port;
            #endregion

            SceneControler.Go2MainPageAsync();

            //快速注册计入登陆游戏流
            Global.Instance.IsComFomLoginPage = true;

            Utility.ReportPlayerBehavior(2, info.uid, -1, -1, -1);
        }
    }

    public void OnRegisterButtonClicked()
    {
        if (IsForceUpdate)
        {
            StartCoroutine(CheckVersion(Global._mLocation));
            return;
        }
        if (!CanEnter)
        {
            UnCanEnterGame();
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.MobileRegister);
    }

    public void ShowLoginDialog()
    {
        if (IsForceUpdate)
        {
            StartCoroutine(CheckVersion(Global._mLocation));
            return;
        }
        if (!CanEnter)
        {
            UnCanEnterGame();
            return;
        }
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.LogIn);
    }

    /// <summary>
    /// It waits for Utility.ChooseDomain to finish before reading VERSIONCHECK_URL. The loader
    /// stays up until one of the exit paths hides it.
    /// </summary>
    IEnumerator CheckVersion(string location)
    {
        Loading.Show(true);
        yield return StartCoroutine(Utility.ChooseDomain());
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["content-type"] = "application/json";
        header["x-device_id"] = Utility.DeviceID;
        JsonObject input = new JsonObject();
        // The version code is always sent as 1. Only the name comes from CurrentBundleVersion.
        input["versionCode"] = 1;
        input["versionName"] = CurrentBundleVersion.version;
        input["versionChannel"] = ChannelName.Name;
        input["LocationInfo"] = location;
        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());
        WWW www = new WWW(ConfigManager.GameConfig.VERSIONCHECK_URL, data, header);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            BuglyAgent.ReportException(Word.FA_ERROR_CHECKVERSION, www.error, string.Empty);
            // The error path hides the loading indicator before returning.
            Loading.Hidden();
            // Behaviour code 143 marks a failed version check. The success path reports 142.
            Utility.ReportPlayerBehavior(143, 10000, 0, 0, 0);
            MessageBox.ShowDialog(Word.CHECK_VERSION_ERROR);
            yield break;
        }
        Debug.Log(www.text);

        var version = JsonConvert.DeserializeObject<S_VersionCheck>(www.text.ToString());

        // These Global flags are applied before the status test, so they are updated even when
        // status 1 ends the check.
        Global.Instance.IsOpen = version.isOpen;
        Global.Instance.IsSwitch2AiPay = version.payFlag;
        Global.Instance.CasinoVIPLimit = version.miniVip;
        Global.Instance.CasinoGoldLimit = version.miniMoney;
        Global.Instance.AppMask = version.appMask;
        Global.Instance.MiniMask = version.miniMask;
        // Status 1 hides the loader, shows the server message and stops, with no update or icon
        // handling done.
        if (version.status == 1)
        {
            Loading.Hidden();
            MessageBox.ShowDialog(version.comment);
            yield break;
        }
        //判断更新
        if (version.error)
        {
            // A change flag of true makes the update mandatory. The dialog then offers only OK,
            // and every entry point keeps re-running this check. A change flag of false offers
            // OK/Cancel and leaves the buttons usable. In both cases, OK opens the returned URL,
            // and the code below still runs.
            IsForceUpdate = version.change;
            MessageBox.StyleEnum style = version.change ? MessageBox.StyleEnum.OK : MessageBox.StyleEnum.OKCancel;

            MessageBox.ShowDialog(Word.UpdateSuggest, style, isok =>
            {
                if (isok)
                {
                    Application.OpenURL(version.url);
                }
            });
        }
        // The native icon switch is called only when the server flag differs from the one stored
        // in Global. This avoids repeating the call on every check.
        if (Global.Instance.Icon_Flag != version.iconFlag)
        {
            Global.Instance.Icon_Flag = version.iconFlag;
            AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ChangeAppIcon", version.iconFlag);
        }
        Utility.ReportPlayerBehavior(142, 10000, 0, 0, 0);
        Loading.Hidden();
    }

    /// <summary>
    /// The setter keeps the Check image in step with the flag. The field alone does not.
    /// </summary>
    private bool IsAgree
    {
        get { return _isAgree; }
        set {
            _isAgree = value;
            Check.gameObject.SetActive(value);
        }
    }

    private bool CanEnter
    {
        get
        {
            return _isAgree && AdultToggle.isOn;
        }
    }

    /// <summary>
    /// Turning agreement off also shows the service-agreement message. Turning it on shows nothing.
    /// </summary>
    public void OnClickCheckBox()
    {
        IsAgree = !IsAgree;
        if (!IsAgree)
        {
            MessageBox.ShowDialog(Word.UserServiceAgreement);
        }
    }

    public void ShowUserServiceAgreement()
    {
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.UserServiceAgreement);
    }

    public void OnOpenCustomerClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);

        // The camera is set on the loaded prefab before it is instantiated, so the clone starts
        // with Camera.main as its world camera.
        GameObject goBundle = Resources.Load("UI/CustomerCanvas") as GameObject;
        goBundle.GetComponent<Canvas>().worldCamera = Camera.main;
        GameObject goWeb = Instantiate(goBundle, Vector3.zero, Quaternion.identity) as GameObject;

        // The customer-service page is opened with a fixed ID and nickname, not the player's own.
        goWeb.GetComponent<OnlineCustomer>().OnStartLoadWebview(10000, "默认昵称");
        Utility.ReportPlayerBehaviorNew(93, new S_Player());
    }

    /// <summary>
    /// The check dialog receives both current states. Its confirm callback sets both flags to true,
    /// and the IsAgree setter also shows the check mark.
    /// </summary>
    private void UnCanEnterGame()
    {
        var dig = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.CheckAdultService);
        dig.GetComponent<CheckAdultService>().SetToggleState(AdultToggle.isOn, IsAgree, () =>
        {
            IsAgree = true;
            AdultToggle.isOn = true;
        });
    }
}
