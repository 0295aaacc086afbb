using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chat view with one friend: keeps each conversation's messages (by socialId) and shows the
/// selected one.
/// </summary>
public class Talking : MonoBehaviour
{
    public GameObject SelfMessagePrefab;
    public GameObject FriendMessagePrefab;
    public Transform MessageParent;
    public ScrollRect ScrollView;

    /// <summary>
    /// The server sends no history, so messages seen this session are kept here per conversation.
    /// </summary>
    private static readonly Dictionary<string, List<S_ChatHistory>> _histories = new Dictionary<string, List<S_ChatHistory>>();

    private string _socialId;
    private string _friendAvatar;

    public string FriendAvatar
    {
        set { _friendAvatar = value; }
    }

    public void Clear()
    {
        _socialId = null;
        for (int i = 0; i < MessageParent.childCount; i++)
        {
            Destroy(MessageParent.GetChild(i).gameObject);
        }
    }

    public IEnumerator Refresh(string socialId)
    {
        _socialId = socialId;
        List<S_ChatHistory> history;
        if (socialId != null && _histories.TryGetValue(socialId, out history))
        {
            foreach (S_ChatHistory message in history)
            {
                ShowMessage(message);
            }
        }
        // Layout settles in the next frame; then the newest message is scrolled into view.
        yield return null;
        ScrollToBottom();
    }

    public void AddMessage(S_ChatHistory message)
    {
        if (message == null || message.socialId == null)
            return;
        List<S_ChatHistory> history;
        if (!_histories.TryGetValue(message.socialId, out history))
        {
            history = new List<S_ChatHistory>();
            _histories[message.socialId] = history;
        }
        history.Add(message);
        if (message.socialId == _socialId)
        {
            ShowMessage(message);
            ScrollToBottom();
        }
    }

    /// <summary>
    /// source is the sender's uid: the player's own messages use the self bubble.
    /// </summary>
    private void ShowMessage(S_ChatHistory message)
    {
        bool isSelf = message.source == Global.Instance.UID;
        GameObject prefab = isSelf ? SelfMessagePrefab : FriendMessagePrefab;
        if (prefab == null)
            return;
        GameObject go = Instantiate(prefab);
        go.transform.SetParent(MessageParent, false);
        Text text = go.GetComponentInChildren<Text>();
        if (text != null)
            text.text = message.msg;
        Image avatar = go.GetComponentInChildren<Image>();
        string url = isSelf ? Global.Instance.PlayerInfo.avatar : _friendAvatar;
        if (avatar != null && !string.IsNullOrEmpty(url))
            AsyncImageDownload.CreateSingleton().SetAsyncImage(url, avatar, null, true);
    }

    private void ScrollToBottom()
    {
        if (ScrollView != null && ScrollView.verticalScrollbar != null)
            ScrollView.verticalScrollbar.value = 0;
    }
}
