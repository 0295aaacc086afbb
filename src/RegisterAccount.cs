/*
 * Binds a phone number to the logged-in player. Requesting a code spawns an image-code dialog
 * through whichever factory singleton exists, waits for its handler, posts the result to the code
 * URL and counts down on the button label. Confirming sends the phone and code through
 * AuthenPhoneInTable on the listed game pages and through AuthenPhone elsewhere, then reports a
 * BIND_PHONE behaviour. The server's answer comes back in onSetPlayerAuthPhoneCallBack, which maps
 * error codes to messages or, on success, updates the player's phone state and closes the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class RegisterAccount : DialogBase
{
    public InputField PhoneNoText;
    public InputField AuthenCodeText;
    public Text GetAuthenCodeText;
    public Button GetAuthenCodeButton;

    private Authen _authon = new Authen();

    /// <summary>
    /// The label is set on creation as well as on dispose, so the very first showing already has
    /// the default text.
    /// </summary>
    protected override void OnCreate()
    {
        GetAuthenCodeText.text = Word.GetAuthenCode;
    }

    protected override void OnDispose()
    {
        PhoneNoText.text = string.Empty;
        AuthenCodeText.text = string.Empty;
        GetAuthenCodeText.text = Word.GetAuthenCode;
        GetAuthenCodeButton.enabled = true;
    }

    private bool IsInTable { get { return SceneControler.CurrentPage != SceneControler.PageEnum.MainPage; } }

    public void OnOKButtonClicked()
    {
        // Both empty checks apply only while loginAuth is true; with it false, empty values go on
        // to the server.
        if (string.IsNullOrEmpty(PhoneNoText.text) && Global.Instance.loginAuth.Value)
        {
            MessageBox.ShowDialog(Word.PHONE_NO_CANNOT_EMPTY, MessageBox.StyleEnum.OK);
            return;
        }

        if (string.IsNullOrEmpty(AuthenCodeText.text) && Global.Instance.loginAuth.Value)
        {
            MessageBox.ShowDialog(Word.PleaseEnterPLC, MessageBox.StyleEnum.OK);
            return;
        }

        // The listed game pages take the in-table path; any page not listed here, including the
        // main page, uses AuthenPhone.
        if (SceneControler.CurrentPage == SceneControler.PageEnum.GamePage
            || SceneControler.CurrentPage == SceneControler.PageEnum.GrandPVP
												|| SceneControler.CurrentPage == SceneControler.PageEnum.PVPGame
                        || SceneControler.CurrentPage == SceneControler.PageEnum.GolderFinger
            || SceneControler.CurrentPage == SceneControler.PageEnum.BoomHappyGame)
        {
            AuthenPhoneInTable(PhoneNoText.text, AuthenCodeText.text);
        }
        else
        {
            AuthenPhone(PhoneNoText.text, AuthenCodeText.text);
        }



        
        // The report is sent as soon as the request is issued, before the callback says whether
        // binding succeeded.
        Utility.ReportPlayerBehaviorNew(ReportActionType.BIND_PHONE, Global.Instance.PlayerInfo);
    }

    /// <summary>
    /// Handles the server's reply to the bind request: the JSON is reparsed as
    /// S_CallBackPacketHeader to read its error flag and code.
    /// </summary>
    protected override void onSetPlayerAuthPhoneCallBack(JsonObject json)
    {
        S_CallBackPacketHeader header = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

        if (header.error)
        {
            // Codes not listed below keep the UNKNOWN_ERROR text formatted with the numeric code;
            // the four known codes replace it with their own message.
            string msg = string.Format(Word.UNKNOWN_ERROR, header.code);
            switch ((ServerErrorCode)header.code)
            {
                case ServerErrorCode.PLAYER_PHONE_NUM_MISSING:
                    msg = Word.PLAYER_PHONE_NUM_MISSING;
                    break;
                case ServerErrorCode.YOU_COMPLETE_THIS_ALREADY:
                    msg = Word.YOU_COMPLETE_THIS_ALREADY;
                    break;
                case ServerErrorCode.PHONE_CODE_AUTH_FAIL:
                    msg = Word.PHONE_CODE_AUTH_FAIL;
                    break;
                case ServerErrorCode.PLAYER_NOT_LOGIN:
                    msg = Word.PLAYER_NOT_LOGIN;
                    break;
                default:
                    break;
            }
            MessageBox.ShowDialog(msg, MessageBox.StyleEnum.OK);
        }
        else
        {
            // The dialog stays open until the user dismisses the success message; only then does
            // the callback update state and close it.
            MessageBox.ShowDialog(
                Word.AuthenCompleted,
                MessageBox.StyleEnum.OK,
                (isok) =>
                {
                    // With a main page controller present, GetPlayerInfo is called; otherwise
                    // PlayerInfo.authPhone is set locally and change listeners are notified.
                    if (MainPageControler.Instance != null)
                    {
                        GetPlayerInfo();
                    }
                    else
                    {
                        Global.Instance.PlayerInfo.authPhone = true;
                        Global.Instance.OnPlayerInfoChanged();
                    }

                    Close();
                });
        }
    }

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
    /// Same wait-then-post flow as the code request in PhoneRegister, except the image-code dialog
    /// comes from whichever factory singleton exists.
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
        // Factories are tried in a fixed order and the first non-null Instance spawns the dialog,
        // so when several exist the earlier one wins; DialogFactory is tried last.
        Transform trans = null;
        if (BullFightFactory.Instance != null)
        {
            trans = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.ImageAuthenCode);
        }
        else if(CenterWarFactory.Instance != null)
        {
            trans = CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.ImageAuthenCode);
        }
        else if(LotteryDialog.Instance != null)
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
        else if (DialogFactory.Instance != null)
        {
            trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.ImageAuthenCode);
        }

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
        // Polls once per frame until the handler has supplied a non-empty sign.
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
        // resultTimeStamp is already a string, so ToString yields the same text.
        input["timeTmp"] = resultTimeStamp.ToString();
        input["sign"] = authen;

        GetAuthenCodeText.text = Word.GetingAuthenCode;
        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());

        WWW www = new WWW(ConfigManager.GameConfig.GetPLCCURL, data, header);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            MessageBox.ShowDialog(Word.GetPLCError, MessageBox.StyleEnum.OK);
            GetAuthenCodeText.text = Word.GetAuthenCode;
            yield break;
        }

        S_AuthenCodeInfo info = JsonConvert.DeserializeObject<S_AuthenCodeInfo>(www.text);
        if (info.error)
        {
            Debug.Log(www.text);
            MessageBox.ShowDialog(Word.GetPLCError, MessageBox.StyleEnum.OK);
            GetAuthenCodeText.text = Word.GetAuthenCode;
        }
        else
        {
            GetAuthenCodeButton.enabled = false;
            // Integer division: a timer of 60000 counts from 60 down to 1, and anything under 1000
            // skips the loop.
            int count = info.timer / 1000;
            while (count > 0)
            {
                GetAuthenCodeText.text = string.Format(Word.CanSendAuthenCodeAgain, count);
                yield return new WaitForSeconds(1);
                count--;
            }
            GetAuthenCodeButton.enabled = true;
            // On success the default label returns only after the countdown ends, while the error
            // branches reset it at once.
            GetAuthenCodeText.text = Word.GetAuthenCode;
        }
    }
}
