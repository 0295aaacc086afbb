/*
 * Shows one row of friend applications. Every ApplyItemRender slot is hidden first, then one slot
 * is shown and filled for each S_Friend in the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ApplyItem : EnhancedUI.ListItemBase
{
    public List<ApplyItemRender> Renders;

    public override void SetData(object objectData)
    {
        List<S_Friend> data = objectData as List<S_Friend>;
        foreach (var item in Renders)
        {
            item.gameObject.SetActive(false);
        }
        if (data != null)
        {
            // The list must not have more entries than Renders; four friends with three slots
            // would index out of range.
            for (int i = 0; i < data.Count; i++)
            {
                Renders[i].gameObject.SetActive(true);
                Renders[i].SetData(data[i]);
            }
        }
    }
}
