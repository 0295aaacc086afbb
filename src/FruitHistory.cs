/*
 * History dialog that copies the given records, reverses their order and reloads the scroller with
 * fixed 65-unit rows; disposing resets the scroller and drops the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EnhancedUI;



public class FruitHistory : DialogBase
{
    public EnhancedScroller ListBox;

    //单条记录的高度
    private const float ItemHight = 65;

    private List<HistoryInfo> his;

    protected override void OnCreate()
    {

    }

    protected override void OnDispose()
    {
        ListBox.Reset();
        his = null;
    }

    public void SetData(List<HistoryInfo> info)
    {
        // Null or empty input returns early, so the previous list stays shown.
        if (info != null && info.Count > 0)
        {
            if (his == null)
            {
                his = new List<HistoryInfo>();
            }
            his.Clear();
            his.AddRange(info);
            his.Reverse();
            ListBox.Reload(Utility.ToObjects(his), ItemHight, 0f);
        }
    }
}
