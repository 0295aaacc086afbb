/*
 * Lists the player's friends and sends them invitations tagged with RoomID, one at a time from a
 * row or all together. OnCreate asks for the whole good-friend list. onGetSocialListByType keeps
 * the reply in _currentSocialList, which the invite-all button reads later, and fills the
 * scroller. Invitation replies that carry an error are turned into a message box. Successful
 * replies change nothing here.
 */
using UnityEngine;
using EnhancedUI;
using SimpleJson;
using Newtonsoft.Json;

public class InviteFriends : DialogBase
{
    public string RoomID; //用来当作信息邀请的场景的标识
    public EnhancedScroller ListBox;
    private S_SocialList _currentSocialList = null;

    protected override void OnCreate()
    {
        // Offset 0 with int.MaxValue as the count asks for every friend in one page.
        Getsocial(0, int.MaxValue, FriendType.GoodFriend);
    }

    protected override void onGetSocialListByType(JsonObject json)
    {
        //debug 数据
        Debug.Log(json.ToString());

        // Kept in a field because OnClickInviteAllFriend walks this same list and marks its
        // entries as invited.
        _currentSocialList = JsonConvert.DeserializeObject<S_SocialList>(json.ToString());
        if (_currentSocialList != null && _currentSocialList.socials != null)
        {
            // 100 is the height passed for each friend row.
            ListBox.Refresh(Utility.ToObjects<S_Friend>(_currentSocialList.socials), 100.0f);
        }
    }

    protected override void OnSocialInvitationMessageCallBack(JsonObject json)
    {
        //debug 数据
        Debug.Log(json.ToString());

        S_CallBackPacketHeader reply = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (reply.error)
        {
            string alert = null;
            switch (reply.code)
            {
                case (int)ServerErrorCode.FA_ERROR_PARAMS:
                    alert = Word.FA_ERROR_PARAMSL;
                    break;
                case (int)ServerErrorCode.HAVE_NO_SUCH_SOCIAL:
                    alert = Word.HAVE_NO_SUCH_SOCIAL;
                    break;
                case (int)ServerErrorCode.SOCIAL_STATUS_NO_ALLOW_THIS:
                    alert = Word.SOCIAL_STATUS_NO_ALLOW_THIS;
                    break;
                // For this code the server's own msg text is shown instead of a local word. Any
                // unlisted code is formatted into UNKNOWN_ERROR, e.g. code 7 ends up inside that
                // template.
                case (int)ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    alert = reply.msg;
                    break;
                default:
                    alert = string.Format(Word.UNKNOWN_ERROR, reply.code);
                    break;
            }
            MessageBox.ShowDialog(alert, MessageBox.StyleEnum.OK, null);
        }
    }

    protected override void OnDispose()
    {
    }

    public void OnReturnGameClicked()
    {
        Close();
    }

    public void OnClickInviteAllFriend()
    {
        if (_currentSocialList != null && _currentSocialList.socials != null)
        {
            // One request is sent per friend, including friends already invited from their own
            // row.
            foreach (S_Friend item in _currentSocialList.socials)
            {
                SocialInvitationMessage(item.socialId, RoomID);
            }
            foreach (S_Friend item in _currentSocialList.socials)
            {
                item.hasInvited = true;
            }
            // The refresh makes every row run SetData again, so all buttons turn gray from the
            // updated hasInvited flags.
            ListBox.Refresh(Utility.ToObjects<S_Friend>(_currentSocialList.socials), 100.0f);
        }
    }

    /// <summary>
    /// Called by InviteFriendItem rows. A null friend sends nothing.
    /// </summary>
    public void OnInviteButtonClicked(S_Friend friend) {
        if (friend != null)
        {
            SocialInvitationMessage(friend.socialId, RoomID);
        }
    }
}
