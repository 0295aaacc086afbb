/*
 * Shows another player's profile dialog. Show fills the text fields, starts the avatar download
 * and keeps the uid. The add-friend button sends that uid through Requiredsocial, and
 * RequiredsocialCallBack turns the JSON result into a success or error message box. The close
 * button despawns the dialog through BullFightFactory, while a successful add closes it through
 * Close.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using UniRx;

public class BullFightPlayerDetail : DialogBase
{
    public Image Header;
    public Text NickNameText;
    public Text UIDText;
    public Text LevelText;
    public Text VIPText;
    public Text GoldText;
    public Text GunMultiText;
    private int _uid;

    public BullFightPlayerDetail()
    {
    }

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
    }

    public void Show(S_Player info)
    {
        AsyncImageDownload.CreateSingleton().SetAsyncImage(info.avatar, this.Header, null, true);
        this.NickNameText.text = info.nickname;
        this.UIDText.text = string.Format("UID:{0}", info.uid);
        this.LevelText.text = info.level.ToString();
        this.VIPText.text = info.vip_level.ToString();
        this.GoldText.text = info.money.ToString();
        // The multiplier shown is looked up in the cannon config from the player's cannon value.
        this.GunMultiText.text = ConfigManager.GetCannonMultiConfig(info.cannon).cannonMulti.ToString();
        // OnAddFriendButtonClicked sends this value, so Show must run first; until then the value
        // is 0.
        this._uid = info.uid;
    }

    public void OnCloseButtonClicked()
    {
        BullFightFactory.Instance.DeSpwan(base.transform);
    }

    public void OnAddFriendButtonClicked()
    {
        this.Requiredsocial(this._uid);
    }

    /// <summary>
    /// On success, OK on the message box closes the dialog. On error, the code picks the text: for
    /// example 50004 gives YOU_CAN_NOT_OP_SELF, 40409 shows the server's own msg field, and an
    /// unlisted code such as 12345 is formatted into UNKNOWN_ERROR.
    /// </summary>
    protected override void RequiredsocialCallBack(JsonObject json)
    {
        bool isError = System.Convert.ToBoolean(json["error"].ToString());
        if (!isError)
        {
            MessageBox.ShowDialog(Word.AddFriendSuccess, MessageBox.StyleEnum.OK, delegate (bool isok)
            {
                this.Close();
            });
        }
        else
        {
            int errorCode = System.Convert.ToInt32(json["code"].ToString());
            string message = null;
            switch (errorCode)
            {
                case 50000:
                    message = Word.HAS_SOCIAL_ALREADY;
                    break;
                case 50002:
                    message = Word.SOCIAL_STATUS_NO_ALLOW_THIS;
                    break;
                case 50004:
                    message = Word.YOU_CAN_NOT_OP_SELF;
                    break;
                case 50005:
                    message = Word.CAN_FIND_SUCH_PLAYER;
                    break;
                case 40409:
                    message = json["msg"].ToString();
                    break;
                default:
                    message = string.Format(Word.UNKNOWN_ERROR, errorCode);
                    break;
            }
            MessageBox.ShowDialog(message, MessageBox.StyleEnum.OK, null);
        }
    }
}
