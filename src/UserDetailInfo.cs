/*
 * Dialog showing the player's profile. OnCreate asks for fresh player data, and onGetPlayerInfo
 * writes it into the labels and into Global.Instance.PlayerInfo. Most buttons open another dialog
 * through DialogFactory, set its Parent to UserDetailInfo and close this one. To change the
 * avatar, the HeaderPickWay choice calls an Android activity method for the album or the camera.
 * The resulting file path comes back to OnPickImageCallBack, which PUTs the bytes to a per-UID URL
 * and on success calls ChangeAvatar. OnChangedAvatar then handles the server's reply.
 */
using Newtonsoft.Json;
using SimpleJson;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 玩家详细信息 </summary>
public class UserDetailInfo : DialogBase
{
    public Text NickName;
    public Text UID;
    public Text Level;
    public Text VIP;
    public Image VIPImage;
    public Sprite HighVipSprite;
    public Sprite DefaultVipSprite;
    public GameObject ZeroObject;
    public Text Gold;
    public Text Diamond;
    public Image HeaderImage;
    public Slider ExpSlider;
    public Text ProgressText;
    public GameObject ChangePswd;
    public Text EnergyText;
    public Text IsNoble;
    public GameObject LogoutAccountObject;
    public GameObject PhoneNumberContent;
    public Text PhoneNumberText;
    public GameObject BindPhoneButton;
    public Toggle CheckDefaultAccount;
    public GameObject ExtandButton;
    private string _url;

    protected override void OnCreate()
    {
        GetPlayerInfo();
        Loading.Show(false);
        // PickImageFromAlbumb and PickImageFromCamera pass this fixed name to the Android activity
        // together with the callback method name, so it must be the name of the object that has
        // OnPickImageCallBack.
        this.gameObject.name = "UserDetailInfo";
        // The logout entry is visible only when the player's accountCancelFlag is set.
        LogoutAccountObject.SetActive(Global.Instance.PlayerInfo.accountCancelFlag);
    }

