/*
 * Weekly sign-in dialog. OnCreate shows the loading indicator and calls GetSignInPage, and
 * onGetSignPage fills the dialog through SetData. SetData passes the shared page info to every day
 * slot and streak slot. Sign-in and streak-claim replies both go through HandleReward, which
 * merges the reply into the cached page info, redraws and opens a RewardCanvas.
 * PlayerSignInNewCallBack turns sign-in error codes into message boxes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 周签到
/// </summary>
public class WeeklySignIn : DialogBase
{
    /// <summary>
    /// 一周奖励的UI的组
    /// </summary>
    public List<SignInDayReward> DayRewardItems;

    /// <summary>
    /// 连续奖励的组
    /// </summary>
    public List<SingnInContinueReward> ContinueRewardItems;

    /// <summary>
    /// 进度条
    /// </summary>
    public Image ProgressSliderimage;

    /// <summary>
    /// 签到的日期数
    /// </summary>
    public Text DayCountText;

    /// <summary>
    /// 签到领取按钮的纹理
    /// </summary>
    public Sprite ButtonGetSprite;

    /// <summary>
    /// 未签到领取按钮的纹理
    /// </summary>
    public Sprite UnButtonGetSprite;

    /// <summary>
    /// 签到领取按钮
    /// </summary>
    public Button GetRewardButton;

    /// <summary>
    /// 领取按钮上的特效
    /// </summary>
    public GameObject ButtonEffect;

    /// <summary>
    /// 签到数据
    /// </summary>
    private S_SignInPageInfo _singnInData;

    /// <summary>
    /// 获取按钮是否启用
    /// </summary>
    private bool IsGetRewardButtonEnable
    {
        get
        {
            return GetRewardButton.enabled;
        }

        set
        {
            GetRewardButton.enabled = value;
            // Button state, sprite and glow effect always change together.
            GetRewardButton.GetComponent<Image>().sprite = value ? ButtonGetSprite : UnButtonGetSprite;
            ButtonEffect.SetActive(value);
        }
    }

    public GenericDelegate CloseHandler;

    protected override void OnCreate()
    {
        IsShowCrazyLoading = true;
        GetSignInPage();
    }

    protected override void OnDispose()
    {
        // Cleared after the call so one assigned handler runs at most once.
        if (this.CloseHandler != null)
        {
            CloseHandler();
            CloseHandler = null;
        }
        if (this.DayRewardItems != null)
        {
            // Resets each day slot's missed mark.
            foreach (var item in this.DayRewardItems)
            {
                item.Dispose();
            }
        }
    }

    public void OnClickSignInButton()
    {
        //记录一周签到奖励
        Utility.PushRecordEvent(Word.GetWeekSignReward);
        PlayerSignInNew();
    }

    public void SetData(S_SignInPageInfo data)
    {
        if (null == data)
        {
            return;
        }
        _singnInData = data;
        bool useButtom = !data.isSigned;
        // The claim button is live only while today's sign-in is still open.
        IsGetRewardButtonEnable = useButtom;
        DayCountText.text = data.dateCount.ToString();
        // Fraction of a seven-day week; 3 days, for example, fills 3/7, about 0.43.
        ProgressSliderimage.fillAmount = ((float)data.dateCount) / 7;
        if (data.signDayReward != null)
        {
            // Server arrays map to slots by index, so ContinueRewardItems and DayRewardItems need
            // at least as many entries as the arrays sent.
            for (int i = 0; i < data.signDayReward.Count; i++)
            {
                ContinueRewardItems[i].SetData(data.signDayReward[i], data);
            }
        }
        if (data.signWeekReward != null)
        {
            for (int i = 0; i < data.signWeekReward.Count; i++)
            {
                DayRewardItems[i].SetData(data.signWeekReward[i], data);
            }
        }
    }

    private void HandleReward(JsonObject json, bool isContinue)
    {
        Debug.Log(json.ToString());
        var result = JsonConvert.DeserializeObject<S_SigninNewInfo>(json.ToString());
        // Mutates the cached page info, so a page must already have been loaded through SetData.
        // isSigned is set there, so SetData turns the button off for both reply kinds.
        var signInfo = ConvertReward2PageInfo(result);
        this.SetData(signInfo);
        if (!isContinue)
        {
            this.IsGetRewardButtonEnable = false;
        }
        var rewardInfo = new List<DropItem>();
        // Gold and jewel come first under the configured drop ids, then any item drops; zero
        // amounts are left out.
        if (result.rewardInfo.gold != default(long))
        {
            rewardInfo.Add(new DropItem() { id = ConfigManager.GameConfig.GoldDropID, count = (int)result.rewardInfo.gold });
        }
        if (result.rewardInfo.jewel != default(int))
        {
            rewardInfo.Add(new DropItem() { id = ConfigManager.GameConfig.DiamondDropID, count = result.rewardInfo.jewel });
        }
        if (result.rewardInfo.items != null)
        {
            rewardInfo.AddRange(result.rewardInfo.items);
        }
        var rewardCanvasPrb = Resources.Load("UI/RewardCanvas") as GameObject;
        var rewardCanvas = GameObject.Instantiate(rewardCanvasPrb, Vector3.zero, Quaternion.identity);
        // Player balances are written from the reply only when RewardCanvas invokes this callback,
        // and OnPlayerInfoChanged is called after both are set.
        rewardCanvas.GetComponent<RewardCanvas>().SetData(rewardInfo, () =>
        {
            Global.Instance.PlayerInfo.money = result.money;
            Global.Instance.PlayerInfo.jewel = result.jewel;
            Global.Instance.OnPlayerInfoChanged();
        });
    }

    /// <summary>
    /// isContinue false marks the daily sign-in reply; the streak-claim reply below passes true.
    /// </summary>
    protected override void onPlayerSignInNew(JsonObject json)
    {
        this.HandleReward(json, false);
    }
    protected override void onPlayerSignInRewardNew(JsonObject json)
    {
        this.HandleReward(json, true);
    }
    private S_SignInPageInfo ConvertReward2PageInfo(S_SigninNewInfo info)
    {
        // Only the sign-in fields are overwritten; the reward lists from the first page load are
        // kept and redrawn.
        _singnInData.isSigned = true;
        _singnInData.rewardCount = info.rewardCount;
        _singnInData.nextRewardCount = info.nextRewardCount;
        _singnInData.dateCount = info.dateCount;
        return _singnInData;
    }

    public void OnConueSignInButtonClicked(int day)
    {
        PlayerSinInContinueNew(day);
    }


    protected override void onGetSignPage(JsonObject json)
    {
        Debug.Log(json.ToString());
        var result = JsonConvert.DeserializeObject<S_SignInPageInfo>(json.ToString());
        if (result != null)
        {
            SetData(result);
        }
        // The loading indicator is hidden even when the reply does not parse into a page.
        IsShowCrazyLoading = false;
    }

    protected override void PlayerSignInNewCallBack(JsonObject json)
    {
        var result = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (result.error)
        {
            // Codes not listed below keep this generic text with the code filled in;
            // CODE_APP_SERVER_ERROR_MSG shows the server's own msg instead.
            string str = string.Format(Word.UNKNOWN_ERROR, result.code);
            switch ((ServerErrorCode)result.code)
            {
                case ServerErrorCode.FA_ERROR_PARAMS://参数错误
                    str = Word.FA_ERROR_PARAMSL;
                    break;
                case ServerErrorCode.PLAYER_NOT_LOGIN://玩家没有登录
                    str = Word.PLAYER_NOT_LOGIN;
                    break;
                case ServerErrorCode.IS_SIGNED_ALREADY://玩家已经签到
                    str = Word.IS_SIGNED_ALREADY;
                    break;
                case ServerErrorCode.IS_GET_SIGN_REWARD_ALREADY://玩家已领取当天签到奖励
                    str = Word.IS_GET_SIGN_REWARD_ALREADY;
                    break;
                case ServerErrorCode.YOU_CAN_NOT_DO_THIS_YET://玩家没有签到，还不能领取奖励
                    str = Word.SINGNIN_CANNOT_NOW;
                    break;
                case ServerErrorCode.WITH_OUT_OP_TARGET://没有对象
                    str = Word.FAIL;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG://内置发送msg
                    str = result.msg;
                    break;
            }
            // Only errors produce a dialog; a reply without error shows nothing here.
            MessageBox.ShowDialog(str, MessageBox.StyleEnum.OK, null);
        }
    }
}
