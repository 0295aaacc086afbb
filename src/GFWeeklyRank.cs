using System.Collections.Generic;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Weekly gold-finger score ranking panel: the list (GFWeeklyRankItem rows), the player's own rank,
/// score and the pool.
/// </summary>
public class GFWeeklyRank : MonoBehaviour
{
    public EnhancedScroller ListBox;
    public Text SelfRankText;
    public Text SelfScoreText;
    public Text PoolText;
    public float ItemHeight = 80f;

    public void SetData(S_GFScoreList data)
    {
        ListBox.Reset();
        if (data == null)
            return;
        SelfRankText.text = data.rank > 0 ? data.rank.ToString() : Word.BullFightNoRank;
        SelfScoreText.text = data.score.ToString();
        PoolText.text = Utility.ConvertNumber2String(data.pool);
        List<S_GFScoreListItem> list = data.list ?? new List<S_GFScoreListItem>();
        // The row shows index + 1 as the rank, so index follows the list order.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].index = i;
        }
        ListBox.Refresh(Utility.ToObjects<S_GFScoreListItem>(list), ItemHeight);
    }

    public void OnCloseButtonClicked()
    {
        gameObject.SetActive(false);
    }
}