    public void OnBindPhoneNoClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.RegisterAccount);
        this.Close();
    }

    /// <summary>
    /// Posts the player's phone and uid as UTF-8 JSON, with the device id in a header, to the bind
    /// URL. A transport error ends the coroutine without any message.
    /// </summary>
    System.Collections.IEnumerator AccountBindPhone()
    {
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["content-type"] = "application/json";
        header["x-device_id"] = Utility.DeviceID;
        JsonObject input = new JsonObject();
        input["phone"] = Global.Instance.PlayerInfo.authPhoneNO;
        input["uid"] = Global.Instance.PlayerInfo.uid;
        byte[] data = System.Text.Encoding.UTF8.GetBytes(input.ToString());

        WWW www = new WWW(ConfigManager.GameConfig.UserBindAccount_URL, data, header);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
            yield break;

        JsonObject json = SimpleJson.SimpleJson.DeserializeObject(www.text) as JsonObject;
        int code = Convert.ToInt32(json["code"].ToString());
        if (code == 200)
        {

        }
    }

    protected override void OnDispose()
    { }

    private void OnPlayerInfoChanged()
    {
        ResetData(Global.Instance.PlayerInfo);
    }

    protected override void onGetPlayerInfo(JsonObject json)
    {
        // Hides the loading indicator shown in OnCreate; the player record is read from the
        // reply's "player" field.
        Loading.Hidden();
        S_Player player = JsonConvert.DeserializeObject<S_Player>(json["player"].ToString());
        ResetData(player);
    }

    private void ResetData(S_Player playerInfo)
    {
        // A null record leaves the labels and the global player info unchanged.
        if (playerInfo != null)
        {
            NickName.text = playerInfo.nickname;
            UID.text = playerInfo.uid.ToString();
            Level.text = playerInfo.level.ToString();
            // VIP level 0 shows the default sprite, empty text and ZeroObject; level 3 shows the
            // high sprite with "3".
            bool isHigh = playerInfo.vip_level > 0;
            VIPImage.sprite = isHigh ? HighVipSprite : DefaultVipSprite;
            VIP.text = isHigh ? playerInfo.vip_level.ToString() : string.Empty;
            ZeroObject.SetActive(!isHigh);
            Gold.text = playerInfo.money.ToString();
            Diamond.text = playerInfo.jewel.ToString();
            IsNoble.text = playerInfo.isNoble ? string.Format(Word.NobleGiftLeftTime, playerInfo.nobleDate) : "无";
            // Energy is cut to an int and shown as the cannon multiplier it maps to, not as the
            // raw value.
            EnergyText.text = ConfigManager.GetCannonMulti((int)playerInfo.energy).ToString();
            // The float casts prevent integer division: 30 of 120 exp gives 0.25 and the text
            // "30/120". A next_exp of 0 gives infinity or NaN, not an exception.
            ExpSlider.value = (float)playerInfo.curr_exp / (float)playerInfo.next_exp;
            ProgressText.text = string.Format("{0}/{1}", playerInfo.curr_exp, playerInfo.next_exp);
            AsyncImageDownload.CreateSingleton().SetAsyncImage(Global.Instance.PlayerInfo.avatar, HeaderImage, null, true);
            // The global is replaced before the change event is raised, so listeners read the new
            // record.
            Global.Instance.PlayerInfo = playerInfo;
            Global.Instance.OnPlayerInfoChanged();
        }
    }
    /// <summary> 显示贵族礼包 </summary>
    public void ShowNobelGift()
    {
        // Unlike the other buttons, this one removes itself through DeSpwan before spawning the
        // noble gift dialog.
        DialogFactory.Instance.DeSpwan(this.transform);

        Transform tf = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.NobleGift);
        tf.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.UserDetailInfo;
    }

    /// <summary> 修改玩家昵称 </summary>
    public void OnChangeNickNameButtonClicked()
    {
        Transform tf = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.ChangeNickName);
        tf.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.UserDetailInfo;
        Close();
        Utility.ReportPlayerBehavior((int)ReportActionTypeEnum.OnChangeNickNameButtonClicked, Global.Instance.UID,
           Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    /// <summary> 修改玩家头像 </summary>
    public void OnChangeHeaderButtonClicked()
    {
        Transform tf = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.HeaderPickWay);
        tf.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.UserDetailInfo;
        Close();
        var comp = tf.GetComponent<HeaderPickWay>();
        // The delegate is set after Close and runs later, when a way is picked. SystemHeader does
        // nothing here, and the other two choices start the Android pickers.
        comp.SelectWay = delegate (int way)
        {
            switch ((PickHeaderEnum)way)
            {
                case PickHeaderEnum.SystemHeader:
                    break;
                case PickHeaderEnum.FromAlbumb:
                    PickImageFromAlbumb();
                    break;
                case PickHeaderEnum.FromCamera:
                    PickImageFromCamera();
                    break;
            }
        };

        Utility.ReportPlayerBehavior((int)ReportActionTypeEnum.OnChangeHeaderButtonClicked, Global.Instance.UID,
            Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    void PickImageFromAlbumb()
    {
        // This only works on Android. Its arguments are the receiving object name, the callback
        // method name, the pick mode and the UID.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("MobileHeadOperation", gameObject.name, "OnPickImageCallBack", "HEAD_PHOTO_ALBUM", Global.Instance.UID.ToString());
    }

    void PickImageFromCamera()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("MobileHeadOperation", gameObject.name, "OnPickImageCallBack", "HEAD_CAMERA", Global.Instance.UID.ToString());
    }

    public void OnPickImageCallBack(string path)
    {
        // A null or empty path means the pick failed or was cancelled, so nothing is uploaded.
        if (string.IsNullOrEmpty(path))
        {
            MessageBox.ShowDialog(Word.PickImageFail, MessageBox.StyleEnum.OK);
            return;
        }
        byte[] data = System.IO.File.ReadAllBytes(path);
        // The formatted upload URL becomes the new avatar URL. It is kept in _url because
        // OnChangedAvatar reads it from there.
        string url = string.Format(ConfigManager.GameConfig.PutImageURL, Global.Instance.UID);
        _url = url;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        StartCoroutine(Utility.HttpPut(url, data, headers, (code) =>
        {
            // Only status 200 counts as success, and only then is the avatar change requested.
            if (code != 200)
            {
                MessageBox.ShowDialog(Word.UpLoadFailed, MessageBox.StyleEnum.OK);
            }
            else
            {
                ChangeAvatar(url);
            }
        }));
    }

    protected override void OnChangedAvatar(SimpleJson.JsonObject json)
    {
        Debug.Log(json);
        Loading.Hidden();
        // On success the new avatar is stored, reloaded into the header image and announced before
        // the success message is shown.
        S_CallBackPacketHeader jsonValue = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (!jsonValue.error)
        {
            Global.Instance.PlayerInfo.avatar = _url;
            AsyncImageDownload.CreateSingleton().SetAsyncImage(Global.Instance.PlayerInfo.avatar, HeaderImage, null, true);
            Global.Instance.OnPlayerInfoChanged();
            MessageBox.ShowDialog(Word.UpLoadSuccess, MessageBox.StyleEnum.OK);
        }
        else
        {
            string message = Word.UNKNOWNERROR;
            Action _event = null;
            // Code 40409 shows the server's own message, and 9008 explains that the change is not
            // supported, then opens account registration. Any other code shows the generic upload
            // failure.
            if (jsonValue.code == 40409)
            {
                message = jsonValue.msg;
            }
            else if (jsonValue.code == 9008)
            {
                message = Word.UnSupportChangeHeader;
                _event = delegate ()
                {
                    DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.RegisterAccount);
                };
            }
            else
            {
                message = Word.UpLoadFailed;
            }
            // The callback ignores isok, so the follow-up action runs however the box is
            // dismissed.
            MessageBox.ShowDialog(message, MessageBox.StyleEnum.OK, delegate (bool isok)
            {
                if (_event != null)
                    _event();
            });
        }
    }

    /// <summary> 修改玩家登入密码 </summary>
    public void OnChangePassWordButtonClicked()
    {
        Transform tf = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.ChangePassword);
        tf.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.UserDetailInfo;
        Close();
        Utility.ReportPlayerBehavior((int)ReportActionTypeEnum.OnChangePassWordButtonClicked, Global.Instance.UID,
           Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    /// <summary> 退出账户 </summary>
    public void OnLogoutAccountClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        // Players without a bound phone get a confirmation first. OK opens registration and closes
        // this dialog, while cancel leaves it open. Players with a bound phone go straight to the
        // logout dialog.
        if (!Global.Instance.PlayerInfo.authPhone)
        {
            MessageBox.ShowDialog(Word.LogoutAccountNotice, MessageBox.StyleEnum.OKCancel, delegate (bool key)
             {
                 if (key)
                 {
                     Transform tf1 = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.RegisterAccount);
                     tf1.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.UserDetailInfo;
                     this.Close();
                 }
             });
        }
        else
        {
            Transform tf = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.LogoutAccount);
            tf.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.UserDetailInfo;
            Close();
        }
    }

}
