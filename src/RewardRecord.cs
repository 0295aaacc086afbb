using System.Collections.Generic;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The center-war dialog of past winners.
/// Lists the past rounds' winners and highlights the one who won with the smallest share.
/// </summary>
public class RewardRecord : DialogBase
{
    public EnhancedScroller ListBox;
    public Text LuckyNickNameText;
    public Text LuckyCoinText;
    public Text LuckyTotalText;

    public float ITEM_HEIGHT = 80;

    public void SetData(List<S_CenterWarOutComeItem> outCome, S_CenterWarOutComeWar minRate)
    {
        ListBox.Reset();
        ListBox.Refresh(outCome.ToObjects(), ITEM_HEIGHT);
        LuckyNickNameText.text = minRate == null ? string.Empty : minRate.nickname;
        LuckyCoinText.text = minRate == null ? string.Empty : Utility.ConvertNumber2String(minRate.coin);
        LuckyTotalText.text = minRate == null ? string.Empty : Utility.ConvertNumber2String(minRate.total);
    }

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
    }
}
