/*
 * Plain holders for a paged friend list whose entries sort unread-first, and a chat line wrapper
 * that reads its text and sender from an S_ChatHistory.
 */
using System;
using System.Collections.Generic;

public class S_Friend : IComparable {
    public bool IsSelected {
        get;
        set;
    }
    public string socialId;
    public int uid;
    public bool unRead;
    public bool online;
    public bool table;
    public string nickname;
    public int sex;
    public string avatar;
    public int vip;
    public bool hasInvited;

    /// <summary>
    /// 
    /// 对象比较
    /// 
    /// </summary>
    public int CompareTo(object obj) {
        // A null argument or one that is not a friend gives 0. Matching unRead flags also give 0.
        // When this entry is unread and the friend is read the result is -1, and when this entry
        // is read and the friend is unread it is 1.
        S_Friend friend = obj as S_Friend;

        if (friend == null) {
            return 0;
        }

        // 都有新消息
        if (friend.unRead && unRead) {
            return 0;
        }
        else if (!friend.unRead && !unRead) {
            return 0;
        }

        // 自己有新消息排前面
        if (!friend.unRead && unRead) {
            return -1;
        }

        //对方有新消息，自己排后面
        return 1;
    }
}

public class S_SocialList
{
    public int pageTotal;
    public int itemTotal;
    public int currPage;
    public int type;
    public List<S_Friend> socials;
}

/// <summary>
/// Wraps one chat message. Width, Height and Avatar are set from outside, and the text comes from
/// the wrapped message.
/// </summary>
public class C_TalkItemData {
    S_ChatHistory _message;

    public C_TalkItemData(S_ChatHistory message) {
        _message = message;
    }

    public float Width;
    public float Height;
    public string Avatar;

    public string ContentText {
        get {
            return _message.msg;
        }
    }

    /// <summary>
    /// Compares the message source with Global.Instance.UID on every read.
    /// </summary>
    public bool IsSelf {
        get {
            return _message.source == Global.Instance.UID;
        }
    }
}
