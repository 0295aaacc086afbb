/*
 * Drives a dialog that creates an account from a phone number, a PLC code and a password.
 * Requesting a code first opens an image-code dialog. The coroutine waits until that dialog's
 * handler supplies a sign, code and timestamp, posts them to the code URL, then counts down the
 * seconds on CountDownText while the get-code button is disabled. Confirming checks the fields and
 * starts a coroutine that posts the registration JSON, saves the returned nickname and password as
 * the current and stored account, and moves to the main page. OnDispose restores the inputs,
 * button and label so a reused dialog starts fresh.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class PhoneRegister : DialogBase
{
    public InputField PhoneNoText;
    public InputField PLCText;
    public InputField PasswordText;
    public Button GetPLCButton;
    public Text CountDownText;

    /// <summary>
    /// Per-dialog Authen instance: it judges the server reply and records the credentials taken
    /// from it.
    /// </summary>
    private Authen _authon = new Authen();

    protected override void OnCreate()
    {

    }

    /// <summary>
    /// Re-enables the button and resets the label as well as clearing the inputs, because a
    /// countdown may still have left the button disabled and the label showing seconds.
    /// </summary>
    protected override void OnDispose()
    {
        PasswordText.text = string.Empty;
        PhoneNoText.text = string.Empty;
        PLCText.text = string.Empty;
        GetPLCButton.enabled = true;
        CountDownText.text = Word.GetAuthenCode;
    }

    /// <summary>
    /// Each failed check shows one message and returns, so only the first problem is reported, in
    /// the order network, phone, password, PLC code.
    /// </summary>
    public void OnOKButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Close);

        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }

        string password = PasswordText.text;

        string phoneNo = PhoneNoText.text;
        string plcNo = PLCText.text;

        // An empty phone number is rejected only while Global.Instance.loginAuth is true;
        // otherwise the empty value is sent on in the request.
        if (string.IsNullOrEmpty(phoneNo) && Global.Instance.loginAuth.Value)
        {
            MessageBox.ShowDialog(Word.PHONE_NO_CANNOT_EMPTY, MessageBox.StyleEnum.OK);
            return;
        }

        if (string.IsNullOrEmpty(password))
        {
            MessageBox.ShowDialog(Word.PASSWORD_CANNOT_EMPTY, MessageBox.StyleEnum.OK);
            return;
        }

        if (string.IsNullOrEmpty(plcNo))
        {
            MessageBox.ShowDialog(Word.PleaseEnterPLC, MessageBox.StyleEnum.OK);
            return;
        }

        // The request runs as a coroutine owned by this dialog, so Unity stops it if the dialog's
        // GameObject is deactivated or destroyed.
        StartCoroutine(Regist(phoneNo, plcNo, password));
    }

    /// <summary>
    /// Posts the registration as UTF-8 JSON with a content-type and device-id header; the loading
    /// overlay stays up until the response or error arrives.
    /// </summary>
    IEnumerator Regist(string phoneNo, string plcNo, string password)
    {
        if (!Utility.CheckNetWorkReachability())
        {
            yield break;
        }

        Loading.Show(false);

        Dictionary<string, string> header = new Dictionary<string, string>();
        header["content-type"] = "application/json";
        header["x-device_id"] = Utility.DeviceID;

        JsonObject input = new JsonObject();
        input["password"] = password;
        input["channel"] = ChannelName.Name;
        // Device identifiers and location from Global travel with the form fields; sex is always
        // sent as 1 and the avatar is the configured default.
        input["sim_id"] = SystemInfo.deviceUniqueIdentifier;
        input["sex"] = 1;
        input["avatar"] = ConfigManager.GameConfig.DefaultHeaderID;
        input["MAC"] = Global.Instance.MacAdress;
        input["Android_UA"] = Global.Instance.Android_UA;
        input["LocationInfo"] = Global._mLocation;
        input["imei"] = Global.Instance.imei;
        input["flag"] = ConfigManager.GameConfig.IsBaiduFLY;
        input["phone"] = phoneNo;
        input["code"] = plcNo;

        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());
        WWW www = new WWW(ConfigManager.GameConfig.PhoneNumberCreate_URL, data, header);
        yield return www;
        Loading.Hidden();
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            BuglyAgent.ReportException(Word.FA_MoblieRegister_Fail, www.error, string.Empty);
            MessageBox.ShowDialog(Word.RegisterError, MessageBox.StyleEnum.OK);
            yield break;
        }

        // CheckLoginRegisterResult decides success from the raw response text; when it returns
        // false the coroutine ends and the dialog stays on screen.
        if (_authon.CheckLoginRegisterResult(www.text, true))
        {
            JsonObject json = SimpleJson.SimpleJson.DeserializeObject(www.text) as JsonObject;
            // The server-issued nickname and password are stored only when both keys are present;
            // the page change and behaviour report happen either way.
            if (json.ContainsKey("nickname") && json.ContainsKey("password"))
            {
                _authon.CurUserName = json["nickname"].ToString();
                _authon.CurPassWord = json["password"].ToString();
                _authon.AddAccount(json["nickname"].ToString(), json["password"].ToString());
            }
            SceneControler.Go2MainPageAsync();

            // GetHashCode on an int-based enum value returns its underlying number, so this passes
            // the REGISTER action's numeric value.
            Utility.ReportPlayerBehavior(ActionEnum.REGISTER.GetHashCode(), Global.Instance.UID, -1, -1, -1);
        }
    }

    /// <summary>
    /// Switches to the other registration mode by spawning the MobileRegister dialog and closing
    /// this one.
    /// </summary>
    public void OnSwitchRegisterClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.MobileRegister);
        Close();
    }
    /// <summary>
    /// A phone number is required here regardless of loginAuth, because the code request posts it.
    /// </summary>
    public void OnClickgetPLCButton()
    {
        if (string.IsNullOrEmpty(PhoneNoText.text))
        {
            MessageBox.ShowDialog(Word.PHONE_NO_CANNOT_EMPTY, MessageBox.StyleEnum.OK);
            return;
        }

        StartCoroutine(GetPCLCode(PhoneNoText.text));
    }

    /// <summary>
    /// The three locals are captured by the image-code dialog's Handler lambda; the loop below
    /// polls them, so the HTTP request waits until the user finishes that dialog.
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

        Transform trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.ImageAuthenCode);

        if (trans != null)
        {
            ImageAuthenCode image = trans.GetComponent<ImageAuthenCode>();
            image.SetData(phoneNo);
            image.Handler = (result, code, timeStamp) =>
            {
                authen = result;
                resultCode = code;
                resultTimeStamp = timeStamp;
            };
        }
        // Polls once per frame; the loop ends only once the handler has set a non-empty result.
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

        // The in-progress text shows until the reply arrives; each failure path puts the default
        // label back.
        CountDownText.text = Word.GetingAuthenCode;
        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());

        WWW www = new WWW(ConfigManager.GameConfig.GetPLCCURL, data, header);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            MessageBox.ShowDialog(Word.GetPLCError, MessageBox.StyleEnum.OK);
            CountDownText.text = Word.GetAuthenCode;
            yield break;
        }

        S_AuthenCodeInfo info = JsonConvert.DeserializeObject<S_AuthenCodeInfo>(www.text);
        if (info.error)
        {
            Debug.Log(www.text);
            MessageBox.ShowDialog(Word.GetPLCError, MessageBox.StyleEnum.OK);
            CountDownText.text = Word.GetAuthenCode;
        }
        else
        {
            // The button stays disabled for the whole countdown, blocking repeat code requests.
            GetPLCButton.enabled = false;
            // Integer division turns info.timer into whole seconds: 60000 gives a countdown from
            // 60 down to 1, and any value below 1000 gives 0, so the loop is skipped and the
            // button is enabled again at once.
            int count = info.timer / 1000;
            while (count > 0)
            {
                CountDownText.text = string.Format(Word.CanSendAuthenCodeAgain, count);
                yield return new WaitForSeconds(1);
                count--;
            }
            GetPLCButton.enabled = true;
        }
        // Reached after both the server-error branch and the finished countdown, leaving the
        // default label in either case.
        CountDownText.text = Word.GetAuthenCode;
    }
}
