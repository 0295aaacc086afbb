/*
 * Shows a highlighted player's stats dialog. SetData stores the info and fills the fields,
 * choosing the flag sprite and the format of the recent fields by whether flag is "hit". OnDispose
 * drops the stored info and blanks the avatar, uid and stat fields, leaving the nickname as it
 * was. The add-friend button reads the uid from the stored info, and RequiredsocialCallBack maps
 * result codes the same way BullFightPlayerDetail does.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using UniRx;

public class BullFightSpecialPlayerDetail : DialogBase
{
    public Image FlagImage;
    public Image Avatar;
    public Text NickName;
    public Text UID;
    public Text RecentBet;
    public Text RecentWin;
    public Text TodayWinMoney;
    public Text TodayWinTimes;
    public Sprite HitSprite;
    public Sprite ScoreSprite;
    public Sprite DefaultHeaderSprite;
    private S_BullFightHeroDetailInfo _detailInfo;

    public BullFightSpecialPlayerDetail()
    {
    }

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
        _detailInfo = null;
        this.Avatar.sprite = DefaultHeaderSprite;
        this.UID.text = string.Empty;
        this.RecentBet.text = string.Empty;
        this.RecentWin.text = string.Empty;
        this.TodayWinMoney.text = string.Empty;
        this.TodayWinTimes.text = string.Empty;
    }

    public void OnCloseButtonClicked()
    {
    }

    public void OnAddFriendButtonClicked()
    {
        // SetData must have run since the last OnDispose, because OnDispose sets _detailInfo to
        // null.
        this.Requiredsocial(this._detailInfo.uid);
    }

    public void SetData(S_BullFightHeroDetailInfo info)
    {
        this._detailInfo = info;
        this.FlagImage.sprite = (info.flag == "hit") ? HitSprite : ScoreSprite;
        AsyncImageDownload.CreateSingleton().SetAsyncImage(info.avatar, this.Avatar,null, true);
        this.NickName.text = info.nickname;
        this.UID.text = string.Format("UID:{0}", info.uid);
        // For "hit", the recent fields show counts with the 局 suffix; for example, a TwentyMCount
        // of 12 shows "12局". Any other flag shows the multiplier and score totals as formatted
        // numbers.
        if (info.flag == "hit")
        {
            this.RecentBet.text = string.Format("{0}局", this._detailInfo.TwentyMCount);
            this.RecentWin.text = string.Format("{0}局", this._detailInfo.TwentyCount);
        }
        else
        {
            this.RecentBet.text = Utility.ConvertNumber2String(info.TwentyMulti);
            this.RecentWin.text = Utility.ConvertNumber2String(info.TwentyScore);
        }
        this.TodayWinMoney.text = Utility.ConvertNumber2String(info.totalReward);
        this.TodayWinTimes.text = string.Format("{0}局", info.totalCount);
    }

    /// <summary>
    /// On success, OK closes the dialog. On error, codes 50000, 50002, 50004 and 50005 have fixed
    /// Word texts, 40409 shows the server's msg, and any other code is formatted into
    /// UNKNOWN_ERROR.
    /// </summary>
    protected override void RequiredsocialCallBack(JsonObject json)
    {
        bool isError = System.Convert.ToBoolean(json["error"].ToString());
        if (!isError)
        {
            MessageBox.ShowDialog(Word.AddFriendSuccess, MessageBox.StyleEnum.OK, delegate (bool isok){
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
            MessageBox.ShowDialog(message, MessageBox.StyleEnum.OK,null);
        }
    }
}
