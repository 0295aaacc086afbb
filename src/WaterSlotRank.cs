/*
 * Ranking dialog: SetData fills the EnhancedScroller with the given rank entries at a fixed
 * 50-unit row height, and the close button returns the dialog to its pool.
 */
using EnhancedUI;
using System.Collections.Generic;
using UnityEngine;

public class WaterSlotRank : DialogBase
{
    public EnhancedScroller ListBox;
    private const float ItemHight = 50f;

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
    }

    public void OnCloseButtonClicked()
    {
        WaterSlotDialog.Instance.DeSpwan(transform);
    }

    public void SetData(List<S_WaterSlotRankItemInfo> info)
    {
        ListBox.Refresh(Utility.ToObjects<S_WaterSlotRankItemInfo>(info), ItemHight);
    }

}
