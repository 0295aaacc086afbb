/*
 * Displays one friend application, with name and avatar, and sends agree or refuse clicks to
 * FriendChat with the stored friend.
 */
using UnityEngine;
using UnityEngine.UI;


public class ApplyItemRender : MonoBehaviour
{
    public Image Avatar;
    public Text Name;
    public Image Sex;
    private S_Friend _firend;
    public void SetData(S_Friend friend)
    {
        // A null friend leaves the earlier name, avatar and stored friend in place.
        if (friend == null)
        {
            return;
        }
        _firend = friend;
        this.Name.text = friend.nickname;
        // The lambda reads _firend when it runs, not when it is created, so it compares the url
        // with the avatar of whichever friend is held at that moment.
        AsyncImageDownload.CreateSingleton().SetAsyncImage(friend.avatar, this.Avatar, (string url) => { return url == _firend.avatar; }, true);
    }
    public void OnAgreeButtonClicked()
    {
        FriendChat.Instance.AgreeApply(_firend);
    }
    public void OnRefuseButtonClicked()
    {
        FriendChat.Instance.RefuseApply(_firend);
    }
}
