/*
 * Real-name verification dialog with two views, an Alipay flow and an ID-card form, switched
 * through CurContent. OnCreate asks the server which methods are allowed. onGetAuthRealNameMethod
 * then opens the ID form when ID audit is allowed, and otherwise swaps this dialog for a
 * register-account dialog. Both flows submit through Go2AuthLisence, and onAuthRealName reports
 * the server's verdict, closing the dialog after success. GetPCLCode runs a captcha step, requests
 * an SMS code and then drives the resend countdown on GetAuthenCodeButton.
 */
using Newtonsoft.Json;
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text;



public class CheckUserLisence : DialogBase
{
    /// <summary>
    /// Selects the visible view; the jump image always shows the sprite of the other choice.
    /// </summary>
    public enum ContentType
    {
        ALIVIEW = 0,                // 支付宝
        USERLISENCE,    // 证件实名绑定
    }

    public GameObject AliContent;

    public GameObject UserLisenceObject;

    public Sprite AliSprite;

    public Sprite UserLisenceSprite;

    public Image JumpViewImage;

    public Text GetAuthenCodeText;

    public Button GetAuthenCodeButton;

    public InputField UserName;

    public InputField PhoneNo;

    public InputField AuthCode;

    public InputField LisenceNo;

    public GameObject PhoneNoObject;

    public GameObject PlcNoObject;

    private ContentType curContent;

