using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Downloads images (avatars, activity pictures) by url through WWW and sets them on an Image.
/// Finished downloads are kept by url, so a url is fetched once. The sprite is named after its url.
/// </summary>
public class AsyncImageDownload : MonoBehaviour
{
    public static AsyncImageDownload Instance;

    private readonly Dictionary<string, Sprite> _cache = new Dictionary<string, Sprite>();

    public static AsyncImageDownload CreateSingleton()
    {
        if (Instance == null)
        {
            GameObject go = new GameObject("AsyncImageDownload");
            DontDestroyOnLoad(go);
            Instance = go.AddComponent<AsyncImageDownload>();
        }
        return Instance;
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Sets the image of url on image once it is there. canApply, when given, is asked with the url
    /// just before the sprite is set: false drops it (the image now shows something else).
    /// useCache false fetches the url again even when it was fetched before.
    /// </summary>
    public void SetAsyncImage(string url, Image image, Func<string, bool> canApply = null, bool useCache = true)
    {
        if (string.IsNullOrEmpty(url) || image == null)
        {
            return;
        }
        Sprite sprite;
        if (useCache && _cache.TryGetValue(url, out sprite))
        {
            Apply(url, image, sprite, canApply);
            return;
        }
        StartCoroutine(Download(url, image, canApply));
    }

    private IEnumerator Download(string url, Image image, Func<string, bool> canApply)
    {
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(string.Format("AsyncImageDownload {0} failed: {1}", url, www.error));
            yield break;
        }
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(www.bytes);
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        sprite.name = url;
        _cache[url] = sprite;
        Apply(url, image, sprite, canApply);
    }

    private static void Apply(string url, Image image, Sprite sprite, Func<string, bool> canApply)
    {
        if (image == null)
        {
            return;
        }
        if (canApply != null && !canApply(url))
        {
            return;
        }
        image.sprite = sprite;
    }
}
