/*
 * Friend action popup. Each button calls one FriendChat.Instance method and then despawns this
 * popup through DialogFactory.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendAction : MonoBehaviour 
{
    public void Close()
    {
        DialogFactory.Instance.DeSpwan(transform);
    }

    /// <summary>
    /// The FriendChat methods take no arguments, so FriendChat itself decides which friend they act
    /// on.
    /// </summary>
    public void ShowFriendDetail()
    {
        FriendChat.Instance.ShowFriendDetail();
        Close();
    }

    public void Add2BlackList()
    {
        FriendChat.Instance.Add2BlackList();
        Close();
    }

    public void DeleteFriend()
    {
        FriendChat.Instance.DeleteFriend();
        Close();
    }

    public void Track()
    {
        FriendChat.Instance.Track();
        Close();
    }
}