    /// <summary>
    /// The setter toggles the two content objects, puts the other view's sprite on JumpViewImage,
    /// and resizes that image to the new sprite.
    /// </summary>
    public ContentType CurContent
    {
        get
        {
            return curContent;
        }

        set
        {
            curContent = value;
            switch (curContent)
            {
                case ContentType.ALIVIEW:
                    AliContent.SetActive(true);
                    UserLisenceObject.SetActive(false);
                    JumpViewImage.sprite = UserLisenceSprite;
                    break;
                case ContentType.USERLISENCE:
                    // Switching to the ID form first clears all four input fields through
                    // OnDispose.
                    OnDispose();
                    AliContent.SetActive(false);
                    UserLisenceObject.SetActive(true);
                    JumpViewImage.sprite = AliSprite;
                    // The phone and code rows are hidden when the player's phone is already
                    // authenticated, matching the checks in OnAuthenClcik.
                    PhoneNoObject.SetActive(!Global.Instance.PlayerInfo.authPhone);
                    PlcNoObject.SetActive(!Global.Instance.PlayerInfo.authPhone);
                    break;
                default:
                    break;
            }
            JumpViewImage.SetNativeSize();
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// 切换界面
    /// </summary>
    public void OnSwitchAuthenClick()
    {
        // Flips between the two views; the CurContent setter does all the layout work.
        CurContent = CurContent == ContentType.ALIVIEW ? ContentType.USERLISENCE : ContentType.ALIVIEW;
    }
    protected override void OnCreate()
    {
        // OnSeletedAuthWay asks for the allowed methods; the overlay stays up until
        // onGetAuthRealNameMethod hides it.
        OnSeletedAuthWay();
        IsShowCrazyLoading = true;
    }
    protected override void onGetAuthRealNameMethod(SimpleJson.JsonObject json)
    {
        Debug.Log(json);
        try
        {
            // The reply is parsed into AuthLisenceWay, and its error flag decides between going on
            // and closing.
            var authLiseneWay = JsonConvert.DeserializeObject<AuthLisenceWay>(json.ToString());
            if (!authLiseneWay.error)
            {
                // plcMethod lists allowed AuthMethod values as ints; without IdAudit, this dialog
                // gives way to the register-account dialog.
                if (authLiseneWay.plcMethod.Contains((int)AuthMethod.IdAudit))
                {
                    CurContent = ContentType.USERLISENCE;
                }
                else
                {
                    InvokeRegisterAccount();
                }               
            }
            else
            {
                // A reply with its error flag set closes the dialog without showing anything.
                Close();
            }
            IsShowCrazyLoading = false;
        }
        catch (Exception ex)
        {
		    // A reply that cannot be parsed also falls back to registration and hides the overlay,
		    // then the exception is logged and rethrown to the caller.
		    InvokeRegisterAccount();
            IsShowCrazyLoading = false;
            Debug.LogError(ex);
            throw;
        }
    }

    /// <summary>
    /// Closes this dialog and spawns RegisterAccount from the first factory found in a fixed order,
    /// ending with DialogFactory; if none exists, nothing is spawned.
    /// </summary>
    void InvokeRegisterAccount()
    {
        Close();
        if (BullFightFactory.Instance != null)
        {
            BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.RegisterAccount);
        }
        else if (CenterWarFactory.Instance != null)
        {
            CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.RegisterAccount);
        }
        else if (LotteryDialog.Instance != null)
        {
            LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.RegisterAccount);
        }
        else if (SlotMachineFactory.Instance != null)
        {
            SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.RegisterAccount);
        }
        else if (FriutMachineFactory.Instance != null)
        {
            FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.RegisterAccount);
        }
        else if (WaterSlotDialog.Instance != null)
        {
            WaterSlotDialog.Instance.Spwan(WaterSlotDialog.PrefabTypeEnum.RegisterAccount);
        }
        else if (RBWarFactory.Instance != null)
        {
            RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.RegisterAccount);
        }
        else if (DialogFactory.Instance != null)
        {
            DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.RegisterAccount);
        }
    }
    /// <summary>
    /// Clears the four input fields; the CurContent setter also calls this when it opens the ID
    /// form.
    /// </summary>
    protected override void OnDispose()
    {
        UserName.text = string.Empty;
        LisenceNo.text = string.Empty;
        AuthCode.text = string.Empty;
        PhoneNo.text = string.Empty;
    }

    /// <summary>
    /// 点击获取authen
    /// </summary>
    public void OnGetPlcCodeClick()
    {
        // An empty phone number is rejected before the captcha step starts.
        if (string.IsNullOrEmpty(PhoneNo.text))
        {
            MessageBox.ShowDialog(Word.PHONE_NO_CANNOT_EMPTY, MessageBox.StyleEnum.OK, null);
            return;
        }
        StartCoroutine(GetPCLCode(PhoneNo.text));
    }
    /// <summary>
    /// 点击了认证或者绑定
    /// </summary>
    public void OnAuthenClcik()
    {
        switch (CurContent)
        {
            case CheckUserLisence.ContentType.ALIVIEW:
                {
                    StartCoroutine(GetAliAuthSign());
                    break;
                }
            case ContentType.USERLISENCE:
                {
                    // Name and ID number are always required; phone and SMS code are required only
                    // while the player's phone is unauthenticated.
                    if (string.IsNullOrEmpty(UserName.text))
                    {
                        MessageBox.ShowDialog(Word.UserName_Cannot_Empty, MessageBox.StyleEnum.OK, null);
                        return;
                    }
                    if (string.IsNullOrEmpty(LisenceNo.text))
                    {
                        MessageBox.ShowDialog(Word.LisenceNo_Cannot_Empty, MessageBox.StyleEnum.OK, null);
                        return;
                    }
                    if (!Global.Instance.PlayerInfo.authPhone)
                    {
                        if (string.IsNullOrEmpty(PhoneNo.text))
                        {
                            MessageBox.ShowDialog(Word.PHONE_NO_CANNOT_EMPTY, MessageBox.StyleEnum.OK, null);
                            return;
                        }

                        if (string.IsNullOrEmpty(AuthCode.text))
                        {
                            MessageBox.ShowDialog(Word.PleaseEnterPLC, MessageBox.StyleEnum.OK, null);
                            return;
                        }
                    }

                    // The body keys name, idCard, phone and code are sent with method IdAudit.
                    // Phone and code are added only under the same condition as the checks above.
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic.Add("name", UserName.text);
                    dic.Add("idCard", LisenceNo.text);
                    if (!Global.Instance.PlayerInfo.authPhone)
                    {
                        dic.Add("phone", PhoneNo.text);
                        dic.Add("code", AuthCode.text);
                    }
                    Go2AuthLisence((int)AuthMethod.IdAudit, dic);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// 获取支付宝验证
    /// </summary>
    /// <returns></returns>
    IEnumerator GetAliAuthSign()
    {
        // The headers carry the device id, the player token and the user id; the body asks for
        // auth_type AUTHACCOUNT.
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["content-type"] = "application/json";
        header["x-device_id"] = Utility.DeviceID;
        header["x-token"] = Global.Instance.Token;
        header["x-user_id"] = Global.Instance.UID.ToString();

        JsonObject input = new JsonObject();
        input["auth_type"] = "AUTHACCOUNT";
        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());
        WWW www = new WWW(ConfigManager.GameConfig.GetAliAuthLogin_URL, data, header);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            yield break;
        }
        Debug.Log(www.text);
        JsonObject json = SimpleJson.SimpleJson.DeserializeObject(www.text) as JsonObject;
        // The reply's error field is read as a boolean string; when it is true, the flow stops
        // after logging.
        bool isError = Convert.ToBoolean(json["error"].ToString());
        if (isError)
        {
            Debug.LogError(www.text);
            yield break;
        }
        // On success, the reply's params string and this object's name are handed to the current
        // Android activity's AliPayLogin method; AndroidJavaClass calls work only in an Android
        // player.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("AliPayLogin", this.transform.name, json["params"].ToString());
    }
    /// <summary>
    /// Receives the Alipay auth token as a string. A non-empty token is submitted with method
    /// Alipay, while a null or empty one shows AliAuth_Fail.
    /// </summary>
    public void OnAlipayLoginAuth(string token)
    {
        if (!string.IsNullOrEmpty(token))
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("auth_token", token);
            Go2AuthLisence((int)AuthMethod.Alipay, dic);
        }
        else
        {
            MessageBox.ShowDialog(Word.AliAuth_Fail, MessageBox.StyleEnum.OK, null);
        }
    }
    /// <summary>
    /// The Alipay flow and the ID-card flow both submit through this single wrapper around
    /// OnCheckAuthLisence.
    /// </summary>
    private void Go2AuthLisence(int type, Dictionary<string, string> dic)
    {
        OnCheckAuthLisence(type, dic);
    }
    protected override void onAuthRealName(SimpleJson.JsonObject json)
    {
        Debug.Log(json);
        var result = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (result.code != (int)ServerErrorCode.SUCCESS)
        {
            // Unmapped failure codes keep the UNKNOWNERROR text; CODE_APP_SERVER_ERROR_MSG shows
            // the server's own msg instead.
            string msg = Word.UNKNOWNERROR;
            switch ((ServerErrorCode)result.code)
            {
                case ServerErrorCode.PARAMS_MISSING://缺少参数 
                    msg = Word.FA_ERROR_PARAMSL;
                    break;
                case ServerErrorCode.FAIL:
                    msg = Word.CheckAuthLogin_Fail;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    msg = result.msg;
                    break;
            }

            MessageBox.ShowDialog(msg, MessageBox.StyleEnum.OK, null);
        }
        else
        {
            // Once the success box is acknowledged, GetPlayerInfo is requested when
            // MainPageControler exists; otherwise the player info is updated locally and
            // announced. The dialog then closes.
            MessageBox.ShowDialog(Word.RealNameOK, MessageBox.StyleEnum.OK, (isok) =>
			{
				if(MainPageControler.Instance!=null) //只有渔场没有
				{
					GetPlayerInfo();
				}
				else
				{
                    //更新数据
                    Global.Instance.PlayerInfo.newAuthPlayer = true;
                    Global.Instance.OnPlayerInfoChanged();
				}
                
                Close();
               
            });
        }
    }

    IEnumerator GetPCLCode(string phoneNo)
    {
        // authen stays empty until the captcha handler fires, and the wait loop below checks it.
        string authen = string.Empty;
		 string resultCode=string.Empty;
		string resultTimeStamp=string.Empty;
        // Without network reachability, the request is abandoned without any message.
        if (!Utility.CheckNetWorkReachability())
        {
            yield break;
        }
        // The captcha dialog comes from the first factory found; here RBWarFactory is checked
        // before WaterSlotDialog, the reverse of the order in InvokeRegisterAccount.
        Transform trans = null;
        if (BullFightFactory.Instance != null)
        {
            trans = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.ImageAuthenCode);
        }
        else if (CenterWarFactory.Instance != null)
        {
            trans = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.ImageAuthenCode);
        }
        else if (LotteryDialog.Instance != null)
        {
            trans = LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.ImageAuthenCode);
        }
        else if (SlotMachineFactory.Instance != null)
        {
            trans = SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.ImageAuthenCode);
        }
        else if (FriutMachineFactory.Instance != null)
        {
            trans = FriutMachineFactory.Instance.Spawn(FriutMachineFactory.PrefabTypeEnum.ImageAuthenCode);
        }
        else if (RBWarFactory.Instance != null)
        {
            trans = RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.ImageAuthenCode);
        }
        else if (WaterSlotDialog.Instance != null)
        {
            trans = WaterSlotDialog.Instance.Spwan(WaterSlotDialog.PrefabTypeEnum.ImageAuthenCode);
        }
        else if (DialogFactory.Instance != null)
        {
            trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.ImageAuthenCode);
        }

        if (trans != null)
        {
            var image = trans.GetComponent<ImageAuthenCode>();

            image.SetData(phoneNo);
            // The handler stores the result for the sign field, plus the captcha code and its
            // timestamp, all used in the request body.
            image.Handler = (result,code,timeStamp) =>
            {
                authen = result;
				resultCode=code;
				resultTimeStamp=timeStamp;
            };
        }

        // Polls once per frame until the handler has set authen.
        while (authen == string.Empty)
        {
            yield return null;
        }

        // Unlike the Alipay request, this one sends only the device id header, with no token or
        // user id.
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["content-type"] = "application/json";
        header["x-device_id"] = Utility.DeviceID;
        JsonObject input = new JsonObject();
        input["phone"] = phoneNo;
        input["code"] = resultCode;
        input["timeTmp"] = resultTimeStamp;
        input["sign"] = authen;
        GetAuthenCodeText.text = Word.GetingAuthenCode;
        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());
        WWW www = new WWW(ConfigManager.GameConfig.GetPLCCURL, data, header);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            MessageBox.ShowDialog(Word.GetPLCError, MessageBox.StyleEnum.OK, null);
            GetAuthenCodeText.text = Word.GetAuthenCode;
            yield break;
        }
        // A reply flagged as an error restores the original label text and leaves the button
        // enabled for another attempt.
        var info = JsonConvert.DeserializeObject<S_AuthenCodeInfo>(www.text);       
        if (info.error)
        {
            Debug.Log(www.text);
            MessageBox.ShowDialog(Word.GetPLCError, MessageBox.StyleEnum.OK, null);
            GetAuthenCodeText.text = Word.GetAuthenCode;
        }
        else
        {
            // The button is disabled for timer/1000 seconds. With timer 60000, count starts at 60
            // and the label shows 59 down to 0, one step per second; then the button and label are
            // restored.
            GetAuthenCodeButton.enabled = false;
            int count = info.timer / 1000;
            while (count-- > 0)
            {
                GetAuthenCodeText.text = string.Format(Word.CanSendAuthenCodeAgain, count);
                yield return new WaitForSeconds(1);
            }
            GetAuthenCodeButton.enabled = true;
            GetAuthenCodeText.text = Word.GetAuthenCode;
        }
    }
}
