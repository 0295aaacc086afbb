/*
 * Runs the friends dialog, which has four tabs: friends with chat, blacklist, incoming applies and
 * add-by-UID. Switching tabs hides every panel, clears chat and selection, then fetches the tab's
 * social list. The JSON replies arrive through overridden callbacks, which deserialize them, drop
 * lists whose type does not match the open tab, and bind the rest into the FriendList or ApplyList
 * scrollers. Selection lives in _selectedFriendItem and _selectedUID and drives chat, detail,
 * track, blacklist and delete actions. Unread state is kept on S_Friend data and mirrored to red
 * dots, Global flags and MainPageControler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using EnhancedUI;
using SimpleJson;

public class FriendChat : DialogBase
{
    #region Enum
    /// <summary>
    /// Values 0 to 3 double as indices into TabButtons, so the buttons must be listed in this
    /// order. Invalide marks "no tab yet" so that the next assignment to CurrentTab counts as a
    /// change.
    /// </summary>
    public enum TabEnum
    {
        /// <summary>
        /// 无效
        /// </summary>
        Invalide = -1,

        /// <summary>
        /// 好友列表
        /// </summary>
        MyFriend = 0,

        /// <summary>
        /// 黑名单列表
        /// </summary>
        BlackList = 1,

        /// <summary>
        /// 请求列表
        /// </summary>
        ApplyList = 2,

        /// <summary>
        /// 添加好友列表
        /// </summary>
        AddFriend = 3,
    }
    #endregion

    public GameObject ApplyPanel;
    public GameObject FriendChatPanel;
    public GameObject BlackListPanel;
    public GameObject ChatPanel;
    public GameObject ApplyRedDot;
    public GameObject FriendRedDot;
    public GameObject AddFriendPenl;
    public EnhancedScroller FriendList;
    public Talking TalkingControler;
    public List<ToggleButton> TabButtons;
    public EnhancedScroller ApplyList;
    public InputField MessageInput;
    public InputField BlackListUID;
    public InputField SearchInput;
    public GameObject RemoveSearchContentButton;
    public GameObject SearchButton;

    public static FriendChat Instance;

    /// <summary>
    /// Reused scroller rows make this reference stale after every rebind, so RefreshData and tab
    /// switches null it.
    /// </summary>
    private FriendItem _selectedFriendItem;
    /// <summary>
    /// Kept beside _selectedFriendItem so that clicking the already selected friend again is
    /// ignored. ShowFriendDetail also requires it to match the row the scroller shows as selected.
    /// </summary>
    private int? _selectedUID;
    private TabEnum _currentTab = TabEnum.Invalide;
    /// <summary>
    /// Last list that the server delivered. Local search filters it and unread lookups walk it, and
    /// it is nulled while a new tab's list is pending.
    /// </summary>
    private S_SocialList _currentSocialList;

    private const float FriendItemHeight = 106;
    private const float ApplyItemHeight = 225;
    /// <summary>
    /// Column count handed to Utility.SpliteList when grouping applies for ApplyList, whose rows
    /// are ApplyItemHeight tall.
    /// </summary>
    private const int ColumnCountOfApplyItem = 3;

    public TabEnum CurrentTab
    {
        get { return _currentTab; }
        // Only a real change reloads, so assigning the current tab again does nothing. Callbacks
        // that must force a reload call RefreshCurrentTable directly.
        set
        {
            if (_currentTab != value)
            {
                MessageInput.text = string.Empty;
                RefreshCurrentTable(value);
            }
        }
    }

    /// <summary>
    /// Resets the whole dialog to the given tab. It unchecks all buttons, stores the tab before
    /// using it as a button index, empties both scrollers and hides all five panels. It then shows
    /// only that tab's panels and starts the list fetch, asking for the range 0 to int.MaxValue.
    /// _selectedUID survives here and is cleared only when RefreshData rebinds the list.
    /// </summary>
    private void RefreshCurrentTable(TabEnum currentTab)
    {
        foreach (var button in TabButtons)
        {
            button.IsChecked = false;
        }

        _currentTab = currentTab;

        FriendList.Reset();

        ApplyList.Reset();

        TabButtons[(int)_currentTab].IsChecked = true;

        ApplyPanel.SetActive(false);
        FriendChatPanel.SetActive(false);
        AddFriendPenl.SetActive(false);
        ChatPanel.SetActive(false);
        BlackListPanel.SetActive(false);

        TalkingControler.Clear();
        _selectedFriendItem = null;
        // Cleared so the search and unread handlers do not work on the previous tab's data until
        // the new list arrives.
        _currentSocialList = null;

        switch (_currentTab)
        {
            case TabEnum.MyFriend:
                FriendChatPanel.SetActive(true);
                ChatPanel.SetActive(true);
                Getsocial(0, int.MaxValue, FriendType.GoodFriend);
                break;
            case TabEnum.ApplyList:
                ApplyPanel.SetActive(true);
                Getsocial(0, int.MaxValue, FriendType.ApplyList);
                break;
            case TabEnum.BlackList:
                FriendChatPanel.SetActive(true);
                BlackListPanel.SetActive(true);
                Getsocial(0, int.MaxValue, FriendType.BlackList);
                break;
            // The add-friend tab fetches nothing. It only clears the UID box, so
            // onGetSocialListByType never handles this tab.
            case TabEnum.AddFriend:
                UIDInput.text = string.Empty;
                AddFriendPenl.SetActive(true);
                break;
            default:
                break;
        }
    }

    private void Start()
    {
        // FriendItem reads CurrentTab through this static reference whenever it is bound or
        // selected.
        Instance = this;

        Utility.ReportPlayerBehavior(121, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level
            ,(int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    protected override void OnCreate()
    {
        // The loading indicator is switched off at the end of onGetSocialListByType, once a list
        // for the open tab has arrived.
        IsShowCrazyLoading = true;
        // Works on reopen because OnDispose put _currentTab back to Invalide, so this always
        // counts as a change and fetches the friend list.
        CurrentTab = TabEnum.MyFriend;
        FriendList.itemSelected = OnFriendItemSelected;

        FriendRedDot.SetActive(Global.Instance.hasOfflineMessage);
        ApplyRedDot.SetActive(Global.Instance.hasNewSocial);
    }

    /// <summary>
    /// Scroller selection handler wired in OnCreate. On the friends tab it clears the chat, streams
    /// the friend's history as a coroutine and marks the conversation read. On other tabs it only
    /// records the selection, which FriendAction and the other buttons then use. Example: with A
    /// selected, clicking B sets A.IsSelected to false, which only restyles A, and then stores B
    /// and B's uid.
    /// </summary>
    private void OnFriendItemSelected(ListItemBase item)
    {
        var friendItem = item as FriendItem;
        if (friendItem == null)
        {
            return;
        }

        if (friendItem.FriendData == null)
        {
            return;
        }

        // 如果选中了本来想选中的，则退出
        if (_selectedUID != null && _selectedUID.Value == friendItem.FriendData.uid)
        {
            return;
        }

        if (_selectedFriendItem != null && _selectedFriendItem != friendItem)
        {
            _selectedFriendItem.IsSelected = false;
        }

        _selectedFriendItem = friendItem;
        _selectedUID = friendItem.FriendData.uid;

        if (CurrentTab == TabEnum.MyFriend && _selectedFriendItem != null)
        {
            TalkingControler.FriendAvatar = _selectedFriendItem.FriendData.avatar;
            TalkingControler.Clear();
            StartCoroutine(TalkingControler.Refresh(_selectedFriendItem.SocialID));

            //已读请求
            ReadMessageSocial(_selectedFriendItem.SocialID);
        }
    }

    public void OnFindButtonClick()
    {
    }

    protected override void OnDispose()
    {
        MessageInput.text = string.Empty;
        UIDInput.text = string.Empty;
        SearchInput.text = string.Empty;
        // Without this, reopening the dialog on the same tab would not trigger a reload in
        // OnCreate.
        _currentTab = TabEnum.Invalide;
        foreach (var button in TabButtons)
        {
            button.IsChecked = false;
        }
    }

    public void OnTabItemClicked(int tab)
    {
        CurrentTab = (TabEnum)tab;
    }

    #region IRequiredsocial
    /// <summary>
    /// Sends a friend request for the typed UID, and RequiredsocialCallBack shows the outcome.
    /// Non-numeric text fails TryParse, leaves uid at 0 and shows the invalid-UID message.
    /// </summary>
    public void OnAddFriendClick()
    {
        if (string.IsNullOrEmpty(UIDInput.text))
        {
            MessageBox.ShowDialog(Word.AddFriendUIDNull, MessageBox.StyleEnum.OK, null);
            return;
        }
        int uid = 0;
        if (!Int32.TryParse(UIDInput.text, out uid) && uid == 0)
        {
            MessageBox.ShowDialog(Word.InvalideUID, MessageBox.StyleEnum.OK, null);
            return;
        }
        Requiredsocial(uid);
    }

    /// <summary>
    /// The "error" field is read as text and converted to bool. On success the dialog closes once
    /// the message box is confirmed. Failure codes map to localized texts: 50005 and 4008 share the
    /// player-not-found text, and any other code is formatted into UNKNOWN_ERROR.
    /// </summary>
    protected override void RequiredsocialCallBack(JsonObject json)
    {
        bool error = Convert.ToBoolean(json["error"].ToString());
        if (!error)
        {
            MessageBox.ShowDialog(Word.AddFriendSuccess, MessageBox.StyleEnum.OK, (bool isok) =>
            {
                Close();
            });
        }
        else
        {
            int code = Convert.ToInt32(json["code"].ToString());
            string msg = null;
            switch (code)
            {
                case 50000: //已经发送过了
                    msg = Word.HAS_SOCIAL_ALREADY;
                    break;
                case 50002: //当前状态下不允许此操作
                    msg = Word.SOCIAL_STATUS_NO_ALLOW_THIS;
                    break;
                case 50004: //不能对自己进行该操作
                    msg = Word.YOU_CAN_NOT_OP_SELF;
                    break;
                case 50005: //找不到玩家
                    msg = Word.CAN_FIND_SUCH_PLAYER;
                    break;
                case 4008: //玩家不存在
                    msg = Word.CAN_FIND_SUCH_PLAYER;
                    break;
                case 50006: //已经被被动方 忽略 过了
                    msg = Word.HAVE_SOCIAL_IGNORE;
                    break;
                default:
                    msg = string.Format(Word.UNKNOWN_ERROR, code);
                    break;
            }
            MessageBox.ShowDialog(msg, MessageBox.StyleEnum.OK, null);
        }
    }
    #endregion

    #region IGetsocialByType
    /// <summary>
    /// 通过类型获取社交列表回调
    /// </summary>
    /// <param name="json"></param>
    protected override void onGetSocialListByType(JsonObject json)
    {
        Debug.Log(json.ToString());
        _currentSocialList = JsonConvert.DeserializeObject<S_SocialList>(json.ToString());
        if (_currentSocialList == null)
        {
            return;
        }

        if ((CurrentTab == TabEnum.MyFriend && _currentSocialList.type != 1)
            ||
            (CurrentTab == TabEnum.ApplyList && _currentSocialList.type != 0)
            ||
            (CurrentTab == TabEnum.BlackList && _currentSocialList.type != 2))
        {
            // type不对返回
            return;
        }

        switch (CurrentTab)
        {
            case TabEnum.MyFriend:

                if (_currentSocialList.socials.Count != 0)
                {
                    // 排序
                    _currentSocialList.socials.Sort();
                    // Pre-selects the first friend after sorting. When its row is bound,
                    // FriendItem.SetData copies this flag into IsSelected, whose setter calls
                    // ItemSelected for true.
                    _currentSocialList.socials[0].IsSelected = true;
                    RefreshData(_currentSocialList.socials);
                }
                break;
            case TabEnum.ApplyList:
                // Both the red dot and the main page badge follow whether any apply groups exist.
                // The main page call passes null for the friend flag, so only the apply state is
                // reported. An empty list leaves the scroller as Reset left it.
                var objects = Utility.SpliteList(_currentSocialList.socials, ColumnCountOfApplyItem);
                ApplyRedDot.SetActive(objects.Count != 0);
                ((MainPageControler)Camera.main.GetComponent(typeof(MainPageControler))).onSysSocialNotify(null, (objects.Count != 0));
                if (objects.Count != 0)
                {
                    ApplyList.Refresh(objects, ApplyItemHeight);
                }
                break;
            case TabEnum.BlackList:
                if (_currentSocialList.socials.Count != 0)
                {
                    RefreshData(_currentSocialList.socials);
                }
                break;
            default:
                break;
        }
        IsShowCrazyLoading = false;
    }

    public void OnRemoveSearchContentButtonClicked()
    {
        SearchInput.text = string.Empty;
        _selectedFriendItem = null;
        _selectedUID = null;
    }

    /// <summary>
    /// Server-side lookup by UID, also run from Update on Enter. It empties the visible list first
    /// so that only the reply from onSelectSocialPlayerByUid is shown.
    /// </summary>
    public void OnSearch()
    {
        if(string.IsNullOrEmpty(SearchInput.text)||CurrentTab!=TabEnum.MyFriend)
        {
            return;
        }
        var data = new List<S_Friend>();
        RefreshData(data);
       
        SelectSocialPlayerByUid(SearchInput.text);
    }
    

    /// <summary>
    /// Local filter over the last received list, using a case-sensitive substring match on the uid
    /// text or the nickname. Example: content "12" keeps uid 3120 and nickname "a12b" but drops uid
    /// 3021. Empty content restores the full list and hides the clear and search buttons.
    /// </summary>
    public void OnSearchValueChanged(string content)
    {
        var searchData = new List<S_Friend>();
        if (string.IsNullOrEmpty(content))
        {
            searchData = _currentSocialList.socials;
            RemoveSearchContentButton.SetActive(false);
            SearchButton.SetActive(false);
        }
        else
        {
            foreach (var item in _currentSocialList.socials)
            {
                if (item.uid.ToString().Contains(content) || item.nickname.Contains(content))
                {
                    searchData.Add(item);
                }
            }
            RemoveSearchContentButton.SetActive(true);
            SearchButton.SetActive(true);
        }
        RefreshData(searchData);
    }
    #endregion

    #region IReadMessagesocial
    protected override void ReadMessageSocialCallBack(JsonObject json)
    {
        Debug.Log(json.ToString());
        var basePacket = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        // Code 50003 is handled the same as success, so the unread flag is cleared in that case
        // too. While a tab's list is being fetched there is nothing to mark: the new list brings
        // the flags.
        if ((!basePacket.error || basePacket.code == 50003) && _currentSocialList != null)
        {
            string socialId = json["socialId"].ToString();
            // 如果在好友tab，需要刷新当前选中状态
            FriendItem item = GetVisiableFriendItem(socialId);
            if (item != null)
            {
                item.UnRead = false;
            }
            else
            {
                S_Friend social = GetSocialData(socialId);
                if (social != null)
                {
                    social.unRead = false;
                }
            }

            // Recomputed over the whole list rather than cleared. Example: if two friends were
            // unread and one is read, the other keeps the red dot, the Global flag and the main
            // page badge set.
            bool hasUnreadFriend = false;
            foreach (var obj in _currentSocialList.socials)
            {
                if (obj.unRead)
                {
                    hasUnreadFriend = true;
                    break;
                }
            }
            Global.Instance.hasOfflineMessage = hasUnreadFriend;
            ((MainPageControler)Camera.main.GetComponent(typeof(MainPageControler))).onSysSocialNotify(hasUnreadFriend, null);
            FriendRedDot.SetActive(hasUnreadFriend);
        }
    }
    #endregion

    #region IAcceptSocialsocial
    public void AgreeApply(S_Friend friend)
    {
        AcceptSocial(friend.socialId);
    }
    #endregion

    #region IRefusesocial
    public void RefuseApply(S_Friend friend)
    {
        Refusesocial(friend.socialId);
    }
    #endregion

    #region ApplyAll
    /// <summary>
    /// 同意全部请求
    /// </summary>
    public void AdreeAll()
    {
        AcceptSocial("*");
    }

    /// <summary>
    /// 拒绝全部请求
    /// </summary>
    public void RefusesAll()
    {
        Refusesocial("*");
    }

    /// <summary>
    /// Reloads only while the apply tab is open, which removes handled applies from the list.
    /// </summary>
    protected override void onAcceptSocialId(JsonObject json)
    {
        if (CurrentTab == TabEnum.ApplyList)
        {
            RefreshCurrentTable(CurrentTab);
        }
    }

    /// <summary>
    /// On the friends tab a full reload shows the change. On other tabs only the friend red dot and
    /// the main page badge are raised.
    /// </summary>
    protected override void onRequestSocialId(JsonObject json)
    {
        Debug.Log(json.ToString());
        if (CurrentTab == TabEnum.MyFriend)
        {
            RefreshCurrentTable(CurrentTab);
        }
        else
        {
            FriendRedDot.SetActive(true);
            ((MainPageControler)Camera.main.GetComponent(typeof(MainPageControler))).onSysSocialNotify(true, false);
        }
    }

    protected override void onRefuseSocialId(JsonObject json)
    {
        Debug.Log(json.ToString());
        // Reloads whatever tab is open. On the add-friend tab that only clears the UID box.
        RefreshCurrentTable(CurrentTab);
    }
    #endregion

    #region IRequiredSocialByUid
    /// <summary>
    /// 通过uid发送社交请求回调
    /// </summary>
    /// <param name="json"></param>
    protected override void onRequestSocialByUid(JsonObject json)
    {
        // The apply red dot is raised on every tab, and the list is reloaded only if the apply tab
        // is showing.
        ApplyRedDot.SetActive(true);

        if (CurrentTab == TabEnum.ApplyList)
        {
            RefreshCurrentTable(CurrentTab);
        }
    }

    #endregion

    #region ISocialMessage
    /// <summary>
    /// 发送消息
    /// </summary>
    public void SendMsg()
    {
        if (string.IsNullOrEmpty(MessageInput.text))
        {
            return;
        }
        if (_selectedFriendItem == null)
        {
            return;
        }
        SocialMessage(_selectedFriendItem.SocialID, MessageInput.text);
    }
    /// <summary>
    /// 发送消息回调
    /// </summary>
    /// <param name="json"></param>
    protected override void onSocialMessage(JsonObject json)
    {
        Debug.Log(json.ToString());

        if (CurrentTab != TabEnum.MyFriend)
        {
            return;
        }

        var chatHistory = JsonConvert.DeserializeObject<S_ChatHistory>(json.ToString());

        // 如果是当前选中的好友
        if (_selectedFriendItem != null && _selectedFriendItem.SocialID == chatHistory.socialId)
        {
            TalkingControler.AddMessage(chatHistory);
            ReadMessageSocial(chatHistory.socialId);
        }
        else
        {
            FriendItem item = GetVisiableFriendItem(chatHistory.socialId);
            if (item != null)
            {
                item.UnRead = true;
            }
            else
            {
                S_Friend social = GetSocialData(chatHistory.socialId);
                if (social != null)
                {
                    social.unRead = true;
                }
            }

            FriendRedDot.SetActive(true);
        }
    }

    protected override void onSocialInvitationMessage(JsonObject json)
    {
        Debug.Log(string.Format("onSocialInvitationMessage json :{0}", json.ToString()));
        // Invitations take the same path as plain messages, so they show up in the chat or as
        // unread.
        onSocialMessage(json);
    }

    /// <summary>
    /// 发送消息服务器回包回调
    /// </summary>
    /// <param name="json"></param>
    protected override void SocialMessageCallBack(JsonObject json)
    {
        Debug.Log(json.ToString());
        var baseMessage = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (!baseMessage.error)
        {
            var message = JsonConvert.DeserializeObject<S_ChatHistory>(json["message"].ToString());
            TalkingControler.AddMessage(message);
            MessageInput.text = string.Empty;
        }
        else
        {
            string msg = null;
            switch ((ServerErrorCode)baseMessage.code)
            {
                case ServerErrorCode.FA_ERROR_PARAMS:
                    msg = Word.FA_ERROR_PARAMSL;
                    break;
                case ServerErrorCode.HAVE_NO_SUCH_SOCIAL:
                    msg = Word.HAVE_NO_SUCH_SOCIAL;
                    break;
                case ServerErrorCode.SOCIAL_STATUS_NO_ALLOW_THIS:
                    msg = Word.SOCIAL_STATUS_NO_ALLOW_THIS;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    msg = baseMessage.msg;
                    break;
                case ServerErrorCode.YOU_VIP_LEVEL_TOO_LOW:
                    msg = Word.VIP_LEVEL_TOO_LOW_TO_TALK;
                    break;
                default:
                    msg = string.Format(Word.UNKNOWN_ERROR, baseMessage.code);
                    break;
            }
            MessageBox.ShowDialog(msg, MessageBox.StyleEnum.OK, null);
        }
    }
    #endregion

    #region Advance操作
    /// <summary>
    /// 获取当前选中的Item的UID
    /// </summary>
    /// <returns></returns>
    private int? GetSelectedFriendUID()
    {
        if (CurrentTab != TabEnum.MyFriend)
        {
            return null;
        }

        if (FriendList == null)
        {
            return null;
        }

        for (int i = 0; i < FriendList.listItemContainer.childCount; i++)
        {
            var child = FriendList.listItemContainer.GetChild(i);
            if (child == null)
            {
                continue;
            }

            var item = child.GetComponent<FriendItem>();
            if (item == null)
            {
                continue;
            }

            if (item.IsSelected && item.FriendData != null)
            {
                return item.FriendData.uid;
            }
        }

        return null;
    }

    /// <summary>
    /// 找到可见的FriendItem通过socialID
    /// </summary>
    /// <param name="socialID"></param>
    /// <returns>可见的FriendItem</returns>
    private FriendItem GetVisiableFriendItem(string socialID)
    {
        if (CurrentTab != TabEnum.MyFriend)
        {
            return null;
        }

        if (FriendList == null)
        {
            return null;
        }

        for (int i = 0; i < FriendList.listItemContainer.childCount; i++)
        {
            var item = FriendList.listItemContainer.GetChild(i).GetComponent<FriendItem>();
            if (item == null)
            {
                continue;
            }

            if (item.SocialID == socialID)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// 通过socialID获取数据
    /// </summary>
    /// <param name="socialID"></param>
    /// <returns></returns>
    private S_Friend GetSocialData(string socialID)
    {
        if (_currentSocialList == null)
        {
            return null;
        }

        foreach (var data in _currentSocialList.socials)
        {
            if (data.socialId == socialID)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// 将选中的玩家移出黑名单
    /// </summary>
    public void FriendAction()
    {
        if(_selectedFriendItem!=null)
        {
            RemoveIgnoreSocial(_selectedFriendItem.FriendData.socialId);
        }
    }
    #endregion

    #region ShowFriendDetail
    /// <summary>
    /// Opens the user-info dialog only when three things agree: the stored item, the row the
    /// scroller shows as selected, and _selectedUID. Parent is set to the friend dialog before this
    /// dialog closes.
    /// </summary>
    public void ShowFriendDetail()
    {
        // 已选择好友
        if (_selectedFriendItem == null)
        {
            return;
        }

        // 已经选择到好友选项卡
        if (CurrentTab != TabEnum.MyFriend)
        {
            return;
        }

        // 选择的是好友
        if (_selectedFriendItem.FriendData == null)
        {
            return;
        }

        // 选择一致
        var uid = GetSelectedFriendUID();
        if (uid != null && uid.Value == _selectedFriendItem.FriendData.uid)
        {
            if (_selectedUID != null && _selectedFriendItem.FriendData.uid == _selectedUID.Value)
            {
                Transform transform = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.UserInfo);

                transform.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.Friend;
                transform.GetComponent<UserInfo>().SetData(_selectedFriendItem.FriendData.uid, 0,false);

                Close();
            }
        }
    }
    #endregion

    #region FriendAction
    /// <summary>
    /// 在好友tab下点击加号操作
    /// </summary>
    public void Add2BlackList()
    {
        if (_selectedFriendItem == null)
        {
            return;
        }

        if (CurrentTab != TabEnum.MyFriend)
        {
            return;
        }

        // Blacklists by uid, not socialId. IgnoresocialCallBack reloads the current tab on
        // success.
        Ignoresocial(_selectedFriendItem.FriendData.uid);
    }
    #endregion

    #region IIgnoresocial
    /// <summary>
    /// Reloads only while the friends tab is open.
    /// </summary>
    protected override void onIgnoreSocial(JsonObject json)
    {
        if (CurrentTab != TabEnum.MyFriend)
        {
            return;
        }

        RefreshCurrentTable(CurrentTab);
    }
    #endregion

    #region IIgnoresocialCallBack
    /// <summary>
    /// Success reloads the open tab so that the moved player leaves its list. Each known error code
    /// maps to a localized text, CODE_APP_SERVER_ERROR_MSG shows the server's msg, and others use
    /// UNKNOWN_ERROR.
    /// </summary>
    protected override void IgnoresocialCallBack(JsonObject json)
    {
        var callbackPacket = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (!callbackPacket.error)
        {
            RefreshCurrentTable(CurrentTab);
        }
        else
        {
            string errorMessage = null;
            switch ((ServerErrorCode)callbackPacket.code)
            {
                case ServerErrorCode.PLAYER_NOT_EXIST:
                    errorMessage = Word.PLAYER_NOT_EXIST;
                    break;
                case ServerErrorCode.YOU_CAN_NOT_OP_SELF:
                    errorMessage = Word.BLACK_YOU_CAN_NOT_OP_SELF;
                    break;
                case ServerErrorCode.FA_ERROR_PARAMS:
                    errorMessage = Word.FA_ERROR_PARAMSL;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    errorMessage = callbackPacket.msg;
                    break;
                default:
                    errorMessage = string.Format(Word.UNKNOWN_ERROR, callbackPacket.code);
                    break;
            }
            MessageBox.ShowDialog(errorMessage, MessageBox.StyleEnum.OK, null);
        }
    }
    #endregion

    #region BlackListMoveUID2BlackList
    public void MoveUID2BlackList()
    {
        if (string.IsNullOrEmpty(BlackListUID.text))
        {
            return;
        }

        int uid;
        if (!Int32.TryParse(BlackListUID.text, out uid))
        {
            MessageBox.ShowDialog(Word.InvalideUID, MessageBox.StyleEnum.OK, null);
            return;
        }
        Ignoresocial(uid);

        // The field is cleared as soon as the request is sent, whatever the server later answers.
        BlackListUID.text = string.Empty;
    }
    #endregion

    #region Track
    /// <summary>
    /// 陪玩
    /// </summary>
    public void Track()
    {
        // A uid of 0 is treated as no player, so no request is sent.
        if (_selectedFriendItem != null
            && _selectedFriendItem.FriendData != null
            && _selectedFriendItem.FriendData.uid != 0)
        {
            CheckSocialCanTrack(_selectedFriendItem.FriendData.uid);
        }
    }
    protected override void CheckSocialCanTrackCallBack(JsonObject json)
    {
        //跳转至游戏
        S_CallBackPacketHeader baseBody = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (baseBody.error)
        {
            // Starts as UNKNOWN_ERROR so that codes without a case keep it.
            // FA_CAN_NOT_ENTER_PRIVATE_ROOM reuses the no-session text.
            string msg = string.Format(Word.UNKNOWN_ERROR, baseBody.code);
            switch ((ServerErrorCode)baseBody.code)
            {
                case ServerErrorCode.PLAYER_NOT_LOGIN:
                    msg = Word.TRACK_PLAYER_NOT_LOGIN;
                    break;
                case ServerErrorCode.FA_HAVE_NO_TC_ID_IN_SESSION:
                    msg = Word.TRACK_FA_HAVE_NO_TC_ID_IN_SESSION;
                    break;
                case ServerErrorCode.FA_CAN_NOT_ENTER_PRIVATE_ROOM:
                    msg = Word.TRACK_FA_HAVE_NO_TC_ID_IN_SESSION;
                    break;
                case ServerErrorCode.FA_CAN_NOT_ENTER_ROOM:
                    msg = Word.TRACK_FA_CAN_NOT_ENTER_ROOM;
                    break;
                case ServerErrorCode.FA_CAN_NOT_ENTER_RANK_ROOM:
                    msg = Word.FA_CAN_NOT_ENTER_RANK_ROOM;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    msg = baseBody.msg;
                    break;
            }
            MessageBox.ShowDialog(msg, MessageBox.StyleEnum.OK, null);
        }
        else
        {
            // The uid is read from the selection when the reply arrives. The context is stored in
            // Global before this dialog closes and the loading scene starts.
            GameContext context = new GameContext();
            context.TrackUID = _selectedFriendItem.FriendData.uid;
            Global.Instance.Context = context;
            Close();
            SceneControler.Go2GameLoading();
        }
    }
    #endregion

    #region RemoveIgnoreSocialCallBack
    /// <summary>
    /// Uses the same pattern as IgnoresocialCallBack, with a different set of error codes.
    /// </summary>
    protected override void RemoveIgnoreSocialCallBack(JsonObject json)
    {
        var callbackPacket = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (!callbackPacket.error)
        {
            RefreshCurrentTable(CurrentTab);
        }
        else
        {
            string errorMessage = null;
            switch ((ServerErrorCode)callbackPacket.code)
            {
                case ServerErrorCode.HAVE_NO_SUCH_SOCIAL:
                    errorMessage = Word.HAVE_NO_SUCH_SOCIAL;
                    break;
                case ServerErrorCode.SOCIAL_STATUS_NO_ALLOW_THIS:
                    errorMessage = Word.BLACK_YOU_CAN_NOT_OP_SELF;
                    break;
                case ServerErrorCode.FA_ERROR_PARAMS:
                    errorMessage = Word.FA_ERROR_PARAMSL;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    errorMessage = callbackPacket.msg;
                    break;
                default:
                    errorMessage = string.Format(Word.UNKNOWN_ERROR, callbackPacket.code);
                    break;
            }
            MessageBox.ShowDialog(errorMessage, MessageBox.StyleEnum.OK, null);
        }
    }
    #endregion

    #region DeleteFriendCallBack
    /// <summary>
    /// The selection is read when OK is pressed, not when the button is clicked. The reply goes to
    /// RelievesocialCallBack.
    /// </summary>
    public void DeleteFriend()
    {
        MessageBox.ShowDialog(Word.DeleteFriendConfirm, MessageBox.StyleEnum.OKCancel, (isok) =>
        {
            if (isok)
            {
                Relievesocial(_selectedFriendItem.FriendData.socialId);
            }
        });
    }

    protected override void RelievesocialCallBack(JsonObject json)
    {
        var callbackPacket = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (!callbackPacket.error)
        {
            RefreshCurrentTable(CurrentTab);
        }
        else
        {
            string errorMessage = null;
            switch ((ServerErrorCode)callbackPacket.code)
            {
                case ServerErrorCode.HAVE_NO_SUCH_SOCIAL:
                    errorMessage = Word.HAVE_NO_SUCH_SOCIAL;
                    break;
                case ServerErrorCode.SOCIAL_STATUS_NO_ALLOW_THIS:
                    errorMessage = Word.BLACK_YOU_CAN_NOT_OP_SELF;
                    break;
                case ServerErrorCode.FA_ERROR_PARAMS:
                    errorMessage = Word.FA_ERROR_PARAMSL;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    errorMessage = callbackPacket.msg;
                    break;
                default:
                    errorMessage = string.Format(Word.UNKNOWN_ERROR, callbackPacket.code);
                    break;
            }
            MessageBox.ShowDialog(errorMessage, MessageBox.StyleEnum.OK, null);
        }
    }

    /// <summary>
    /// Reloads only while the friends tab is open.
    /// </summary>
    protected override void onRelieveSocialId(JsonObject json)
    {
        if (CurrentTab == TabEnum.MyFriend)
        {
            RefreshCurrentTable(CurrentTab);
        }
    }
    #endregion

    #region SelectSocialPlayerByUid
    /// <summary>
    /// 通过uid搜索社交玩家回调
    /// </summary>
    /// <param name="json"></param>
    protected override void onSelectSocialPlayerByUid(JsonObject json)
    {
        Debug.Log(json.ToString());
        var searchData = new List<S_Friend>();
        var socialInfo = JsonConvert.DeserializeObject<S_SocialInfo>(json.ToString());
        if (socialInfo != null)
        {
            var friend = new S_Friend();
            friend.socialId = socialInfo.socialId;
            friend.uid = socialInfo.playerInfo.uid;
            friend.nickname = socialInfo.playerInfo.nickname;
            friend.sex = socialInfo.playerInfo.sex;
            friend.avatar = socialInfo.playerInfo.avatar;
            friend.vip = socialInfo.playerInfo.vip_level;
            searchData.Add(friend);
            RefreshData(searchData);
        }
    }
    #endregion

    #region TrackFriend
    public void GoToPrivateCompetitive(string roomNumber)
    {
        CheckPrivateEnter(roomNumber);
    }

    /// <summary>
    /// roomNumber comes back with the reply and is stored in Global only on success, before the
    /// loading scene starts. The message starts as UNKNOWN_ERROR so the default case keeps it.
    /// </summary>
    protected override void OnCheckPrivateEnterCallBack(JsonObject json, string roomNumber)
    {
        var callbackPacket = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (callbackPacket.error)
        {
            string errorMessage = string.Format(Word.UNKNOWN_ERROR, callbackPacket.code);
            switch ((ServerErrorCode)callbackPacket.code)
            {
                case ServerErrorCode.FA_HAVE_NO_PRIVATE_ROOM:
                    errorMessage = Word.FA_HAVE_NO_PRIVATE_ROOM;
                    break;
                case ServerErrorCode.FA_USER_NOT_EXIST:
                    errorMessage = Word.FA_USER_NOT_EXIST;
                    break;
                case ServerErrorCode.FA_CAN_NOT_ENTER_ROOM:
                    errorMessage = Word.FA_CAN_NOT_ENTER_ROOM;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    errorMessage = callbackPacket.msg;
                    break;
				case ServerErrorCode.FA_MONEY_TOO_LESS:
					errorMessage = Word.TooPoorOnGold;
					break;
                default:
                    break;
            }
            MessageBox.ShowDialog(errorMessage, MessageBox.StyleEnum.OK, null);
        }
        else
        {
            Global.Instance.EnterPrivateRoomTableID = roomNumber;
            SceneControler.Go2GameLoading();
        }
    }
    #endregion

    #region UIDInput
    /// <summary>
    /// Add-friend UID box, read by OnAddFriendClick and cleared on tab switch and dispose.
    /// </summary>
    public InputField UIDInput;

    #endregion

    #region helper
    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="data">数据</param>
    private void RefreshData(List<S_Friend> data)
    {
        _selectedUID = null;
        _selectedFriendItem = null;
        FriendList.Refresh(Utility.ToObjects(data), FriendItemHeight);
    }
    /// <summary>
    /// Polls the Enter key every frame. OnSearch itself ignores empty text and tabs other than
    /// friends.
    /// </summary>
    private void Update()
    {
        if(Utility.IsPressedEnterKey)
        {
            OnSearch();
        }
    }
    #endregion
}
