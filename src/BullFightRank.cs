/*
 * Drives the ranking page. Choosing a tab marks it selected and requests that ranking from
 * BullFight.Instance. Refresh then fills the top player, the scrolling list and the player's own
 * rank from the reply. OnCreate selects tab 1, and closing the page despawns it through
 * BullFightFactory.
 */
using System.Collections.Generic;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

public class BullFightRank : MonoBehaviour
{
    public List<BullFightRankTab> RankTabs;

    public EnhancedScroller ListBox;
    public BullFightRankDetail FirstPlayer;
    public Text MyRankText;
    public Text MyWinMoneyText;

    private const float BullFightItemHeight = 80;

    private int CurrentSelectedTab
    {
        get { return _currentSelectedTab; }
        set
        {
            _currentSelectedTab = value;
            foreach (var rankTab in RankTabs)
            {
                if(rankTab == null)
                    continue;
                rankTab.IsSelected = false;
            }

            // value indexes RankTabs directly, so it must be in range and that entry must be
            // non-null. Selecting the same tab again still sends a new request.
            RankTabs[value].IsSelected = true;
            BullFight.Instance.GetBullFightRankList(value);
        }
    }

    private int _currentSelectedTab;

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnRankTabClicked(int tabType)
    {
        CurrentSelectedTab = tabType;
    }

    public void OnCloseButtonClicked()
    {
        BullFightFactory.Instance.DeSpwan(transform);
        BullFight.Instance.OnBullFightRankPageClosed();
    }

    public void Refresh(S_BullFightRankListInfo info)
    {
        ListBox.Reset();
        if (info != null )
        {
            FirstPlayer.Refresh(info.nickname, info.money,info.avatar, info.msg);
            if (info.rankList != null)
            {
                for (var i = 0; i < info.rankList.Count; i++)
                {
                    // Indexes are rewritten 1-based in list order, so a three-entry list gets 1, 2
                    // and 3.
                    info.rankList[i].index = i + 1;
                }
                ListBox.Refresh(info.rankList.ToObjects<S_BullFightRankItem>(), BullFightItemHeight);
            }
        }
        

        // A missing info or a rank of 0 or below shows the no-rank text and "0". Otherwise the
        // shown amount comes from info.rankInfo.score.
        if (info == null || info.rank <= 0)
        {
            MyRankText.text = Word.BullFightNoRank;
            MyWinMoneyText.text = "0";
        }
        else
        {
            MyRankText.text = info.rank.ToString();
            MyWinMoneyText.text = Utility.ConvertNumber2String(info.rankInfo.score);
        }
    }

    public void OnCreate()
    {
        CurrentSelectedTab = 1;
    }
}
