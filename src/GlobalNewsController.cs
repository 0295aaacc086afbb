using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The news marquee of the main page: news (S_GlobalNews) show in NewsText one after another, each
/// for its displayTime (ms), then the marquee hides until the next news.
/// </summary>
public class GlobalNewsController : MonoBehaviour
{
    public static GlobalNewsController Instance;

    public Text NewsText;
    public GameObject Content;

    private readonly Queue<S_GlobalNews> _news = new Queue<S_GlobalNews>();
    private Coroutine _showing;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Starts the marquee afresh on entering the main page; unread mail is its first news.
    /// </summary>
    public void InitNews()
    {
        _news.Clear();
        if (_showing != null)
        {
            StopCoroutine(_showing);
            _showing = null;
        }
        if (Content != null)
        {
            Content.SetActive(false);
        }
        if (Global.Instance.UnReadMailCount > 0)
        {
            _news.Enqueue(new S_GlobalNews { text = Word.GlobalNewsMailNotice, displayTime = 3000, icon = 1 });
        }
        if (_news.Count > 0)
        {
            _showing = StartCoroutine(ShowNews());
        }
    }

    private IEnumerator ShowNews()
    {
        while (_news.Count > 0)
        {
            S_GlobalNews news = _news.Dequeue();
            if (Content != null)
            {
                Content.SetActive(true);
            }
            if (NewsText != null)
            {
                NewsText.text = news.text;
            }
            yield return new WaitForSeconds(news.displayTime / 1000f);
        }
        if (Content != null)
        {
            Content.SetActive(false);
        }
        _showing = null;
    }
}
