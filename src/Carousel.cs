using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Banner carousel of the main page: shows one child at a time and turns to the next every Interval
/// seconds.
/// </summary>
public class Carousel : MonoBehaviour
{
    public float Interval = 4f;

    private readonly List<RectTransform> _items = new List<RectTransform>();
    private int _currentIndex = -1;
    private float _elapsed;

    /// <summary>
    /// Index of the banner shown, -1 with none.
    /// </summary>
    public int CurrentIndex
    {
        get { return _currentIndex; }
    }

    public void AddChild(RectTransform item)
    {
        if (item == null)
            return;
        item.SetParent(transform, false);
        _items.Add(item);
        if (_currentIndex < 0)
            Show(0);
        else
            item.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (_items.Count < 2)
            return;
        _elapsed += Time.deltaTime;
        if (_elapsed >= Interval)
            Show((_currentIndex + 1) % _items.Count);
    }

    private void Show(int index)
    {
        _elapsed = 0;
        _currentIndex = index;
        for (int i = 0; i < _items.Count; i++)
        {
            if (_items[i] != null)
                _items[i].gameObject.SetActive(i == index);
        }
    }
}
