/*
 * Keeps saved login accounts and the current credentials in PlayerPrefs, sends the login request,
 * and turns the server's login or register reply into Global state or an error dialog.
 * LoginRequest posts the credentials and hands the reply text to CheckLoginRegisterResult. On
 * success it stores the account through AddAccount before loading the main page. The account map
 * is a JSON dictionary from name to password, cached in memory after the first read, and every
 * change must go through the property setter to be written back.
 */
using Newtonsoft.Json;
using SimpleJson;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


/// <summary>
/// 登陆账户相关的信心
/// </summary>
public class Authen
{
    private Dictionary<string, string> _AccountPassWordMap;

    public Dictionary<string, string> AccountPassWordMap
    {
        get
        {
            // Loaded lazily on first access: a missing or empty PlayerPrefs entry gives an empty
            // dictionary, otherwise the stored JSON is deserialized once and cached.
            if (_AccountPassWordMap == null)
            {
                string str = PlayerPrefs.GetString("AccountPassWordMap", null);
                if (string.IsNullOrEmpty(str))
                {
                    _AccountPassWordMap = new Dictionary<string, string>();
                }
                else
                {
                    _AccountPassWordMap = JsonConvert.DeserializeObject<Dictionary<string, string>>(str);
                }
            }
            return _AccountPassWordMap;
        }

        set
        {
            _AccountPassWordMap = value;
            // Writing serializes the whole dictionary, so the stored JSON always mirrors the last
            // assigned map.
            string Jsonvalue = JsonConvert.SerializeObject(value);
            PlayerPrefs.SetString("AccountPassWordMap", Jsonvalue);
        }
    }

    public void RemoveAccount(string nickName)
    {
        if (AccountPassWordMap.ContainsKey(nickName))
        {
            AccountPassWordMap.Remove(nickName);
            // Assigning the map to itself calls the setter, which writes the changed dictionary
            // back; Remove alone would only change the cached copy.
            AccountPassWordMap = AccountPassWordMap;
        }
    }

    public void ChangeCurAccount(string nickname)
    {
        // A name that is not in the map leaves the current credentials unchanged.
        var Flag = AccountPassWordMap.ContainsKey(nickname);

        if (Flag)
        {
            CurUserName = nickname;
            CurPassWord = AccountPassWordMap[nickname].ToString();
        }
    }

    public void AddAccount(string userName, string password)
    {
        // An existing entry for the same name is overwritten, so a name never appears twice.
        AccountPassWordMap[userName] = password;
        AccountPassWordMap = AccountPassWordMap;
    }

    public string CurUserName
    {
        get
        {
            // Both current credentials are read straight from PlayerPrefs on every access, with
            // null passed as the default.
            return PlayerPrefs.GetString("CurUserName", null);
        }

        set
        {
            PlayerPrefs.SetString("CurUserName", value);
        }
    }

    public string CurPassWord
    {
        get
        {
            return PlayerPrefs.GetString("CurPassWord", null);
        }

        set
        {
            PlayerPrefs.SetString("CurPassWord", value);
        }
    }

