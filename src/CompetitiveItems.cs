/*
 * Stores one entry's open-time list, shows it as text when the list is non-empty, and
 * CheckCanEnter returns true only when a non-empty list was stored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompetitiveItems : MonoBehaviour
{
    public Text OpenTimeText;
    List<S_PVPTime> _openTime;

    public void SetData(S_OpenConfigItem data)
    {
        _openTime = data.openTime;
        if (data.openTime != null && data.openTime.Count > 0)
        {
            OpenTimeText.text = Utility.GetOpenTime(data.openTime);
        }
    }

    public bool CheckCanEnter()
    {
        if (_openTime == null || _openTime.Count == 0) return false;
        return true;
    }
}
