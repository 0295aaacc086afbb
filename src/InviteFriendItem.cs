/*
 * Fills one row of the friend invite list from an S_Friend and sends that friend's invitation
 * through the InviteFriends dialog found above it in the hierarchy. The row's button is disabled
 * and grayed whenever hasInvited is set.
 */
using UnityEngine;
using EnhancedUI;
using UnityEngine.UI;

public class InviteFriendItem : ListItemBase
{
    public Image Avatar;
    public Text NickNameText;
    public Text UIDText;
    private S_Friend friendData = null;
    public Material DefaultGray;
    public Button ActionButton;

    public override void SetData(System.Object objectData)
    {
        friendData = objectData as S_Friend;
        if (friendData != null)
        {
            // The predicate is true only while this row's friend still has the requested url,
            // since rows are refilled with other friends.
            AsyncImageDownload.CreateSingleton().SetAsyncImage(friendData.avatar, Avatar, (url) => {
                return friendData.avatar == url;
            }, true);
            NickNameText.text = friendData.nickname;
            UIDText.text = friendData.uid.ToString();
            ActionButton.enabled = !friendData.hasInvited;
            ActionButton.GetComponent<Image>().material = !friendData.hasInvited ? null : DefaultGray;
        }
    }

    public void OnInvertButtonClicked()
    {
        InviteFriends component = VisualTreeHelper.FindParent<InviteFriends>(transform);
        if (component != null) {
            component.OnInviteButtonClicked(friendData);
        }
        // Set even without a parent dialog, so a later SetData keeps the button gray.
        friendData.hasInvited = true;
        ActionButton.enabled = false;
        ActionButton.GetComponent<Image>().material = DefaultGray;
    }
}