    public bool CheckLoginRegisterResult(string result, bool needNewPort = true)
    {
        bool isOK = false;
        // The reply is parsed with SimpleJson and must be a JSON object that contains an error
        // field.
        JsonObject json = SimpleJson.SimpleJson.DeserializeObject(result) as JsonObject;
        // Success is decided only by the reply's error field. Every other key below is optional
        // and copied into Global only when present.
        if (!System.Convert.ToBoolean(json["error"]))
        {
            isOK = true;

            if (json.ContainsKey("token"))
            {
                Global.Instance.Token = json["token"].ToString();
            }

            // isOpen is applied only while Global.IsOpen is still true, so once it becomes false
            // this method never sets it back to true.
            if (json.ContainsKey("isOpen") && Global.Instance.IsOpen)
            {
                Global.Instance.IsOpen = System.Convert.ToBoolean(json["isOpen"].ToString());
            }

            //PVP
            if (json.ContainsKey("access_token"))
            {
                Global.Instance.W_Access_token = json["access_token"].ToString();
            }
            if (json.ContainsKey("refresh_token"))
            {
                Global.Instance.W_Refresh_Token = json["refresh_token"].ToString();
            }

            if (json.ContainsKey("openid"))
            {
                Global.Instance.W_Openid = json["openid"].ToString();
            }
            //---pvp end


            if (json.ContainsKey("uid"))
            {
                Global.Instance.UID = System.Convert.ToInt32(json["uid"].ToString());
            }
            if (json.ContainsKey("hasOrder"))
            {
                // Any hasOrder other than 1 sets IsPayProcessClose; for example, "0" gives true
                // and "1" gives false.
                Global.Instance.IsPayProcessClose = (System.Convert.ToInt32(json["hasOrder"].ToString()) != 1);
            }
            if (json.ContainsKey("webPayUrl"))
            {
                Global.Instance.WebPayUrl = json["webPayUrl"].ToString();
            }

            if (json.ContainsKey("ismaster"))
            {
                Global.Instance.IsMaster = System.Convert.ToInt32(json["ismaster"].ToString()) == 1;
            }

            // Host and port are taken only when needNewPort is true. BindAccount passes false, so
            // a bind reply leaves Global.Host and Global.Port as they were.
            if (needNewPort)
            {
                if (json.ContainsKey("host"))
                {
                    Global.Instance.Host = json["host"].ToString();
                }
                if (json.ContainsKey("port"))
                {
                    Global.Instance.Port = json["port"].ToString();
                }
            }

            Utility.ReportPlayerBehavior((int)ReportBehaviorType.LoginResultSuccess, Global.Instance.UID, 0, 0, 0);
        }
        else
        {
            BuglyAgent.ReportException(Word.LOGIN_INVALID, result, string.Empty);

            Debug.LogError(result);
            // Each known code maps to one Word message shown in an OK dialog. An unknown code
            // falls to the default, which shows the raw reply inside Word.UNKNOWN_ERROR.
            switch (System.Convert.ToInt32(json["code"]))
            {
                case 4001:
                    MessageBox.ShowDialog(Word.USERNAME_OR_PASSWORDMISSING, MessageBox.StyleEnum.OK);
                    break;
                case 4002:
                    MessageBox.ShowDialog(Word.PASSWORD_INVALID_LENGTH, MessageBox.StyleEnum.OK);
                    break;
                case 4003:
                    MessageBox.ShowDialog(Word.USERNAME_INVALID, MessageBox.StyleEnum.OK);
                    break;
                case 4004:
                    MessageBox.ShowDialog(Word.USERNAME_HASTOKEN, MessageBox.StyleEnum.OK);
                    break;
                case 4005:
                    MessageBox.ShowDialog(Word.LOGIN_INVALID, MessageBox.StyleEnum.OK);
                    break;
                case 4006:
                    MessageBox.ShowDialog(Word.SIMIDMISSING, MessageBox.StyleEnum.OK);
                    break;
                case 4007:
                    MessageBox.ShowDialog(Word.SIMWITHMAXUSER, MessageBox.StyleEnum.OK);
                    break;
                case 4008:
                    MessageBox.ShowDialog(Word.PLAYER_NOT_EXIST, MessageBox.StyleEnum.OK);
                    break;
                case 4009:
                    MessageBox.ShowDialog(Word.USERNAME_INVALID_LENGTH, MessageBox.StyleEnum.OK);
                    break;
                case 4010:
                    MessageBox.ShowDialog(Word.ACCOUNT_IS_BANED, MessageBox.StyleEnum.OK);
                    break;
                case 4011:
                    MessageBox.ShowDialog(Word.UID_INVALID, MessageBox.StyleEnum.OK);
                    break;
                case 5001:
                    MessageBox.ShowDialog(Word.NICKNAME_TOO_LONG, MessageBox.StyleEnum.OK);
                    break;
                case 5002:
                    MessageBox.ShowDialog(Word.NICKNAME_TOO_SHORT, MessageBox.StyleEnum.OK);
                    break;
                case 5003:
                    MessageBox.ShowDialog(Word.PLAYER_NICKNAME_ALREADY_EXIST, MessageBox.StyleEnum.OK);
                    break;
                case 5004:
                    MessageBox.ShowDialog(Word.PLAYER_SEX_IS_OUT_RANGE, MessageBox.StyleEnum.OK);
                    break;
                case 5005:
                    MessageBox.ShowDialog(Word.PLAYER_PROFILE_MISSING, MessageBox.StyleEnum.OK);
                    break;
                case 5006:
                    MessageBox.ShowDialog(Word.PLAYER_SIGNATURE_TOO_LONG, MessageBox.StyleEnum.OK);
                    break;
                case 5007:
                    MessageBox.ShowDialog(Word.PLAYER_PROFILE_DB_ERR, MessageBox.StyleEnum.OK);
                    break;
                case 9008:
                    MessageBox.ShowDialog(Word.YOU_CAN_NOT_DO_THIS_OP, MessageBox.StyleEnum.OK);
                    break;
                case 5008:
                    MessageBox.ShowDialog(Word.PLAYER_PHONE_NUM_MISSING, MessageBox.StyleEnum.OK);
                    break;
                case 9002:
                    MessageBox.ShowDialog(Word.WITH_OUT_OP_TARGET, MessageBox.StyleEnum.OK);
                    break;
                case 4012:
                    MessageBox.ShowDialog(Word.ACCOUNT_ALREADY_EXIST, MessageBox.StyleEnum.OK);
                    break;
                case 500:
                    MessageBox.ShowDialog(Word.FAIL, MessageBox.StyleEnum.OK);
                    break;
                case 4014:
                    MessageBox.ShowDialog(Word.PHONEMISSING, MessageBox.StyleEnum.OK);
                    break;
                case 10001:
                    MessageBox.ShowDialog(Word.YOU_ARE_BANED, MessageBox.StyleEnum.OK);
                    break;
                case 4015:  //密码错误,PVP用
                    MessageBox.ShowDialog(Word.USERNAME_OR_PASSWORD_WRONG, MessageBox.StyleEnum.OK);
                    break;
                case 4016:  //密码太简单
                    MessageBox.ShowDialog(Word.PASSWORD_TOO_SIMPLE, MessageBox.StyleEnum.OK);
                    break;
                case 4018:  //手机验证码错误
                    MessageBox.ShowDialog(Word.PHONE_CODE_AUTH_FAIL, MessageBox.StyleEnum.OK);
                    break;
                case 4019:  //IP请求数超过1000，自动拉黑
                    MessageBox.ShowDialog(Word.IP_INVALID, MessageBox.StyleEnum.OK);
                    break;
                case 4020:
                    MessageBox.ShowDialog(Word.TIMER_COOL_DOWN, MessageBox.StyleEnum.OK);
                    break;
                case 42002:
                    // The stored WeChat tokens are cleared before the dialog, and its callback
                    // starts a new WeChat login through the Android UnityPlayer current activity.
                    ClearWeChatToken();
                    MessageBox.ShowDialog(Word.WECHAT_NOT_LOGIN_TIMEOUT, MessageBox.StyleEnum.OK, isok =>
                    {
                        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                        jo.Call("WeChatLogin");
                    });
                    break;
                default:
                    Debug.LogError(string.Format("LoginRegister undefine error {0}", result));
                    string Str = string.Format(Word.UNKNOWN_ERROR, result);
                    MessageBox.ShowDialog(Str, MessageBox.StyleEnum.OK);
                    break;
            }

        }
        // The return value is only the success flag. On failure the error dialog has already been
        // shown, so callers only need to hide their own loading state.
        return isOK;
    }

