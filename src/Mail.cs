/*
 * Runs the mail dialog: a list of S_MailItem headers in an EnhancedScroller, a detail pane for the
 * selected mail, and buttons to claim attachments or delete one or all mails. Server replies
 * arrive through the overridden handlers onGetMailList, onGetMailItem, onDelMail, onDelAllMails
 * and OnReadMailItem. Each handler edits the shared _mailItems list, then refreshes the scroller
 * and calls RefreshButtonState. The selection is held twice, as the MailHeader view and as its
 * S_MailItem data flag, so MailHeader.SetData can restore the selected look when rows are bound
 * again. OnCreate publishes the static Instance that MailDetal and MailItem call into, and
 * OnDispose hands the unread count to MainPageControler.
 */
using System.Collections.Generic;
using EnhancedUI;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Mail : DialogBase
{
    /// <summary>
    /// Set by OnCreate so other mail views can reach the open dialog.
    /// </summary>
    public static Mail Instance = null;
    public EnhancedUI.EnhancedScroller Scroller;
    public Transform AttachmentList;
    public Transform TitleContainer;
    public Text From;
    public Text EffectiveTime;
    public HyperlinkText Detail;
    public GameObject RightArea;
    /// <summary>
    /// Page numbers copied from the last mail-list reply.
    /// </summary>
    public int TotlePage = 0;
    public int CurrentPage = 0;
    /// <summary>
    /// Row height passed to every Reload and Refresh of the scroller.
    /// </summary>
    private const float ItemHeight = 94f;
    private List<S_MailItem> _mailItems;
    public GameObject AttachmentPrefab;
    public GameObject GetOneButton;
    public GameObject DelOneButton;

    /// <summary>
    /// True shows the single claim button and hides the single delete button; false does the
    /// reverse. ShowDetail sets it true only when the shown mail has unclaimed attachments.
    /// </summary>
    public bool IsGet
    {
        get
        {
            return _isGet;
        }
        set
        {
            _isGet = value;
            GetOneButton.SetActive(value);
            DelOneButton.SetActive(!value);
        }
    }
    public GameObject DeleteAllButton;
    public GameObject ReceiveAllButton;
    public GameObject GetOrDeleteButton;

    private bool _isGet;
    private MailHeader _selectedItem;

    private S_MailItem _selectedItemData;

    private void Start()
    {
        Scroller.itemSelected = OnSelectChanged;

        // Behavior report code 126, sent with UID, VIP level, energy cast to int, and level.
        Utility.ReportPlayerBehavior(126, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    protected override void OnCreate()
    {
        InitMail();
        Instance = this;
        // The loading flag stays on until onGetMailList clears it.
        IsShowCrazyLoading = true;
    }

    private void InitMail()
    {
        // Resets the selection and hides all action buttons before requesting page 0; the reply
        // then rebuilds the list.
        _selectedItem = null;
        _selectedItemData = null;
        DeleteAllButton.SetActive(false);
        ReceiveAllButton.SetActive(false);
        GetOrDeleteButton.SetActive(false);
        ClearDetail();
        GetMailList(0);
        TotlePage = 0;
        CurrentPage = 0;
    }


    protected override void OnDispose()
    {
        Debug.Log("OnDispose");
        Scroller.Reset();
        GetComponent<DialogOpenAnimation>().End();
        ClearDetail();
        Debug.Log("ClearDetail");
        // Passes GetUnReadMailCount's result (0 or 1) to the MainPageControler on the main camera.
        Camera.main.GetComponent<MainPageControler>().UnReadMailCount = GetUnReadMailCount();
        Debug.Log("end");
    }

    private void OnSelectChanged(ListItemBase selectedItem)
    {
        // The old header and the old data are both unmarked before the new pick is marked, so only
        // one mail reads as selected.
        if (_selectedItem != null)
        {
            _selectedItem.IsSelected = false;
        }

        if (_selectedItemData != null)
        {
            _selectedItemData.IsSelected = false;
        }

        _selectedItem = selectedItem as MailHeader;
        _selectedItem.IsSelected = true;
        _selectedItemData = _selectedItem.ItemData;
        ShowDetail(_selectedItem.ItemData);
    }

    protected override void onGetMailList(JsonObject json)
    {
        Loading.Hidden();
        Debug.Log(json.ToString());
        var mail = json["mailList"] as JsonObject;
        // pageTotal and currPage are read as strings and then parsed to int.
        TotlePage = Convert.ToInt32(mail["pageTotal"].ToString());
        CurrentPage = Convert.ToInt32(mail["currPage"].ToString());
        _mailItems = JsonConvert.DeserializeObject<List<S_MailItem>>(mail["mails"].ToString());
        // Sorting uses S_MailItem's own ordering. The first mail after sorting gets its data flag
        // set, so MailHeader.SetData marks it and calls ItemSelected when its row is bound.
        _mailItems.Sort();
        if (_mailItems.Count > 0)
        {
            RightArea.SetActive(true);
            _mailItems[0].IsSelected = true;
            Scroller.Reload(Utility.ToObjects(_mailItems), ItemHeight, 0f);
        }
        else
        {
            // An empty list hides the detail pane; RefreshButtonState then hides Delete All and
            // Receive All.
            RightArea.SetActive(false);
        }
        RefreshButtonState();

        IsShowCrazyLoading= false;
    }
    protected override void onGetMailItem(JsonObject json)
    {
        Debug.Log(json.ToString());
        // The whole reply is parsed: Ids lists the mails whose attachments were claimed, the
        // modify fields are the amounts gained, and money and jewel are written to the player
        // later.
        var reveiveAttachment = JsonConvert.DeserializeObject<S_ReceiveMailAttachment>(json.ToString());
       if(reveiveAttachment!=null&&reveiveAttachment.Ids!=null)
        {
            // An id-to-mail map lets each claimed id be found in one lookup; if an id repeats in
            // _mailItems, the last entry wins.
            Dictionary<string,S_MailItem> _mailItemsDictionary = new Dictionary<string, S_MailItem>();
            foreach (S_MailItem _mailitem in _mailItems)
            {
                _mailItemsDictionary[_mailitem.id] = _mailitem;
            }
            foreach (string id in reveiveAttachment.Ids)
            {
                if(_mailItemsDictionary.ContainsKey(id))
                {
                   // Status 2 means claimed; ShowDetail, GetOrDeleteSelectedItem and
                   // CurrentMailsContainAttachment all read it that way.
                   _mailItemsDictionary[id].status = 2;
                }
            }
            Scroller.Refresh(Utility.ToObjects(_mailItems), ItemHeight);
        }
        List<DropItem> dropitems = new List<DropItem>();
        // Gold and diamond changes become DropItems with the configured drop IDs. For example,
        // modifyMoney 500 and modifyJewel 0 give one gold entry of 500, followed by any
        // modifyItems.
        if (reveiveAttachment.modifyMoney !=0)
        {
            dropitems.Add(new DropItem() { id = ConfigManager.GameConfig.GoldDropID, count = (int)reveiveAttachment.modifyMoney });
        }
        if (reveiveAttachment.modifyJewel !=0)
        {
            dropitems.Add(new DropItem() { id = ConfigManager.GameConfig.DiamondDropID, count = (int)reveiveAttachment.modifyJewel});
        }
        if (reveiveAttachment.modifyItems!= null)
        {dropitems.AddRange(reveiveAttachment.modifyItems);}
        GameObject reward = Resources.Load("UI/RewardCanvas") as GameObject;
        GameObject go = GameObject.Instantiate(reward, Vector3.zero, Quaternion.identity) as GameObject;
        // Player money and jewel are updated only when the reward canvas finishes or is clicked
        // away; RefreshButtonState then hides Receive All if nothing unclaimed remains.
        go.GetComponent<RewardCanvas>().SetData(dropitems, delegate
        {
            Global.Instance.PlayerInfo.money = reveiveAttachment.money;
            Global.Instance.PlayerInfo.jewel = reveiveAttachment.jewel;
            Global.Instance.OnPlayerInfoChanged();
            RefreshButtonState();
        });
    }

    public void OnDeleteAllMailButtonClick()
    {
        // Confirmation is asked only while some mail still holds unclaimed attachments; otherwise
        // deletion goes ahead at once.
        if (CurrentMailsContainAttachment)
        {
            MessageBox.ShowDialog(Word.DeleteAllMailConfirm, MessageBox.StyleEnum.OKCancel, delegate (bool isOK)
           {
               if (isOK)
               {
                   DeleteAllMail();
                   InitMail();
               }
           });
        }
        else
        {
            DeleteAllMail();
        }
    }

    public void OnReceiveAllMailClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        GetAllMailAttachment();
    }

    protected override void onDelAllMails()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        // Dropping the list makes RefreshButtonState hide both Delete All and Receive All.
        _mailItems = null;
        Scroller.Reset();
        RightArea.SetActive(false);
        RefreshButtonState();
    }

    public void GetOrDeleteSelectedItem()
    {
        if (_selectedItem != null && _selectedItem.ItemData != null)
        {
            // && binds tighter than ||, so this deletes when the mail has no gold, jewel or items,
            // or when its status is 2. For example, gold 100 with status 1 calls GetAttachment
            // instead.
            if (_selectedItem.ItemData.attachment.gold == 0 && _selectedItem.ItemData.attachment.jewel == 0 && _selectedItem.ItemData.attachment.items.Count == 0 || _selectedItem.ItemData.status == 2)
            {
                DeleteMail(_selectedItem.ItemData.id);
            }
            else
            {
                GetAttachment(_selectedItem.ItemData.id);
            }
        }
    }

    public void ShowDetail(S_MailItem item)
    {
        ClearDetail();
        if (item != null)
        {
            // Status 0 is treated as unread; viewing such a mail calls ReadMail.
            if (item.status == 0)
            {
                ReadMail(item.id);
            }
            From.text = item.dispatcher;
            DateTime sendTime = Utility.ConvertIntDateTime(item.time);
            DateTime clearTime = Utility.ConvertIntDateTime(item.clearTime);
            // Shows whole days between send time and clear time; for example, 7 days and 20 hours
            // shows "7".
            var DateDelta = clearTime - sendTime;
            EffectiveTime.text = DateDelta.Days.ToString();
            Detail.gameObject.GetComponent<HyperlinkText>().text = item.content;

            bool isGet = false;
            // Attachment rows are built only when status is not 2; each row sets isGet, so the
            // claim button replaces the delete button.
            if (item.attachment != null && item.status != 2)
            {
                if (item.attachment.gold != 0)
                {
                    GameObject go = Instantiate(AttachmentPrefab) as GameObject;
                    go.GetComponent<Attachment>().SetData(ConfigManager.GameConfig.GoldDropID, item.attachment.gold);
                    go.transform.SetParent(AttachmentList, false);
                    isGet = true;
                }
                if (item.attachment.jewel != 0)
                {
                    GameObject go = Instantiate(AttachmentPrefab) as GameObject;
                    go.GetComponent<Attachment>().SetData(ConfigManager.GameConfig.DiamondDropID, (int)item.attachment.jewel);
                    go.transform.SetParent(AttachmentList, false);
                    isGet = true;
                }
                if (item.attachment.items != null)
                {
                    foreach (var temp in item.attachment.items)
                    {
                        GameObject go = Instantiate(AttachmentPrefab) as GameObject;
                        go.GetComponent<Attachment>().SetData(temp.id, temp.count);
                        go.transform.SetParent(AttachmentList, false);
                        isGet = true;
                    }
                }
            }
            IsGet = isGet;
        }
    }

    public void RemoveItems(S_MailItem item)
    {
        // Removes by reference; MailDetal calls this after a claim or delete reply.
        _mailItems.Remove(item);
        Scroller.Refresh(Utility.ToObjects(_mailItems), ItemHeight);
        RefreshButtonState();
    }

    private void ClearDetail()
    {
        EffectiveTime.text = string.Empty;
        Detail.text = string.Empty;
        IsGet = false;
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and every child gets queued.
        for (var i = 0; i < AttachmentList.childCount; i++)
        {
            Destroy(AttachmentList.GetChild(i).gameObject);
        }
    }

    protected override void OnReadMailItem(string id)
    {
        // If a header row for the id exists in the scroller container, only its icon is refreshed
        // from its data and the method returns; otherwise the matching data entry is set to status
        // 1.
        if (_mailItems == null) return;
        for (int i = 0; i < Scroller.listItemContainer.childCount; i++)
        {
            var item = Scroller.listItemContainer.GetChild(i).GetComponent<MailHeader>();
            if (item.ItemData.id == id)
            {
                item.SetReadFlag();
                return;
            }
        }

        foreach (var temp in _mailItems)
        {
            if (temp.id == id)
            {
                temp.status = 1;
                break;
            }
        }
    }

    protected override void onDelMail(JsonObject json)
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        ClearDetail();
        // The deleted mail's id is read from the reply's "Id" key.
        var id = json["Id"].ToString();
        int index = -1;
        for (int i = 0; i < _mailItems.Count; i++)
        {
            if (_mailItems[i].id == id)
            {
                index = i;
                break;
            }
        }

        // Focus moves to the mail after the deleted one, or to the one before when the last was
        // deleted. For example, deleting index 2 of 3 focuses index 1; deleting the only mail
        // leaves nextFocusID empty.
        string nextFocusID = string.Empty;
        if (index + 1 < _mailItems.Count)
        {
            nextFocusID = _mailItems[index + 1].id;
        }
        else if (index - 1 >= 0 && index - 1 < _mailItems.Count)
        {
            nextFocusID = _mailItems[index - 1].id;
        }
        _mailItems.RemoveAt(index);
        if (_mailItems.Count != 0)
        {
            Scroller.Refresh(Utility.ToObjects(_mailItems), ItemHeight);
        }
        else
        {
            Scroller.Reset();
        }
        RefreshButtonState();
        // The click runs 0.3 s after the refresh; an empty id, or no matching active row, selects
        // nothing.
        LeanTween.delayedCall(gameObject, 0.3f, delegate
        {
            MailHeader toClickItem = GetMailItemByID(nextFocusID);
            if (toClickItem != null)
            {
                toClickItem.OnClick();
            }
        });
    }

    /// <summary>
    /// Returns the first active TitleContainer child whose MailHeader data has this id, or null.
    /// </summary>
    private MailHeader GetMailItemByID(string id)
    {
        if (TitleContainer == null) return null;

        for (int i = 0; i < TitleContainer.childCount; i++)
        {
            var child = TitleContainer.GetChild(i);
            if (child == null) continue;
            if (child.GetComponent<MailHeader>() == null) continue;
            var item = child.GetComponent<MailHeader>().ItemData;
            if (child.gameObject.activeSelf && item != null && item.id == id)
            {
                return child.GetComponent<MailHeader>();
            }
        }
        return null;
    }

    private void RefreshButtonState()
    {
        // The single-mail button shows while a header is selected, Delete All while any mail
        // exists, and Receive All while any unclaimed attachment remains.
        GetOrDeleteButton.SetActive(_selectedItem != null);
        DeleteAllButton.SetActive(_mailItems != null && _mailItems.Count > 0);
        ReceiveAllButton.SetActive(CurrentMailsContainAttachment);
    }

    /// <summary>
    /// True when some mail whose status is not 2 has gold, jewel or items.
    /// </summary>
    private bool CurrentMailsContainAttachment
    {
        get
        {
            if (_mailItems == null) return false;
            foreach (var item in _mailItems)
            {
                if (item.status != 2)
                {
                    if (item.attachment.gold != 0 || item.attachment.jewel != 0 || item.attachment.items.Count != 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public int GetUnReadMailCount()
    {
        int count = 0;
        if (_mailItems != null)
        {
            foreach (var item in _mailItems)
            {
                if (item.status == 0)
                {
                    count++;
                    // The loop stops at the first unread mail, so the result is only 0 or 1.
                    break;
                }
            }
        }
        Debug.Log(string.Format("GetUnReadState is have unread mails {0}", count));
        return count;
    }
}
