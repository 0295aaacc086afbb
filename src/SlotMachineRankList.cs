using System;
using System.Collections.Generic;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot-machine rank dialog.
/// Asks for ranking type 1 when it opens and for another type on a tab click; the reply
/// (onGetShakeRankList) arrives through RefreshData. CloseHandler runs when it closes.
/// </summary>
public class SlotMachineRankList : MonoBehaviour
{
    public EnhancedScroller ListBox;
    public List<BullFightRankTab> RankTabs = new List<BullFightRankTab>();
    public Text EmptyText;

    public Action CloseHandler;

    public float ITEM_HEIGHT = 80f;

    private const int DefaultRankType = 1;

    private void OnEnable()
    {
        if (SlotMachineControl.Instance != null)
        {
            OnRankTabClicked(DefaultRankType);
        }
    }

    public void OnRankTabClicked(int type)
    {
        for (int i = 0; i < RankTabs.Count; i++)
        {
            RankTabs[i].IsSelected = i == type;
        }
        SlotMachineControl.Instance.GetSlotMachineRankList(type);
    }

    /// <summary>
    /// Positions are numbered from 1 in the order the server sent them.
    /// </summary>
    public void RefreshData(List<S_BullFightRankItem> rankList)
    {
        ListBox.Reset();
        if (rankList == null)
        {
            rankList = new List<S_BullFightRankItem>();
        }
        for (int i = 0; i < rankList.Count; i++)
        {
            rankList[i].index = i + 1;
        }
        ListBox.Refresh(rankList.ToObjects(), ITEM_HEIGHT);
        EmptyText.text = rankList.Count == 0 ? Word.BullFightNoRank : string.Empty;
    }

    public void OnCloseButtonClicked()
    {
        ListBox.Reset();
        SlotMachineFactory.Instance.DeSpwan(transform);
        if (CloseHandler != null)
        {
            CloseHandler();
            CloseHandler = null;
        }
    }
}
