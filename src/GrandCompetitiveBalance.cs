/*
 * Post-round result dialog for the grand competition, with two panels. The balance panel shows the
 * score, the three multipliers as percentages, totals, rank and reward brackets. The lucky-draw
 * panel lets the player buy a score multiplier through GameControler.BuyPlayerScoreChance, whose
 * result comes back in onBuyPlayerScoreChance. The first result flips the card; later ones shuffle
 * random numbers before showing the real rate. The buttons stay locked during each animation.
 * OnDispose clears the labels and calls OnClose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GrandCompetitiveBalance : DialogBase
{
    public Text CurrentRoundScore;
    public Text FrogMulti;
    public Text VIPMulti;
    public Text CDKMulti;
    public Text TotleScore;
    public Text TopMostScore;
    public Text Rank;
    public Text DetailInfo;

    public GameObject Balance;
    public GameObject LuckyDraw;
    public Image CardBack;
    public Image CardFront;
    public Text EnhanceText;
    public GenericDelegate OnClose;
    public Button LuckyDrawButton;
    public Text LuckyDrawPriceText;

    /// <summary>
    /// Allows the lucky-draw panel to be opened only once per showing; OnDispose resets it.
    /// </summary>
    private bool _hasCompleteLuckyDraw = false;

    public GameObject Arrows;
    public GameObject NextReward;
    public Text CurrentInterval;
    public Text NextInterval;
    public Text CurrentRewardText;
    public Text NextRewardText;

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
        CurrentRoundScore.text = string.Empty;
        FrogMulti.text = string.Empty;
        VIPMulti.text = string.Empty;
        TotleScore.text = string.Empty;
        TopMostScore.text = string.Empty;
        Rank.text = string.Empty;
        CDKMulti.text = string.Empty;
        DetailInfo.text = string.Empty;

        _hasCompleteLuckyDraw = false;
        NextRewardText.text = string.Empty;
        CurrentRewardText.text = string.Empty;
        NextInterval.text = string.Empty;
        CurrentInterval.text = string.Empty;

        if (OnClose != null)
        {
            OnClose();
        }
    }

    public void SetData(S_RankFishBalanceInfo info)
    {
        if (info != null)
        {
            CurrentRoundScore.text = info.score.ToString();
            // Rates arrive as fractions; e.g. cannonRate 0.15 shows as "15%".
            FrogMulti.text = string.Format("{0}%", info.cannonRate * 100);
            VIPMulti.text = string.Format("{0}%", info.vipRate * 100);
            CDKMulti.text = string.Format("{0}%", info.rate * 100);
            LuckyDrawPriceText.text = Utility.ConvertNumber2String(info.needMoney);
            TotleScore.text = info.total.ToString();
            TopMostScore.text = info.highest.ToString();
            // Rank 0 means unranked and shows a placeholder word.
            Rank.text = info.rank == 0 ? Word.GrandCompetitive_GangGang : info.rank.ToString();
            DetailInfo.text = info.content;
            // Reward gold is shown divided by 10000; e.g. 50000 shows as 5.
            CurrentRewardText.text = (info.currentReward.reward.gold / 10000).ToString();
            // Each reward bracket needs two rank entries, the lower and the upper bound.
            CurrentInterval.text = string.Format("{0}-{1} 预期奖励", info.currentReward.ranks[0],
                info.currentReward.ranks[1]);
            // The next bracket is filled only when it exists and pays gold; otherwise its labels
            // keep the empty text set by OnDispose.
            if (info.nextReward.ranks.Count > 0 && info.nextReward.reward.gold > 0)
            {
                NextInterval.text = string.Format("{0}-{1} 预期奖励", info.nextReward.ranks[0], info.nextReward.ranks[1]);
                NextRewardText.text = (info.nextReward.reward.gold / 10000).ToString();
            }
            // The arrows and the next-reward panel show only when the current bracket spans more
            // than one rank, e.g. ranks 4-10 but not 1-1.
            Arrows.SetActive(info.currentReward.ranks[0] != info.currentReward.ranks[1]);
            NextReward.SetActive(info.currentReward.ranks[0] != info.currentReward.ranks[1]);
        }
    }

    public void OnClickLuckyDraw()
    {
        GameControler.Instance.BuyPlayerScoreChance();
    }

    public void OnGoOnButtonClicked()
    {
        // Continuing needs at least one diamond; without one, a message is shown and the dialog
        // stays.
        if (GameControler.Instance.Me.Diamond < 1)
        {
            MessageBox.ShowDialog(Word.TooPoorOnDiamond, MessageBox.StyleEnum.OK);
            return;
        }

        GameControler.Instance.ResetPlayerRank();
        DialogFactory.Instance.DeSpwan(this.transform);
    }

    public void OnCloseButtonClicked()
    {
        GameControler.Instance.Quit(true);
    }

    public void OnLuckyDrawButtonClicked()
    {
        GameControler.Instance.BuyPlayerScoreChance();
        Utility.ReportPlayerBehavior((int)GameConfig.EventType.GrandCompetitiveBalanceChange, Global.Instance.UID,
            Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy,
            Global.Instance.PlayerInfo.level);
    }

    public void OnPrepareLuckyDrawButtonClicked()
    {
        // A second attempt in the same showing only shows a message.
        if (_hasCompleteLuckyDraw)
        {
            MessageBox
                .ShowDialog(
                    Word.HasCompletedGrandCompetitiveLuckyDraw, MessageBox.StyleEnum.OK);
            return;
        }

        Balance.SetActive(false);
        LuckyDraw.SetActive(true);
        _hasCompleteLuckyDraw = true;
    }

    public void OnBackButtonClicked()
    {
        Balance.SetActive(true);
        LuckyDraw.SetActive(false);
        // Restores the card to face-down so the next draw flips it again.
        CardBack.GetComponent<Button>().enabled = true;
        CardBack.transform.localScale = Vector3.one;
        CardFront.gameObject.SetActive(false);
        EnhanceText.text = string.Empty;

        GameControler.Instance.GrandCompetitiveBalanceCheck();
    }

    public void onBuyPlayerScoreChance(S_BuyPlayerScoreChangeInfo info)
    {
        var rate = string.Format("{0}%", info.rate * 100);
        // A hidden front means this is the first result, which plays the flip; later results play
        // the number shuffle.
        if (!CardFront.gameObject.activeSelf)
        {
            ShowReversalCardAnimation(rate, Utility.ConvertNumber2String(info.nextMoney));
        }
        else
        {
            StartCoroutine(DisplayRandomNumberAnimation(rate, Utility.ConvertNumber2String(info.nextMoney)));
        }
    }

    private void ShowReversalCardAnimation(string rate, string needMoney)
    {
        CardBack.GetComponent<Button>().enabled = false;
        LuckyDrawButton.enabled = false;
        // Tweens the back's x scale from 1 to -1 over 0.5 s; once the scale reaches 0 or below,
        // the front appears with the new rate.
        LeanTween.value(gameObject, (float v) =>
        {
            CardBack.transform.localScale = new Vector3(v, 1, 1);
            if (v <= 0)
            {
                CardFront.gameObject.SetActive(true);
                EnhanceText.text = rate;
            }
        }, 1, -1, 0.5f).onComplete = () =>
        {
            // The buttons unlock and the next price shows only after the flip ends, so no second
            // purchase can start mid-animation.
            CardBack.GetComponent<Button>().enabled = true;
            LuckyDrawButton.enabled = true;
            LuckyDrawPriceText.text = needMoney;
        };
    }

    private IEnumerator DisplayRandomNumberAnimation(string rate, string needMoney)
    {
        CardBack.GetComponent<Button>().enabled = false;
        LuckyDrawButton.enabled = false;
        // Ten random values 0.05 s apart make a 0.5 s shuffle; Random.Range with ints excludes 10,
        // so the values run from 1 to 9.
        for (int i = 0; i < 10; i++)
        {
            var fakeString = string.Format("{0}%", UnityEngine.Random.Range(1, 10));
            EnhanceText.text = fakeString;
            yield return new WaitForSeconds(0.05f);
        }

        // The real rate and next price replace the shuffle, then the buttons unlock.
        EnhanceText.text = rate;
        CardBack.GetComponent<Button>().enabled = true;
        LuckyDrawButton.enabled = true;
        LuckyDrawPriceText.text = needMoney;
    }
}
