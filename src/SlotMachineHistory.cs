using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot-machine strip of recent results.
/// Shows the latest result ids as icons, newest last; also keeps the marquee index of the last
/// prize, where the next spin starts.
/// </summary>
public class SlotMachineHistory : MonoBehaviour
{
    public List<Image> HistoryImages = new List<Image>();
    /// <summary>
    /// Icon of each result id.
    /// </summary>
    public List<Sprite> ItemSprites = new List<Sprite>();

    private const int MaxHistoryCount = 10;

    private List<int> _history = new List<int>();

    public int PreRewardIndex { get; set; }

    public void SetData(List<int> outCome)
    {
        _history = outCome == null ? new List<int>() : new List<int>(outCome);
        Refresh();
    }

    public void AddNewHistory(int id)
    {
        _history.Add(id);
        Refresh();
    }

    private void Refresh()
    {
        if (_history.Count > MaxHistoryCount)
        {
            _history.RemoveRange(0, _history.Count - MaxHistoryCount);
        }
        // The newest results fill the last slots; earlier slots stay hidden.
        int offset = HistoryImages.Count - _history.Count;
        for (int i = 0; i < HistoryImages.Count; i++)
        {
            int index = i - offset;
            bool visible = index >= 0 && index < _history.Count;
            HistoryImages[i].gameObject.SetActive(visible);
            if (visible && _history[index] >= 0 && _history[index] < ItemSprites.Count)
            {
                HistoryImages[i].sprite = ItemSprites[_history[index]];
            }
        }
    }
}
