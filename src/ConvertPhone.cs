/*
 * Drives a dialog that redeems phone credit. InitConvertPhone stores the item ID and Converter and
 * shows the amount; for a player with an authenticated phone it also fills in the masked number
 * and hides the code button. The OK button checks reachability and a non-empty phone field, then
 * shows loading and calls ExChangeItem. The code button runs a coroutine that waits for an
 * image-captcha dialog, posts the phone and captcha data, and runs a per-second resend countdown.
 * The two callback overrides turn server error codes into message boxes, and OnDispose restores
 * the fields for the next use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;
using SimpleJson;

/// <summary>
/// 话费直接输入电话号码 还是 右下角触发大厅
/// </summary>
public class ConvertPhone : DialogBase {

    public Text ConvertNumber;
    public InputField PhoneNoText;
    public InputField PLCText;
    public Text CountDownText;
    public Button GetPLCButton;
    public GameObject GetPlcText;                               //获取验证码按钮对象,当用户已有电话验证时不能点击

    [HideInInspector]
    public Converter converter;
    [HideInInspector]
    public int ID;

    private Authen _authon = new Authen();

    protected override void OnCreate()
    {
        // Sorting stays off at creation; SetOverSoertingInfo turns it on once InitConvertPhone
        // runs.
        transform.GetComponent<Canvas>().overrideSorting = false;
    }

    public void SetOverSoertingInfo()
    {
        Canvas _canvas = transform.GetComponent<Canvas>();
        // Puts this canvas in the TopMost sorting layer at order 1, independent of the canvas it
        // sits under.
        _canvas.overrideSorting = true;
        _canvas.sortingLayerName = "TopMost";
        _canvas.sortingOrder = 1;
    }

    protected override void OnDispose()
    {
        ConvertNumber.text = string.Empty;
        PhoneNoText.text = string.Empty;
        PLCText.text = string.Empty;
        // Undoes the lock set during the resend countdown so a reused dialog starts clickable, and
        // resets the countdown label to its idle text.
        GetPLCButton.enabled= true;
        CountDownText.text = Word.GetAuthenCode;
    }

    /// <summary>
    /// 兑换话费标识符 int类型 页面Text文字 页面组件
    /// </summary>
    public void InitConvertPhone(int id,Converter _convert,string number)
    {
        
        ID = id;

        converter = _convert;

        ConvertNumber.text = number + "元";

        if (Global.Instance.PlayerInfo.authPhone)
        {
            // The stored authenticated number is passed through Utility.GetRegexPhoneNumber before
            // display; the OK button still sends the raw authPhoneNO, not this field's text.
            PhoneNoText.text = Utility.GetRegexPhoneNumber(Global.Instance.PlayerInfo.authPhoneNO);
            GetPlcText.SetActive(false);
        }
        else
        {
            GetPlcText.SetActive(true);
        }

        SetOverSoertingInfo();
    }

    public void OnOKButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Close);

        if (!Utility.CheckNetWorkReachability())
        {
            return;
        }

        if (string.IsNullOrEmpty(PhoneNoText.text))
        {
            MessageBox.ShowDialog(Word.PHONE_NO_CANNOT_EMPTY, MessageBox.StyleEnum.OK);
            return;
        }

        Loading.Show();

        // Sends the player's stored authenticated number; the phone field is only checked for
        // emptiness here.
        ExChangeItem(ID,Global.Instance.PlayerInfo.authPhoneNO);
    }

    protected override void onSetPlayerAuthPhoneCallBack(JsonObject json)
    {
        S_CallBackPacketHeader result = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

        if (result.error)   //服务端返回错误的情况下
        {
            // Starts as the generic unknown-error text with the code filled in; only the four
            // listed codes replace it.
            string msg = string.Format(Word.UNKNOWN_ERROR, result.code);
            switch ((ServerErrorCode)result.code)
            {
                case ServerErrorCode.PLAYER_PHONE_NUM_MISSING:
                    msg = Word.PLAYER_PHONE_NUM_MISSING;
                    break;
                case ServerErrorCode.YOU_COMPLETE_THIS_ALREADY:
                    msg = Word.ConvertPhone_Fail;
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
            MessageBox.ShowDialog(msg, MessageBox.StyleEnum.OK,(key)=> { Close();});
        }
        else
        {
            // Refreshes player info only when the main page controller exists; the exchange then
            // uses the number typed in the phone field rather than the stored one.
            if(MainPageControler.Instance!=null)
            {
                MainPageControler.Instance.GetPlayerInfo();
            }

            Loading.Show();

            ExChangeItem(ID, PhoneNoText.text.ToString());
        }
    }

    protected override void ExChangeItemCallBack(JsonObject json)
    {
        S_CallBackPacketHeader result = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

        Loading.Hidden();

        if (result.error)   //服务端返回错误的情况下
        {
            string msg = string.Empty;
            switch ((ServerErrorCode)result.code)
            {
                case ServerErrorCode.PARAM_MISSING:
                    msg = Word.FA_ERROR_PARAMSL;
                    break;
                case ServerErrorCode.WITH_OUT_OP_TARGET:
                    msg = Word.WITH_OUT_OP_TARGET;
                    break;
                case ServerErrorCode.TARGET_COUNT_TOO_LESS:
                    msg = Word.TicketIsNotEnough;
                    break;
                case ServerErrorCode.FAIL:
                    msg = Word.FAIL;
                    break;
                case ServerErrorCode.FA_ITEM_NOT_IN_BAG:
                    msg = Word.FA_ITEM_NOT_IN_BAG;
                    break;
                case ServerErrorCode.YOU_ID_IS_INVALID:
                    msg = Word.Not_Same_PhoneNumber;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    msg = result.msg;
                    break;
                default:
                    // Unlisted codes show the generic text with the numeric code, so an unmapped
                    // error is still identifiable.
                    msg = string.Format(Word.UNKNOWN_ERROR, result.code);
                    break;
            }

            MessageBox.ShowDialog(msg, MessageBox.StyleEnum.OK);
        }
    }

    public void OnClickgetPLCButton()
    {
        if (string.IsNullOrEmpty(PhoneNoText.text))
        {
            MessageBox.ShowDialog(Word.PHONE_NO_CANNOT_EMPTY, MessageBox.StyleEnum.OK);
            return;
        }
        // Only a non-empty field is required; the number is not validated before the captcha
        // dialog opens.
        StartCoroutine(GetPCLCode(PhoneNoText.text));
    }

    IEnumerator GetPCLCode(string phoneNo)
    {
        // These three locals are captured by the captcha handler below, which is how its result
        // reaches this coroutine.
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
            image.Handler = (string result, string code, string timeStamp) =>
            {
                authen = result;
                resultCode = code;
                resultTimeStamp = timeStamp;
            };
        }
        //由图片认证的回调设置authen
        while (authen == string.Empty)
        {
            // Polls once per frame until the captcha handler sets a non-empty result; the request
            // is built only after that.
            yield return null;
        }

        // The headers carry the device id, and the JSON body carries the phone, the captcha code
        // and timestamp from the handler, and the handler's result as the sign field.
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["content-type"] = "application/json";
        header["x-device_id"] = Utility.DeviceID;

        JsonObject input = new JsonObject();
        input["phone"] = phoneNo;
        input["code"] = resultCode;
        input["timeTmp"] = resultTimeStamp;
        input["sign"] = authen;
        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());
        // The label shows the in-progress text while the request is pending; both failure paths
        // below restore the idle text.
        CountDownText.text=Word.GetingAuthenCode;

        WWW www = new WWW(ConfigManager.GameConfig.GetPLCCURL,data,header);

        yield return www;

        if(!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            
            MessageBox.ShowDialog(Word.GetPLCError, MessageBox.StyleEnum.OK);
            CountDownText.text = Word.GetAuthenCode;
            yield break;
        }

        var info=JsonConvert.DeserializeObject<S_AuthenCodeInfo>(www.text);

        if(info.error)
        {
            Debug.Log(www.text);

            MessageBox.ShowDialog(Word.GetPLCError, MessageBox.StyleEnum.OK);
            CountDownText.text = Word.GetAuthenCode;
        }else
        {
            // Disabling the Button component blocks new requests until the countdown ends or
            // OnDispose re-enables it.
            GetPLCButton.enabled = false;
            // timer is in milliseconds; e.g. 60000 gives count 60, and the post-decrement loop
            // runs 60 times showing 59 down to 0, one second apart.
            int count = info.timer / 1000;
            while (count-- > 0)
            {
                CountDownText.text = string.Format(Word.CanSendAuthenCodeAgain, count);
                yield return new WaitForSeconds(1.0f);
            }
            GetPLCButton.enabled = true;
        }

        CountDownText.text = Word.GetAuthenCode;
    }

}
