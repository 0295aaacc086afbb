/*
 * Sign-up screen that puts the player into a PVP queue or private room and moves to the PVP game
 * when the table starts. Start subscribes to table chat and network state, then picks one of three
 * paths from Global: a private room config already in hand, a private table ID to join, or the
 * selected public PVP config. The latter two first ask the server through CheckPVPEnter and only
 * enter on success. Server pushes arrive through onTableChat on the main thread; they update the
 * player count and the PrivateRoomWaiting popup, and onPvPTableStartFight stores the table in
 * Global and changes scene. Release, used when leaving, disconnecting or being kicked,
 * unsubscribes, clears the shared PVP fields in Global and destroys any FishFactory.
 */
using Newtonsoft.Json;
using Pomelo.DotNetClient;
using SimpleJson;
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class SignUp : MonoBehaviour
{

    public Text PeopleNumberText;

    public List<GameObject> RewardObjects;

    public List<Text> RewardTexts;

    public Image TitleImage;

    public List<Sprite> TitleSprites;

    S_PVPEnterCallBack _CBInfo;

    public GameObject Root;

    public Text Detail;

    public Text RoomNumberText;
    public GameObject UICanvas;
    /// <summary>
    /// Set only when a PrivateRoomWaiting popup is spawned; queue updates are forwarded to it while
    /// it is non-null.
    /// </summary>
    PrivateRoomWaiting _privateRoomWaiting;

    protected internal void Start()
    {
        // Removing before adding means the handler is never subscribed twice. Delegates built from
        // the same method and target compare equal, so the removal matches.
        ServerProxy.TableChat -= new GenericDelegate<JsonObject>(onTableChat);
        ServerProxy.TableChat += new GenericDelegate<JsonObject>(onTableChat);

        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        ServerProxy.NetWorkStateChangeEvent += NetWorkStateChanged;
        // A private room config in Global means the room is already set up. The details are filled
        // from it, the sign-up Root is hidden, and the waiting popup is spawned with ForceStartPVP
        // as its start action.
        if (Global.Instance.PrivateRoomConfig != null)
        {
            PeopleNumberText.text = Global.Instance.PrivateRoomConfig.playerCount.ToString();
            // RewardTexts and RewardObjects must have at least as many entries as the reward list,
            // or indexing throws.
            for (int i = 0; i < Global.Instance.PrivateRoomConfig.levelInfo.reward.Count; i++)
            {
                RewardTexts[i].text = string.Format("X{0}", Utility.ConvertNumber2String(Global.Instance.PrivateRoomConfig.levelInfo.reward[i].count));
                RewardObjects[i].gameObject.SetActive(true);
            }
            Detail.text = string.Format(Word.PVP_Detail, Global.Instance.PrivateRoomConfig.levelInfo.count);
            UICanvas.SetActive(true);
            Root.gameObject.SetActive(false);
            RoomNumberText.text = Global.Instance.PrivateRoomConfig.tableId;
            // Its level info becomes the selected PVP config, which onPvPTableStartFight later
            // overwrites from the server reply.
            Global.Instance.SelectedPVPConfig = Global.Instance.PrivateRoomConfig.levelInfo;
            var popUp = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.PrivateRoomWaiting);
            _privateRoomWaiting = popUp.gameObject.GetComponent<PrivateRoomWaiting>();
            _privateRoomWaiting.SetData(Global.Instance.PrivateRoomConfig, ForceStartPVP);
            _privateRoomWaiting.CloseHandler = () => { OnCloseButtonClick(); };
        }
        else if (Global.Instance.EnterPrivateRoomTableID != null)
        {
            // The check reply only decides between the lock message, whose closing leaves the
            // table, and entering.
            GenericDelegate<JsonObject> checkEnterPVP = (json) =>
            {
                S_CallBackPacketHeader _CBHeader = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

                if (_CBHeader.error)
                {
                    MessageBox.ShowDialog(Word.YOU_ARE_ON_PVP_LOCK_STATUS, MessageBox.StyleEnum.OK, (v) => { OnCloseButtonClick(); });

                }
                else
                {
                    // Only after the check passes is the stored table ID joined and the UI canvas
                    // shown.
                    EnterPVPPrivate(Global.Instance.EnterPrivateRoomTableID);
                    UICanvas.SetActive(true);
                    Root.gameObject.SetActive(false);
                }
            };
            // Fixed type and misc values are sent to the enter check for the private-room join
            // path.
            int PVPType = 4;
            int PVPConfigID = 13;
            CheckPVPEnter(PVPType, PVPConfigID, checkEnterPVP);
        }
        else
        {
            GenericDelegate<JsonObject> checkEnterPVP = (json) =>
            {
                S_CallBackPacketHeader _CBHeader = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

                if (_CBHeader.error)
                {
                    MessageBox.ShowDialog(Word.YOU_ARE_ON_PVP_LOCK_STATUS, MessageBox.StyleEnum.OK, (v) => { OnCloseButtonClick(); });

                }
                else
                {
                    EnterPVP(Global.Instance.SelectedPVPConfig.id);
                    if (Global.Instance.SelectedPVPConfig.isPvP == false)
                    {
                        Root.gameObject.SetActive(true);
                    }
                }
            };
            // The public path checks with the selected config's classType and id, then enters that
            // level; Root is shown only when isPvP is false.
            CheckPVPEnter(Global.Instance.SelectedPVPConfig.classType, Global.Instance.SelectedPVPConfig.id, checkEnterPVP);
        }
    }

    /// <summary>
    /// Unsubscribing here stops the static proxy events from reaching a destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        ServerProxy.TableChat -= new GenericDelegate<JsonObject>(onTableChat);
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
    }

    /// <summary>
    /// Network events are posted to the main thread; states other than the three handled below do
    /// nothing.
    /// </summary>
    void NetWorkStateChanged(NetWorkState state)
    {
        MainThreadDispatcher.Post(() =>
        {
            // A lost connection is unusable: state is cleared and the proxy disposed before
            // asking the player to reconnect or go back to login.
            if (state == NetWorkState.Disconnected)
            {
                Loading.Hidden();
                Release();
                ServerProxy.Dispose();
                Debug.LogError(string.Format("NetWorkStateChanged currstate is {0}", state));

                MessageBox.ShowDialog(Word.RequestTimeOut, MessageBox.StyleEnum.ReconnectOrReturn, (isOK) =>
                {
                    if (isOK)
                    {
                        SceneControler.Go2MainPage();

                    }
                    else
                    {
                        SceneControler.Go2Login();
                    }
                });
            }
            else if (state == NetWorkState.Kick)
            {

                // Kick and KickByServer release and dispose like a disconnect, but only offer
                // going back to login.
                Release();
                ServerProxy.Dispose();
                Debug.LogError(string.Format("NetWorkStateChanged current state is {0}", state));

                Loading.Hidden();
                MessageBox.ShowDialog(Word.Kick, MessageBox.StyleEnum.OK, (isOK) =>
                {
                    if (isOK)
                    {
                        SceneControler.Go2Login();
                    }
                });

            }
            else if (state == NetWorkState.KickByServer)
            {
                Release();
                ServerProxy.Dispose();
                Loading.Hidden();
                MessageBox.ShowDialog(Word.KickByServer, MessageBox.StyleEnum.OK, (isOK) =>
                {
                    if (isOK)
                    {
                        SceneControler.Go2Login();
                    }
                });
            }
        });
    }

    void onTableChat(JsonObject json)
    {
        MainThreadDispatcher.Post(() =>
        {
            // Unity's overloaded equality makes a destroyed component compare equal to null, so
            // posts that run after destruction are dropped.
            if (this == null) return;
            // Commands other than the three below are ignored.
            switch (json["command"].ToString())
            {
                case "onPvPPlayerEnterQueue":
                    {
                        onPvPPlayerEnterQueue(json);
                    }
                    break;
                case "onPvPPlayerLeaveQueue":
                    {
                        onPvPPlayerLeaveQueue(json);
                    }
                    break;
                case "onPvPTableStartFight":
                    {
                        onPvPTableStartFight(json);
                    }
                    break;
            }
        });
    }

    // check can pvp sate of status ,if ok enter pvp 
    void onEnterPVPCallBack(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_CallBackPacketHeader _CBHeader = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

        if (_CBHeader.error)
        {
            // Any error, mapped or not, is shown, and closing the message leaves the table through
            // OnCloseButtonClick.
            string errortext = string.Format(Word.UNKNOWN_ERROR, _CBHeader.code);
            switch ((ServerErrorCode)_CBHeader.code)
            {
                case ServerErrorCode.FA_USER_NOT_EXIST:
                    {
                        errortext = Word.FA_USER_NOT_EXIST;
                        break;
                    }
                case ServerErrorCode.FA_CAN_NOT_ENTER_ROOM:
                    {
                        errortext = Word.FA_CAN_NOT_ENTER_ROOM;
                        break;
                    }
                case ServerErrorCode.FA_IN_PVP_BALANCE:
                    {
                        errortext = Word.PVP_FA_CAN_NOT_ENTER_ROOM;
                    }
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    errortext = _CBHeader.msg;
                    break;
                default:
                    break;
            }
            MessageBox.ShowDialog(errortext, MessageBox.StyleEnum.OK, (isok) =>
            {
                OnCloseButtonClick();
            });
        }
        else
        {
            Debug.Log(json.ToString());
            // hasBeen true means the reply already describes a running table. The same JSON goes
            // straight to onPvPTableStartFight and must carry table, timer and levelInfo.
            if (Convert.ToBoolean(json["hasBeen"].ToString()))
            {
                Root.gameObject.SetActive(false);
                this.onPvPTableStartFight(json);
            }
            else
            {
                Root.gameObject.SetActive(true);
                // Otherwise the sign-up view shows the current player count from the reply for the
                // selected config.
                S_PVPEnterCallBack _CBInfo = JsonConvert.DeserializeObject<S_PVPEnterCallBack>(json.ToString());

                if (_CBInfo != null)
                {
                    InitSignUpInfo(Global.Instance.SelectedPVPConfig, _CBInfo.playerCount);
                }
            }
        }
    }

    /// <summary>
    /// Same flow as onEnterPVPCallBack, with an extra mapping for a destroyed room.
    /// </summary>
    void onEnterPrivateCallBack(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_CallBackPacketHeader _CBHeader = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

        if (_CBHeader.error)
        {
            string errortext = string.Format(Word.UNKNOWN_ERROR, _CBHeader.code);
            switch ((ServerErrorCode)_CBHeader.code)
            {
                case ServerErrorCode.FA_USER_NOT_EXIST:
                    {
                        errortext = Word.FA_USER_NOT_EXIST;
                        break;
                    }
                case ServerErrorCode.FA_CAN_NOT_ENTER_ROOM:
                    {
                        errortext = Word.FA_CAN_NOT_ENTER_ROOM;
                        break;
                    }
                case ServerErrorCode.FA_IN_PVP_BALANCE:
                    {
                        errortext = Word.PVP_FA_CAN_NOT_ENTER_ROOM;
                    }
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    errortext = _CBHeader.msg;
                    break;
                case ServerErrorCode.FA_ROOM_HAS_BEEN_DESTROYED:
                    errortext = Word.FA_ROOM_HAS_BEEN_DESTROYED;
                    break;
                default:
                    break;
            }
            MessageBox.ShowDialog(errortext, MessageBox.StyleEnum.OK, (isok) =>
            {
                OnCloseButtonClick();
            });
        }
        else
        {
            Debug.Log(json.ToString());
            if (Convert.ToBoolean(json["hasBeen"].ToString()))
            {
                Root.gameObject.SetActive(false);
                this.onPvPTableStartFight(json);
            }
            else
            {
                // For a private room that is not yet running, Root stays hidden and the waiting
                // popup is built from the reply, whose levelInfo becomes the selected config.
                Root.gameObject.SetActive(false);
                S_CreatePrivateRoomCallBackInfo data = JsonConvert.DeserializeObject<S_CreatePrivateRoomCallBackInfo>(json.ToString());
                Global.Instance.SelectedPVPConfig = data.levelInfo;
                Debug.Log(json);
                var popUp = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.PrivateRoomWaiting);
                _privateRoomWaiting = popUp.gameObject.GetComponent<PrivateRoomWaiting>();
                _privateRoomWaiting.SetData(data, ForceStartPVP);
                _privateRoomWaiting.CloseHandler = () => { OnCloseButtonClick(); };

            }
        }
    }
    void InitSignUpInfo(S_PVPTabConfigItem config, int currentPlayerCount)
    {
        if (config == null) return;
        // Config ids start at 1 for the first title sprite, and the clamp keeps the index in
        // range. For example, id 1 picks sprite 0, id 0 also picks 0, and an id past the list
        // picks the last sprite.
        int Index = config.id - 1;
        Index = Mathf.Clamp(Index, 0, TitleSprites.Count - 1);
        TitleImage.sprite = TitleSprites[Index];
        PeopleNumberText.text = currentPlayerCount.ToString();
        for (int i = 0; i < config.reward.Count; i++)
        {
            RewardTexts[i].text = string.Format("X{0}", Utility.ConvertNumber2String(config.reward[i].count));
            RewardObjects[i].gameObject.SetActive(true);
        }
        Detail.text = string.Format(Word.PVP_Detail, config.count);
    }

    void onPvPTableStartFight(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_Table s_table = JsonConvert.DeserializeObject<S_Table>(json["table"].ToString());
        // The timer is read separately from the top-level JSON and stored on the table.
        s_table.timer = Convert.ToInt32(json["timer"].ToString());

        Global.Instance.SelectedPVPConfig = JsonConvert.DeserializeObject<S_PVPTabConfigItem>(json["levelInfo"].ToString());
        // Context, selected config and server time are set before the scene change so they are in
        // place when it happens.
        Global.Instance.Context = s_table;
        TimeStampManager.ServerTime = s_table.serverTime;
        // enter room  and  wait for start 
        SceneControler.Go2PVPGame();
    }

    void onPvPPlayerEnterQueue(JsonObject json)
    {
        Debug.Log(json.ToString());
        // The count is shown as sent, without parsing.
        PeopleNumberText.text = json["count"].ToString();
        if (json.ContainsKey("playerInfo"))
        {
            S_Player player = JsonConvert.DeserializeObject<S_Player>(json["playerInfo"].ToString());
            // The local player is not added to the waiting popup by this push.
            if (_privateRoomWaiting != null && player.uid != Global.Instance.UID)
            {
                _privateRoomWaiting.AddPlayer(player);
            }
        }

    }
    void onPvPPlayerLeaveQueue(JsonObject json)
    {
        Debug.Log(json.ToString());
        PVPPlayerLeaveQueueInfo data = JsonConvert.DeserializeObject<PVPPlayerLeaveQueueInfo>(json.ToString());
        PeopleNumberText.text = data.count.ToString();
        if (_privateRoomWaiting != null)
        {
            _privateRoomWaiting.RemovePlayer(data);
        }
    }

    void ForceStartPVP()
    {
        Debug.Log("ForceStartPVP");
        // Sends an empty message; on success nothing is done here, and only error codes are mapped
        // and shown.
        string route = "table.pvpHandler.onPvPStartPrivate";
        JsonObject msg = new JsonObject();
        ServerProxy.Proxy.request(route, msg, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                Debug.Log(json.ToString());
                S_CallBackPacketHeader _CBHeader = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());

                if (_CBHeader.error)
                {
                    string errortext = string.Format(Word.UNKNOWN_ERROR, _CBHeader.code);
                    switch ((ServerErrorCode)_CBHeader.code)
                    {
                        case ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION:
                            {
                                errortext = Word.FA_HAVE_NO_TYPE_IN_SESSION;
                            }
                            break;
                        case ServerErrorCode.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER:
                            {
                                errortext = Word.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER;
                            }
                            break;
                        case ServerErrorCode.FA_OUT_RANGE_PLAYER_RULE:
                            {
                                errortext = Word.FA_OUT_RANGE_PLAYER_RULE;
                            }
                            break;
                        case ServerErrorCode.FA_ERROR_PARAMS:
                            {
                                errortext = Word.FA_ERROR_PARAMSL;
                            }
                            break;
                        default:
                            break;
                    }
                    MessageBox.ShowDialog(errortext, MessageBox.StyleEnum.OK);
                }
            });
        });
    }
    protected void EnterPVP(int level)
    {

        string route = "connector.entryPvPTableHandler.enter";
        JsonObject msg = new JsonObject();
        msg["level"] = level;
        // The reply is posted through MainThreadDispatcher so the handler runs on Unity's main
        // thread.
        ServerProxy.Proxy.request(route, msg, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                this.onEnterPVPCallBack(json);
            });
        });

    }

    protected void EnterPVPPrivate(string tableID)
    {
        string route = "connector.entryPvPTableHandler.enterPrivate";
        JsonObject msg = new JsonObject();
        msg["tableId"] = tableID;
        ServerProxy.Proxy.request(route, msg, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                this.onEnterPrivateCallBack(json);
            });
        });
    }

    protected void LeaveTable()
    {
        string route = "table.tableHandler.onLeaveTable";
        JsonObject msg = new JsonObject();
        ServerProxy.Proxy.request(route, msg, (Json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                this.OnLeaveTableCallBack(Json);
            });
        });
    }

    public void CheckPVPEnter(int type, int misc, GenericDelegate<JsonObject> canEnterHandler)
    {
        string route = "connector.entryCheckHandler.checkEnter";
        JsonObject msg = new JsonObject();
        // type and misc are sent as given. A null handler is allowed, and the reply is then only
        // logged.
        msg["type"] = type;
        msg["misc"] = misc;
        ServerProxy.Proxy.request(route, msg, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                Debug.Log(json.ToString());
                if (canEnterHandler != null)
                {
                    canEnterHandler(json);
                }
            });
        });
    }

    void OnLeaveTableCallBack(JsonObject json = null)
    {
        // Release runs before the scene change, so handlers and Global PVP fields are cleared
        // first.
        Release();
        SceneControler.Go2MainPage();
    }

    void Release()
    {
        ServerProxy.TableChat -= new GenericDelegate<JsonObject>(this.onTableChat);
        ServerProxy.NetWorkStateChangeEvent -= this.NetWorkStateChanged;
        // Clearing these three Global fields drops the saved room and config choices that Start
        // reads.
        Global.Instance.SelectedPVPConfig = null;
        Global.Instance.PrivateRoomConfig = null;
        Global.Instance.EnterPrivateRoomTableID = null;
        // remove factory
        if (FishFactory.Instance != null)
        {
            // Any existing FishFactory object is destroyed along with the PVP state.
            GameObject.Destroy(FishFactory.Instance.gameObject);
        }
    }

    public void OnCloseButtonClick()
    {
        // Two routes reach OnLeaveTableCallBack: the reply to LeaveTable and this one-second
        // delayed call on this gameObject, so leaving also proceeds when no reply comes.
        LeanTween.delayedCall(this.gameObject, 1, () =>
         {
             Debug.Log("delay call leave table");
             Debug.Log(this.gameObject);
             OnLeaveTableCallBack();
         });
        LeaveTable();

    }
}
