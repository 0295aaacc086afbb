using System.Collections.Generic;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The center-war dialog of online players.
/// </summary>
public class CenterWarOnLinePlayers : DialogBase
{
    public EnhancedScroller ListBox;
    public Text CountText;

    public float ITEM_HEIGHT = 80;

    /// <summary>
    /// Rows come from players; the count text shows onlineCount, which may be larger.
    /// </summary>
    public void SetData(List<S_CenterWarOnLinePlayer> players, int onlineCount)
    {
        ListBox.Reset();
        ListBox.Refresh(players.ToObjects(), ITEM_HEIGHT);
        CountText.text = string.Format(Word.Slot_NOSEAT_PLAYER_COUNT, onlineCount);
    }

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
    }
}