    private void ClearWeChatToken()
    {
        // Empties the three W_ values that a successful reply fills from access_token, openid and
        // refresh_token.
        Global.Instance.W_Access_token = string.Empty;
        Global.Instance.W_Openid = string.Empty;
        Global.Instance.W_Refresh_Token = string.Empty;
    }

    public void LoginRequestEx(string userName, string password)
    {
        // StartCoroutine needs a MonoBehaviour, so the request runs on SoundControler's instance
        // and is tied to that object's lifetime.
        SoundControler.Instance.StartCoroutine(LoginRequest(userName, password));
    }

    public IEnumerator LoginRequest(string userName, string password)
    {
        Loading.ShowRightNow(true);

        // Without network the overlay is hidden and the coroutine ends without sending anything.
        if (!Utility.CheckNetWorkReachability())
        {
            Loading.Hidden();
            yield break;
        }

        // The body is the JSON object as UTF-8 bytes; giving WWW post data makes it a POST to
        // LOGIN_URL with these headers.
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["content-type"] = "application/json";
        header["x-device_id"] = Utility.DeviceID;

        JsonObject json = new JsonObject();
        json["username"] = userName;
        json["password"] = password;

        json["channel"] = ChannelName.Name;
        json["MAC"] = Global.Instance.MacAdress;
        json["Android_UA"] = Global.Instance.Android_UA;
        json["LocationInfo"] = Global._mLocation;
        json["imei"] = Global.Instance.imei;
        json["flag"] = ConfigManager.GameConfig.IsBaiduFLY;

        byte[] data = Encoding.UTF8.GetBytes(json.ToString());
        WWW www = new WWW(ConfigManager.GameConfig.LOGIN_URL, data, header);

        yield return www;

        // A transport error is reported and shown here without parsing the body;
        // CheckLoginRegisterResult handles only replies that arrived.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            BuglyAgent.ReportException(Word.FA_NickNamePassWord_Fail, www.error, string.Empty);
            MessageBox.ShowDialog(Word.LogInError, MessageBox.StyleEnum.OK);
            Loading.Hidden();
            yield break;
        }

        Debug.Log("Login response received");

        // On success the credentials become current and are saved in the account map before the
        // main page loads. The loading overlay stays up because Go2MainPageAsync shows it again
        // for the scene load. On failure only the overlay is hidden.
        if (CheckLoginRegisterResult(www.text))
        {
            CurUserName = userName;
            CurPassWord = password;
            AddAccount(CurUserName, CurPassWord);

            SceneControler.Go2MainPageAsync();

            Utility.ReportPlayerBehavior((int)ReportBehaviorType.PlayerLogin, Global.Instance.UID, -1, -1, -1);
        }
        else
        {
            Loading.Hidden();
        }
    }
}
