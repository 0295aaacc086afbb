/*
 * Runs a dice side game with three bets: small, tie or big. SetData stores the bet type and
 * controller, resets the panel and requests the page. The page reply shows the balance and the
 * stake. A button click sends one bet. The settlement reply records the history and plays
 * WaterSlotDiceAimation; when that animation reports completion, the balances are updated and a
 * win or lose banner appears. After three seconds a win resets the panel for another round that
 * stakes the full reward, and a loss closes the dialog. The error callbacks turn server codes into
 * message boxes.
 */
using EnhancedUI;
using Newtonsoft.Json;
using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaterSlotDice : DialogBase
{
    public Text GoldText;                           // 身上余额
    public Text BetText;                            // 本次赌注
    public Text WinText;                            // 赢的金额
    public Button SmallButton;                      // 买小按钮
    public Button PeaceButton;                      // 买和按钮
    public Button BigButton;                        // 买大按钮
    public Button CloseButton;                      // 关闭按钮
    public List<Image> HistoryImages;               // 历史记录，最多存6条
    public Image SmallBetFlag;                      // 买小标识
    public Image PeaceBetFlag;                      // 买和标识
    public Image BigBetFlag;                        // 买大标识
    public Sprite BigTrendSprite;                   // 大的历史标识
    public Sprite SmallTrendSpite;                  // 小的历史标识
    public Sprite PeaceTrendSprite;                 // 和的历史标识
    public GameObject WaterDiceWin;                 // 过关动画
    public GameObject WaterDiceLose;                // 未过关动画
    public Material GrayMaterial;                   // 置灰指向材质球
    public WaterSlotDiceAimation DiceAnimation;     // 动画组件

    private WaterSlotControler _control;            // 水果机控制器
    /// <summary>
    /// 0 stakes half of the server's winScore, 1 stakes all of it and any other value stakes
    /// double; set to 1 after each win.
    /// </summary>
    private int _betType;                           // 下注类型
    /// <summary>
    /// Category codes, oldest first: 0 small, 1 tie, 2 big. Created on the first result and not
    /// emptied by Clear, so the history carries across rounds on this instance.
    /// </summary>
    private List<int> _historyData;                 // 点数历史纪录

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
    }

    /// <summary>
    /// 游戏开始界面数据
    /// </summary>
    /// <param name="betType">下注类型：0赢半，1全赢，2双倍</param>
    public void SetData(int betType, WaterSlotControler control)
    {
        _betType = betType;
        _control = control;
        // Clear runs before the history redraw so buttons, flags and banners from an earlier round
        // are reset first.
        Clear();
        RefreshHistory(_historyData);
        PlayerOpenWaterDicePage();
    }

    /// <summary>
    /// 重置面板
    /// </summary>
    private void Clear()
    {
        // 金额清0
        GoldText.text = string.Empty;
        BetText.text = string.Empty;
        WinText.text = string.Empty;
        // 重置点数动态效果
        DiceAnimation.gameObject.SetActive(false);
        // 清空按钮置灰
        SetButtonEntableState(SmallButton, true);
        SetButtonEntableState(PeaceButton, true);
        SetButtonEntableState(BigButton, true);
        // 重置标识
        SmallBetFlag.gameObject.SetActive(false);
        PeaceBetFlag.gameObject.SetActive(false);
        BigBetFlag.gameObject.SetActive(false);
        // 重置过关提示
        WaterDiceWin.SetActive(false);
        WaterDiceLose.SetActive(false);
    }

    /// <summary>
    /// 设置按钮置灰状态，不可下注
    /// </summary>
    public void SetButtonEntableState(Button button, bool isEnable)
    {
        button.interactable = isEnable;
        // A null material restores the Image's default look; GrayMaterial greys the button out.
        button.gameObject.GetComponent<Image>().material = isEnable ? null : GrayMaterial;
    }

    public void OnSmallButtonClicked()
    {
        SmallBetFlag.gameObject.SetActive(true);
        // Small is sent as -1, tie as 0 and big as 1; all three buttons are then disabled so only
        // one bet is placed per round.
        StartBetOnWaterDice(-1, _betType);
        SetButtonEntableState(SmallButton, false);
        SetButtonEntableState(PeaceButton, false);
        SetButtonEntableState(BigButton, false);
    }

    public void OnPeaceButtonClicked()
    {
        PeaceBetFlag.gameObject.SetActive(true);
        StartBetOnWaterDice(0, _betType);
        SetButtonEntableState(SmallButton, false);
        SetButtonEntableState(PeaceButton, false);
        SetButtonEntableState(BigButton, false);
    }

    public void OnBigButtonClicked()
    {
        BigBetFlag.gameObject.SetActive(true);
        StartBetOnWaterDice(1, _betType);
        SetButtonEntableState(SmallButton, false);
        SetButtonEntableState(PeaceButton, false);
        SetButtonEntableState(BigButton, false);
    }

    public void OnCloseButtonClicked()
    {
        WaterSlotDialog.Instance.DeSpwan(transform);
    }

    /// <summary>
    /// 玩家摇骰子请求--服务器返回
    /// </summary>
    protected override void onPlayerOpenDicePage(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_WaterSlotDicePageInfo info = JsonConvert.DeserializeObject<S_WaterSlotDicePageInfo>(json.ToString());
        GoldText.text = Utility.ConvertNumber2String(info.money);
        // The controller is given the balance here and again after settlement.
        _control.OnDiceBalanceCompleted(info.money);
        // The stake shown is derived from winScore by bet type: with winScore 15, type 0 shows 7
        // (half, floored), type 1 shows 15 and any other type shows 30.
        if (_betType == 0)
            BetText.text = Utility.ConvertNumber2String(Mathf.FloorToInt(info.winScore / 2));
        else if(_betType == 1)
            BetText.text = Utility.ConvertNumber2String(info.winScore);
        else
            BetText.text = Utility.ConvertNumber2String(info.winScore * 2);
    }

    /// <summary>
    /// 下注服务器结算--服务器返回
    /// </summary>
    protected override void onPlayerHuDiceCheck(JsonObject json)
    {
        // Close stays disabled until DisplayWinOrLose runs, so the dialog cannot be despawned
        // while the dice animate.
        CloseButton.interactable = false;
        Debug.Log(json.ToString());
        S_WaterSlotBalanceInfo info = JsonConvert.DeserializeObject<S_WaterSlotBalanceInfo>(json.ToString());
        // 添加历史记录
        Add2History(info.diceArray);
        // 播放加结算动画
        DiceAnimation.gameObject.SetActive(true);
        DiceAnimation.Refresh(info.diceArray);
        // Assigning the handler after Refresh still works, because Refresh invokes it only from a
        // delayed call 3.1 seconds later.
        DiceAnimation.AnimationCompletedHandler = delegate ()
        {
            WinText.text = Utility.ConvertNumber2String(info.rewardScore);
            GoldText.text = Utility.ConvertNumber2String(info.money);
            // When no controller was supplied, both the balance notification and the history
            // redraw are skipped.
            if (_control != null)
            {
                _control.OnDiceBalanceCompleted(info.money);
                RefreshHistory(_historyData);
            }
            StartCoroutine(DisplayWinOrLose(info));
        };
    }

    /// <summary>
    /// 显示赢或输的界面
    /// </summary>
    private IEnumerator DisplayWinOrLose(S_WaterSlotBalanceInfo info)
    {
        CloseButton.interactable = true;
        // A reward of exactly 0 counts as a loss.
        bool isLose = info.rewardScore == 0;
        if (isLose)
        {
            WaterDiceLose.SetActive(true);
        }
        else
        {
            WaterDiceWin.SetActive(true);
        }
        // The banner stays up for three seconds before the dialog closes or resets.
        yield return new WaitForSeconds(3f);
        if (isLose)
        {
            OnCloseButtonClicked();
        }
        else// 开始面板和Betype重置
        {
            // Clear blanks the texts, so the balance and stake are written again afterwards. The
            // reward becomes the new stake, and bet type 1 stakes it in full.
            Clear();
            GoldText.text = Utility.ConvertNumber2String(info.money);
            BetText.text = Utility.ConvertNumber2String(info.rewardScore);
            _betType = 1;
        }
    }
    /// <summary>
    /// 玩家摇骰子请求
    /// </summary>
    protected override void onPlayerOpenDicePageCallBack(JsonObject json)
    {
        // Only errors are handled; a successful reply needs no action here.
        S_CallBackPacketHeader error = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (error.error)
        {
            // Codes that are not listed keep the generic message with the code inserted;
            // CODE_APP_SERVER_ERROR_MSG shows the server's own text.
            string str = string.Format(Word.UNKNOWN_ERROR, error.code);
            switch ((ServerErrorCode)error.code)
            {
                case ServerErrorCode.FA_ERROR_PARAMS:
                    str = Word.FA_ERROR_PARAMSL;
                    break;

                case ServerErrorCode.PLAYER_NOT_LOGIN:
                    str = Word.PLAYER_NOT_LOGIN;
                    break;

                case ServerErrorCode.YOU_CAN_NOT_DO_THIS_YET:
                    str = Word.FINGER_GUESS_YOU_CAN_NOT_DO_THIS_YET;
                    break;

                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    str = error.msg;
                    break;

            }
            MessageBox.ShowDialog(str, MessageBox.StyleEnum.OK, null);
        }
    }

    /// <summary>
    /// 玩家水果机下注请求，服务器没有返回值就不处理了。
    /// </summary>
    protected override void StartBetOnWaterDiceCallBack(JsonObject json)
    {
        // Same mapping as onPlayerOpenDicePageCallBack, with NOT_ENOUGH_MONEY added.
        S_CallBackPacketHeader error = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (error.error)
        {
            string str = string.Format(Word.UNKNOWN_ERROR, error.code);
            switch ((ServerErrorCode)error.code)
            {
                case ServerErrorCode.FA_ERROR_PARAMS:
                    str = Word.FA_ERROR_PARAMSL;
                    break;

                case ServerErrorCode.PLAYER_NOT_LOGIN:
                    str = Word.PLAYER_NOT_LOGIN;
                    break;

                case ServerErrorCode.YOU_CAN_NOT_DO_THIS_YET:
                    str = Word.FINGER_GUESS_YOU_CAN_NOT_DO_THIS_YET;
                    break;

                case ServerErrorCode.NOT_ENOUGH_MONEY:
                    str = Word.NOT_ENOUGH_MONEY;
                    break;

                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    str = error.msg;
                    break;

            }
            MessageBox.ShowDialog(str, MessageBox.StyleEnum.OK, null);
        }
    }
    /// <summary>
    /// 添加历史记录
    /// </summary>
    public void Add2History(List<int> diceArray)
    {
        int type = 0;
        int sum = 0;
        // Only the first two dice are summed, as in WaterSlotDiceAimation.
        for (int i = 0; i < 2; i++)
        {
            sum += diceArray[i];
        }
        // For example, 1+5=6 is small (0), 3+4=7 is tie (1) and 5+6=11 is big (2).
        if (sum >= 2 && sum <= 6)
        {
            type = 0;   // 小
        }
        else if (sum == 7)
        {
            type = 1;   // 和
        }
        else
        {
            type = 2;   // 大
        }
        if (_historyData == null)
        {
            _historyData = new List<int>();
        }
        // The capacity equals the number of history slots. When the list is full, the oldest entry
        // is dropped first; with 6 slots, a 7th result removes index 0.
        if (_historyData.Count >= HistoryImages.Count)
        {
            _historyData.RemoveAt(0);
        }
        _historyData.Add(type);
    }

    /// <summary>
    /// 刷新历史记录
    /// </summary>
    public void RefreshHistory(List<int> history)
    {
        for (int i = 0; i < HistoryImages.Count; i++)
        {
            // Each slot is hidden first, so slots past the end of the history stay hidden, as do
            // all slots when history is null.
            HistoryImages[i].gameObject.SetActive(false);
            if (history != null && i < history.Count)
            {
                HistoryImages[i].gameObject.SetActive(true);
                // A value outside 0–2 leaves the slot visible with whatever sprite it last had.
                switch (history[i])
                {
                    case 0:
                        HistoryImages[i].sprite = SmallTrendSpite;
                        break;
                    case 1:
                        HistoryImages[i].sprite = PeaceTrendSprite;
                        break;
                    case 2:
                        HistoryImages[i].sprite = BigTrendSprite;
                        break;
                }
            }
        }
    }
}
