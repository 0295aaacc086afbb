using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The center-war live ranking of the round's strongest players.
/// One row a player: nickname and share of the round total. Null clears every row.
/// </summary>
public class CenterWarForceRank : MonoBehaviour
{
    public List<Text> NickNameTexts = new List<Text>();
    public List<Text> PercentTexts = new List<Text>();

    public void SetData(List<S_CenterWarRankArrayItem> rankArray)
    {
        for (int i = 0; i < NickNameTexts.Count; i++)
        {
            S_CenterWarRankArrayItem item = (rankArray != null && i < rankArray.Count) ? rankArray[i] : null;
            NickNameTexts[i].text = item == null ? string.Empty : item.nickname;
            if (i < PercentTexts.Count)
            {
                PercentTexts[i].text = (item == null || item.totle <= 0) ? string.Empty : string.Format("{0}", Utility.ConvertDouble2Percent((float)item.coin / item.totle));
            }
        }
    }
}
