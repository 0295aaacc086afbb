/*
 * A dialog listing center-war ranks in a scroller with a fixed item height, plus the player's own
 * rank and reward.
 */
using UnityEngine;
using EnhancedUI;
using System.Collections.Generic;
using UnityEngine.UI;

public class CenterWarRank : DialogBase
{
    public EnhancedScroller ListBox;
    public Text MyRankText;
    public Text MyRewardText;

    public float ITEM_HEIGHT = 80;

    public void SetData(List<S_CenterWarRankItem> items, int rank, long score)
    {
        ListBox.Reset();
        ListBox.Refresh(items.ToObjects<S_CenterWarRankItem>(), ITEM_HEIGHT);
        // Ranks up to 3 index Word.CenterWarRankType, so rank 2 uses entry 2; rank 7 simply shows
        // "7".
        MyRankText.text = rank <= 3 ? Word.CenterWarRankType[rank] : rank.ToString();
        MyRewardText.text = Utility.ConvertNumber2String(score);
    }

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
    }
}
