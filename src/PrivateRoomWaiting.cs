/*
 * Runs the lobby that waits for players in a created private room. SetData stores the server's
 * room info and the start handler, then the roster is redrawn from OnLinePlayer. Join and leave
 * updates change that list and redraw it. Each redraw moves the room master to the first slot,
 * fills as many waiting slots as fit, shows Start only to the master once two players are present,
 * and updates the prize as fee times player count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PrivateRoomWaiting : DialogBase
{
    #region Unity Variable
    public List<PrivateRoomWaitingItem> WaitingItems;
    public Text RoomNumberText;
    public Text RoomMasterText;
    public Text EnterFeeText;
    public Text RewardText;
    public GameObject StartButton;
    /// <summary>
    /// Run by the close button before the dialog closes itself.
    /// </summary>
    public GenericDelegate CloseHandler;
    #endregion
    #region varible
    private string RoomID;
    /// <summary>
    /// Supplied by SetData and run by the start button.
    /// </summary>
    private GenericDelegate _forceStartHandler;
    public List<S_Player> OnLinePlayer = new List<S_Player>();
    private S_CreatePrivateRoomCallBackInfo _info;
    public GameObject Share2WXButton;

    #endregion
    #region 事件
    /// <summary>
    /// The room number is the part of tableId before the first ':'; for example, "8421:x" shows
    /// "8421". OnLinePlayer is assigned the same list object as info.players, so later edits change
    /// both.
    /// </summary>
    public void SetData(S_CreatePrivateRoomCallBackInfo info, GenericDelegate handler)
    {
        _info = info;
        _forceStartHandler = handler;
        if(info != null)
        {
            if (info.tableId != null)
            {
                RoomID = info.tableId.Split(':')[0];
                RoomNumberText.text = RoomID;
            }
            if (info.masterInfo != null)
            {
             RoomMasterText.text = info.masterInfo.nickname;
            }
            if (info.levelInfo != null)
            {
                EnterFeeText.text = Utility.ConvertNumber2String(info.levelInfo.gold);
            }
        }
        OnLinePlayer = info.players;
        UpdateOnLinePlayer();
    }

    private void HandleGenericDelegate()
    {

    }
    /// <summary>
    /// Needs SetData to have run, because _info is read without a null check.
    /// </summary>
    public void UpdateOnLinePlayer()
    {
        if (OnLinePlayer != null)
        {
            if (_info.masterInfo != null)
            {
                RoomMasterText.text = _info.masterInfo.nickname;
            }
            foreach (var item in WaitingItems)
            {
                item.gameObject.SetActive(false);
            }
            if (_info.masterInfo != null)
            {
                 // Moving the master to index 0 puts them in the first slot and reorders the
                 // shared list itself.
                 var matsterS_player = OnLinePlayer.Find(obj => { return obj.uid == _info.masterInfo.uid; });
                 if (matsterS_player != null)
                 {
                     OnLinePlayer.Remove(matsterS_player);
                     OnLinePlayer.Insert(0, matsterS_player);
                 }

            }
            // Players beyond the number of slots are not shown, and slots beyond the player count
            // stay hidden.
            for (int i = 0; i < WaitingItems.Count && i < OnLinePlayer.Count; i++)
            {
                WaitingItems[i].gameObject.SetActive(true);
                bool isMaster = _info.masterInfo == null ? false : OnLinePlayer[i].uid == _info.masterInfo.uid;
                WaitingItems[i].SetData(OnLinePlayer[i], isMaster);
            }

            StartButton.SetActive(OnLinePlayer.Count >= 2 && _info.masterInfo != null && _info.masterInfo.uid == Global.Instance.UID);
            if (_info != null && _info.levelInfo != null)
            {
                // For example, a fee of 100000 with 3 players shows 300000.
                RewardText.text = Utility.ConvertNumber2String(_info.levelInfo.gold * OnLinePlayer.Count);
            }
         
        }
    }

    /// <summary>
    /// Does not check for an existing entry with the same uid before adding.
    /// </summary>
    public void AddPlayer(S_Player player)
    {
        OnLinePlayer.Add(player);
        UpdateOnLinePlayer();
    }

    public void RemovePlayer(int uid)
    {

        S_Player target = null;
        foreach (var item in OnLinePlayer)
        {
            if (item.uid == uid)
            {
                target = item;
                break;
            }
        }
        if (target != null)
        {
            OnLinePlayer.Remove(target);
            UpdateOnLinePlayer();
        }
    }

    /// <summary>
    /// The master is taken from the leave message first, so a handed-over master shows in the
    /// redraw. If the leaving uid is not in the list, nothing is redrawn.
    /// </summary>
    public void RemovePlayer(PVPPlayerLeaveQueueInfo info)
    {
        if (info != null)
            {
                var target = OnLinePlayer.Find(obj => { return obj.uid == info.uid; });
                _info.masterInfo = info.masterInfo;
                if (target != null)
                {
                    OnLinePlayer.Remove(target);
                    UpdateOnLinePlayer();

                }
            }
     
    }
    protected override void OnCreate()
    {

    }
    protected override void OnDispose()
    {
    }
    #endregion
    #region Unity OnclickEvent
    public void OnCloseButtonClicked()
    {
        if (CloseHandler != null)
        {
            CloseHandler.Invoke();
        }
        Close();
    }


    public void OnWeChatButtonClicked()
    {
        Utility.StartToShare(new S_MainpageShareInfo { url = "http://share.example/byshare?uid=10067&code=" + "YOUR_SHARE_CODE", content = string.Format("您的好友”{0}“，对您发起了好友约战邀请，房号{1}，立即加入战斗吧!", Global.Instance.PlayerInfo.nickname, RoomID), title = "金手指捕鱼" }, 0);
    }

    public void OnGameFriendClicked()
    {
        var obj = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.InviteFriends);
        obj.GetComponent<InviteFriends>().RoomID = RoomID;
    }


    public void OnStartGameButtonClicked()
    {
        if (_forceStartHandler != null)
        {
            _forceStartHandler();
        }

    }
    #endregion
}
