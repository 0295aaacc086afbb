using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The horn banner: pushed messages wait in a queue and show in MessageText one after another,
/// ShowSeconds each; when the queue is empty the banner is disposed (hidden).
/// </summary>
public class LoudSpeaker : MonoBehaviour
{
    public static LoudSpeaker Instance;

    public Text MessageText;
    public float ShowSeconds = 6f;

    private readonly Queue<string> _messages = new Queue<string>();
    private bool _isShowing;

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

    void OnDisable()
    {
        _isShowing = false;
    }

    public void SetPosition(Vector3 position)
    {
        transform.localPosition = position;
    }

    public virtual void PushMessage(string message)
    {
        _messages.Enqueue(message);
        if (!_isShowing)
        {
            gameObject.SetActive(true);
            _isShowing = true;
            StartCoroutine(ShowMessages());
        }
    }

    private IEnumerator ShowMessages()
    {
        while (_messages.Count > 0)
        {
            string message = _messages.Dequeue();
            if (MessageText != null)
            {
                MessageText.gameObject.SetActive(true);
                MessageText.text = message;
            }
            yield return new WaitForSeconds(ShowSeconds);
        }
        _isShowing = false;
        Dispose();
    }

    /// <summary>
    /// Hides the text; the component stays so later messages can still be pushed.
    /// </summary>
    protected virtual void Dispose()
    {
        if (MessageText != null)
        {
            MessageText.text = string.Empty;
            MessageText.gameObject.SetActive(false);
        }
    }
}
