/*
 * Runs the account registration dialog. OnOKButtonClicked validates the form and starts Regist,
 * which posts the account with device details from Global. If Authen accepts the reply, Regist
 * stores the credentials and loads the main page. When Global.Instance.loginAuth is on, a phone
 * number and PLC code are required and the code-verified URL is used; otherwise the plain register
 * URL is used. GetPCLCode first waits for the ImageAuthenCode dialog's handler, then requests the
 * code and locks the button for a server-given countdown.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class MobileRegister : DialogBase
{

    public InputField NickNameText;

    public InputField PasswordText;

    public InputField ConfirmText;

    public InputField PhoneNoText;

    public InputField PLCText;

    public Text CountDownText;

    public Button GetPLCButton;

    private Authen _authon = new Authen();

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
        NickNameText.text = string.Empty;
        PasswordText.text = string.Empty;
        PhoneNoText.text = string.Empty;
        ConfirmText.text = string.Empty;
        PLCText.text = string.Empty;
        // These resets also re-enable the PLC button and restore its label. This matters if the
        // dialog closed during a countdown.
        GetPLCButton.enabled = true;
        CountDownText.text = Word.GetAuthenCode;
    }

    public void OnOKButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Close);
        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }
        var nickName = NickNameText.text;
        var password = PasswordText.text;
        var confirm = ConfirmText.text;
        var phoneNo = PhoneNoText.text;
        var plc = PLCText.text;
        if (string.IsNullOrEmpty(nickName))
        {
            MessageBox.ShowDialog(Word.USERNAME_CANNOT_EMPTY);
            return;
        }
        if (string.IsNullOrEmpty(password))
        {
            MessageBox.ShowDialog(Word.PASSWORD_CANNOT_EMPTY);
            return;
        }
        if (confirm != password)
        {
            MessageBox.ShowDialog(Word.PASSWORD_NOT_EQUAL);
            return;
        }
        // The phone number and PLC are required only when loginAuth is on. Without it, both may be
        // left empty.
        if (string.IsNullOrEmpty(phoneNo) && Global.Instance.loginAuth.Value)
        {
            MessageBox.ShowDialog(Word.PHONE_NO_CANNOT_EMPTY);
            return;
        }
        if (string.IsNullOrEmpty(plc) && Global.Instance.loginAuth.Value)
        {
            MessageBox.ShowDialog(Word.PleaseEnterPLC);
            return;
        }
        // The nickname field supplies both the username and the nickname. The fixed phone argument
        // is sent only when loginAuth is off; otherwise Regist reads the phone field.
        StartCoroutine(Regist(NickNameText.text, PasswordText.text, NickNameText.text, "18000000000"));
    }

    IEnumerator Regist(string userName, string password, string nickName, string phoneNo)
    {
        if (!Utility.CheckNetWorkReachability())
        {
            yield break;
        }
        Loading.Show();
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["content-type"] = "application/json";
        header["x-device_id"] = Utility.DeviceID;
        JsonObject input = new JsonObject();
        input["username"] = userName;
        input["password"] = password;
        input["nickname"] = nickName;
        input["channel"] = ChannelName.Name;
        input["sim_id"] = SystemInfo.deviceUniqueIdentifier;
        input["sex"] = 1;
        input["avatar"] = ConfigManager.GameConfig.DefaultHeaderID;
        input["MAC"] = Global.Instance.MacAdress;
        input["Android_UA"] = Global.Instance.Android_UA;
        input["LocationInfo"] = Global._mLocation;
        input["imei"] = Global.Instance.imei;
        input["flag"] = ConfigManager.GameConfig.IsBaiduFLY;

        if (Global.Instance.loginAuth.Value)
        {
            input["phone"] = PhoneNoText.text;
        }
        else
        {
            input["phone"] = phoneNo;
        }
        // The PLC field is always sent, so it is empty when the user did not fill it in.
        input["code"] = PLCText.text;
        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());

        var url = Global.Instance.loginAuth.Value
            ? ConfigManager.GameConfig.PLCREGISTER_URL
            : ConfigManager.GameConfig.REGISTER_URL;

        WWW www = new WWW(url, data, header);
        yield return www;
        Loading.Hidden();
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            BuglyAgent.ReportException(Word.FA_MoblieRegister_Fail, www.error, string.Empty);
            MessageBox.ShowDialog(Word.RegisterError);
            yield break;
        }
        Debug.Log(www.text);
        // The local account store and the current credentials are updated only after
        // CheckLoginRegisterResult accepts the reply.
        if (_authon.CheckLoginRegisterResult(www.text))
        {
            _authon.CurUserName = userName;
            _authon.CurPassWord = password;

            _authon.AddAccount(userName, password);
            SceneControler.Go2MainPageAsync();
            Utility.ReportPlayerBehavior(1, Global.Instance.UID, -1, -1, -1);
        }
    }

    public void OnClickgetPLCButton()
    {
        if (string.IsNullOrEmpty(PhoneNoText.text))
        {
            MessageBox.ShowDialog(Word.PHONE_NO_CANNOT_EMPTY);
            return;
        }
        StartCoroutine(GetPCLCode(PhoneNoText.text));
    }

    /// <summary>
    /// The three locals are filled by the ImageAuthenCode dialog's handler. The request is built
    /// only after that handler has run with a non-empty result.
    /// </summary>
    IEnumerator GetPCLCode(string phoneNo)
    {
        string authen = string.Empty;
        string resultCode = string.Empty;
        string resultTimeStamp = string.Empty;
        if (!Utility.CheckNetWorkReachability())
        {
            yield break;
        }
        var trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.ImageAuthenCode);
        if ((trans != null))
        {
            var dialog = trans.GetComponent<ImageAuthenCode>();
            dialog.SetData(phoneNo);
            dialog.Handler = (result, code, timeStamp) =>
            {
                authen = result;
                resultCode = code;
                resultTimeStamp = timeStamp;
            };
        }
        // This polls once per frame until the handler sets a non-empty authen value.
        while (authen == string.Empty)
        {
            yield return null;
        }
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["content-type"] = "application/json";
        header["x-device_id"] = Utility.DeviceID;
        JsonObject input = new JsonObject();
        input["phone"] = phoneNo;
        input["code"] = resultCode;
        input["timeTmp"] = resultTimeStamp;
        input["sign"] = authen;
        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());
        CountDownText.text = Word.GetingAuthenCode;
        WWW www = new WWW(ConfigManager.GameConfig.GetPLCCURL, data, header);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            MessageBox.ShowDialog(Word.GetPLCError);
            CountDownText.text = Word.GetAuthenCode;
            yield break;
        }
        S_AuthenCodeInfo info = JsonConvert.DeserializeObject<S_AuthenCodeInfo>(www.text);
        if (info.error)
        {
            Debug.Log(www.text);
            MessageBox.ShowDialog(Word.GetPLCError);
            CountDownText.text = Word.GetAuthenCode;
        }
        else
        {
            GetPLCButton.enabled = false;
            // The server timer is in milliseconds. For example, 60000 gives a count of 60, and the
            // post-decrement loop shows 59 down to 0, one second apart, for 60 seconds in total
            // before the button is re-enabled.
            var count = info.timer / 1000;
            while (count-- > 0)
            {
                CountDownText.text = string.Format(Word.CanSendAuthenCodeAgain, count);
                yield return new WaitForSeconds(1);
            }
            GetPLCButton.enabled = true;
        }
        // This runs after both the error and countdown branches, so the button label always ends
        // as the plain request text.
        CountDownText.text = Word.GetAuthenCode;
    }

    /// <summary>
    /// The phone registration dialog opens before this one closes.
    /// </summary>
    public void OnPhoneRegisterClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.PhoneRegister);
        Close();
    }

}
