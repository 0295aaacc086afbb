/*
 * Runs a fish-shooting table scene on the client. It reuses the server connection or opens one,
 * enters a table, and turns server traffic into calls on handlers that subclasses override.
 * Outgoing requests go through ServerProxy.Proxy.request with a route string and a JsonObject
 * payload. Most replies, and every pushed world or table message, are posted through
 * MainThreadDispatcher before a handler runs. After startup, a CheckTime coroutine samples the
 * server clock and corrects TimeStampManager.ServerTime, changing fish speed while each correction
 * is applied. Subclasses must set Context before Start and implement the abstract handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pomelo.DotNetClient;
using SimpleJson;
using UnityEngine;
using UniRx;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Newtonsoft.Json;

/// <summary>
/// As a MonoBehaviour, Unity calls Start on it. The concrete subclass supplies the table handlers
/// and Quit, while this base owns request sending, push dispatch and clock correction.
/// </summary>
public abstract class CatchFishBehaviour : MonoBehaviour
{
    /// <summary>
    /// Only OnStart sets this, so it reads false until Start has run.
    /// </summary>
    private bool _isGrandPVP;
    /// <summary>
    /// Backing store for Context. EnterTable reads it during Start, so it must already be assigned;
    /// a null context throws at the first TrackUID access.
    /// </summary>
    private GameContext _contex;

    /// <summary>
    /// Called on the main thread with the room cache deserialized from a successful enter reply. It
    /// runs before the enter-success behaviour report.
    /// </summary>
    protected abstract void OnEnterTable(S_RoomCache roomInfo);
    /// <summary>
    /// RegisterEvent subscribes this to ServerProxy.NetWorkStateChangeEvent directly. It is not
    /// posted through MainThreadDispatcher here, so it runs on whatever thread the proxy raises the
    /// event from.
    /// </summary>
    protected abstract void NetWorkStateChanged(NetWorkState state);
    /// <summary>
    /// Every handler from here down to onGiftToPlayer is reached from onTableChat or OnWorldChat,
    /// except ChangeChairCannonCallBack and HandleSendBulletResult. Each receives the whole push
    /// object, including its command field.
    /// </summary>
    protected abstract void onTableSendFish(JsonObject json);
    protected abstract void onTableChangeScene(JsonObject json);
    protected abstract void onChairCatchFish(JsonObject json);
    protected abstract void onChairFire(JsonObject json);
    protected abstract void onSitDownChair(JsonObject json);
    protected abstract void onLeaveUpChair(JsonObject json);
    protected abstract void onTableFrozen(JsonObject json);
    protected abstract void onTableLockFish(JsonObject json);
    protected abstract void onTableCrazy(JsonObject json);
    protected abstract void onTableChairBomb(JsonObject json);
    protected abstract void onTableChairSummon(JsonObject json);
    protected abstract void onTableChairFinger(JsonObject json);
    protected abstract void onChairChangeCannon(JsonObject json);
    /// <summary>
    /// Receives the reply to ChangeChairCannon after it is posted to the main thread. The
    /// onChairChangeCannon push reaches a different handler.
    /// </summary>
    protected abstract void ChangeChairCannonCallBack(JsonObject json);
    protected abstract void onUnlockEnergy(JsonObject json);
    protected abstract void onBrokenSafe(JsonObject json);
    protected abstract void onTableMsgChat(JsonObject json);
    /// <summary>
    /// Public, unlike its neighbours, so other objects can call it directly. OnWorldChat also
    /// reaches it through the onGetPlayerBag command.
    /// </summary>
    public abstract void onGetPlayerBag(JsonObject json);
    protected abstract void onUpdatePool(JsonObject json);
    protected abstract void onGetGoldenInfo(JsonObject json);
    protected abstract void onChairLevelUp(JsonObject json);
    protected abstract void onRefreshRole(JsonObject json);
    /// <summary>
    /// Receives the reply to SendBullet after it is posted to the main thread.
    /// </summary>
    protected abstract void HandleSendBulletResult(JsonObject json);
    protected abstract void onGiftToPlayer(JsonObject json);
    /// <summary>
    /// The failure dialogs in OnStart and EnterTable call this with the default true, after
    /// disposing the proxy.
    /// </summary>
    public abstract void Quit(bool isToMainPage = true);


    /// <summary>
    /// Returns false unconditionally, and the property is not virtual, so subclasses cannot change
    /// the answer.
    /// </summary>
    public bool IsPrivateRoom
    {
        get { return false; }
    }

    public bool IsGrandPVP
    {
        get { return _isGrandPVP; }
    }

    public GameContext Context
    {
        get { return _contex; }
        set { _contex = value; }
    }

    #region 加入房间房间管理

    #region  加入房间事件处理

    /// <summary>
    /// Keeps the screen from sleeping for the whole table session, then runs the overridable
    /// startup.
    /// </summary>
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        OnStart();
    }

    /// <summary>
    /// Takes one of two paths. With no live connection, it attaches the push handlers before
    /// calling ServerProxy.Init and acts inside the init callback. With a live connection, it
    /// attaches handlers, starts clock sampling and enters the table at once, without seeding
    /// ServerTime first.
    /// </summary>
    protected virtual void OnStart()
    {
        // Reads the global context, not the Context property, and compares its room type with the
        // configured grand-PVP type. A global context that is not a GameContext gives false.
        _isGrandPVP = Global.Instance.Context is GameContext && (Global.Instance.Context as GameContext).RoomType == ConfigManager.GameConfig.GrandPVPType;
        if (!ServerProxy.IsServerAvailiable)
        {
            RegisterEvent();
            ServerProxy.Init((isSuccess, serverTime, code, playerInfo) =>
            {
                // On failure, the exception and a behaviour event are reported first. Both dialog
                // branches dispose the proxy and quit when dismissed; they differ only in text,
                // one for a banned account and one generic.
                if (!isSuccess)
                {
                    BuglyAgent.ReportException(Word.FA_ERROR_ENTERCATCHFISH_FAIL, code.ToString(), "");
                    Utility.ReportPlayerBehavior((int)PlayerBehaviorCode.EnterGame_Fail, Global.Instance.PlayerInfo.uid, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
                    // Dialogs are posted through MainThreadDispatcher because the Init callback
                    // may not run on Unity's main thread.
                    MainThreadDispatcher.Post(() =>
                    {
                        if (code == (int)ServerErrorCode.IsBaned)
                        {
                            MessageBox.ShowDialog(Word.YOU_ARE_BANED, MessageBox.StyleEnum.OK, isOK =>
                            {
                                ServerProxy.Dispose();
                                Quit();
                            });
                        }
                        else
                        {
                            MessageBox.ShowDialog(Word.QUITEALERT, MessageBox.StyleEnum.OK, isOK =>
                            {
                                ServerProxy.Dispose();
                                Quit();
                            });
                        }
                    });
                }
                else
                {
                    // Seeding ServerTime before CheckTime starts means the first checkTime request
                    // sends a server-based Now in its time field.
                    MainThreadDispatcher.Post(() =>
                    {
                        TimeStampManager.ServerTime = serverTime;
                        StartCoroutine(CheckTime());
                    });

                    // Called straight from the callback, not posted. EnterTable only builds and
                    // sends a request, and its reply handling is posted to the main thread.
                    EnterTable();
                }
            });
        }
        else
        {
            // With a reused connection, handlers are attached again, which is harmless because
            // RegisterEvent unsubscribes before subscribing. Clock sampling starts from whatever
            // ServerTime already holds.
            RegisterEvent();
            StartCoroutine(CheckTime());
            EnterTable();
        }
    }

    /// <summary>
    /// Each -= before its += keeps at most one subscription per handler from this instance. Calling
    /// this twice therefore does not make pushes dispatch twice.
    /// </summary>
    protected void RegisterEvent()
    {
        ServerProxy.WorldChat -= OnWorldChat;
        ServerProxy.WorldChat += OnWorldChat;
        ServerProxy.TableChat -= onTableChat;
        ServerProxy.TableChat += onTableChat;
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
        ServerProxy.NetWorkStateChangeEvent += NetWorkStateChanged;
    }

    /// <summary>
    /// Called by Dispose. Removing a handler that was never added is a no-op for C# events, so this
    /// is safe to call before RegisterEvent.
    /// </summary>
    protected void UnRegisterEvent()
    {
        ServerProxy.WorldChat -= OnWorldChat;
        ServerProxy.TableChat -= onTableChat;
        ServerProxy.NetWorkStateChangeEvent -= NetWorkStateChanged;
    }

    // 全服聊天事件
    private void OnWorldChat(JsonObject json)
    {
        // The command is read before posting. The same json object is then handed to the chosen
        // handler later, on the main thread.
        var command = json["command"].ToString();
        MainThreadDispatcher.Post(() =>
       {
           // Skips dispatch when the owning GameObject reads as null.
           if(this.gameObject == null)
           {
               return;
           }
           // Commands not listed fall through with no action. onWorldHornChat is matched but does
           // nothing in this switch.
           switch (command)
           {
               case "onWorldHornChat":
                   break;
               case "onGetPlayerBag":
                   onGetPlayerBag(json);
                   break;
               case "onGetGoldenInfo":
                   onGetGoldenInfo(json);
                   break;
               case "onPlayerColorReward":
                   onPlayerColorReward(json);
                   break;
               case "onPlayerColorMulti":
                   onPlayerColorMulti(json);
                   break;
               case "onPlayerColorMultiContinue":
                   onPlayerColorMultiContinue(json);
                   break;
               case "onGetEveryColorInfo":
                   onGetEveryColorInfo(json);
                   break;
               case "onRedPacketsTime":
                   onRedPacketsTime(json);
                   break;
               case "onOpenRedPacket":
                   onOpenRedPacket(json);
                   break;
               case "onBullBalancePlayer":
                   onBullBalancePlayer(json);
                   break;
               case "onDiceBalancePlayer":
                   onDiceBalancePlayer(json);
                   break;
               case "onWorldWarningNotify":
                   onWorldWarningNotify(json);
                   break;
               case "onGetBrokenSafePay":
                   onGetBrokenSafePay(json);
                   break;
               case "onPlayerNobleReward":
                   onPlayerNobleReward(json);
                   break;
               case "onUseLuckDraw":
                   onUseLuckDraw(json);
                   break;
               case "onPlayerSysReward":
                   onPlayerSysReward(json);
                   break;
               case "onSysMailReceived":
                   onSysMailReceived(json);
                   break;
               case "onGetBombZooPay":
                   onGetBombZooPay(json);
                   break;
               case "onPlayerMiniMulti":
                   onPlayerMiniMulti(json);
                   break;
               case "onMiniBalancePlayer":
                   onMiniBalancePlayer(json);
                   break;
           }
       });
    }

    /// <summary>
    /// 玩家进入房间
    /// </summary>
    protected void EnterTable()
    {
        // A tracked uid takes precedence over room type, so tracking into a private room still
        // uses the track route. Otherwise private rooms use their own route, and every other room
        // type uses the ordinary table route.
        string enterhander = string.Empty;
        GameContext context = Context;

        if (context.TrackUID.HasValue)
        {
            enterhander = "connector.entryTrackTableHandler.enter";
        }
        else if (context.RoomType == RoomType.Private)
        {
            enterhander = "connector.entryPrivateHandler.enter";
        }
        else
        {
            enterhander = "connector.entryTableHandler.enter";
        }

        // 重置进入安卓后台标志
        IsApplicationPause = false;

        // 请求进入参数
        JsonObject json = new JsonObject();
        // The payload matches the route: the track route sends only uid, and the other two send
        // only enterType, the RoomType cast to int.
        if (context.TrackUID.HasValue)
        {
            json["uid"] = context.TrackUID.Value;
        }
        else
        {
            json["enterType"] = (int)context.RoomType;
        }

        // The raw reply is logged on the proxy's callback, then handled on the main thread.
        ServerProxy.Proxy.request(enterhander, json, (data) =>
       {
           Debug.Log(string.Format("EnterTable json is {0}", data.ToString()));
           MainThreadDispatcher.Post(() =>
           {
               // The same text is parsed twice: first as the shared header to read error, code and
               // msg, then, only on success, as the full room cache passed to OnEnterTable.
               var result = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(data.ToString());
               if (!result.error)
               {
                   var cache = JsonConvert.DeserializeObject<S_RoomCache>(data.ToString());
                   OnEnterTable(cache);

                   Utility.ReportPlayerBehavior((int)PlayerBehaviorCode.EnterGame_Succ, Global.Instance.PlayerInfo.uid, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
               }
               else
               {
                   // By default the raw code is formatted into the unknown-error template; for
                   // example, code 42 yields that template with 42 filled in. Listed codes replace
                   // it with a fixed string, and CODE_APP_SERVER_ERROR_MSG shows the server's own
                   // msg text.
                   string message = string.Format(Word.UNKNOWN_ERROR, result.code);
                   switch ((ServerErrorCode)result.code)
                   {
                       case ServerErrorCode.FA_USER_NOT_EXIST:
                           message = Word.FA_USER_NOT_EXIST;
                           break;
                       case ServerErrorCode.FA_ERROR_PARAMS:
                           message = Word.FA_ERROR_PARAMSL;
                           break;
                       case ServerErrorCode.FA_ROOM_CONFIG_ERR:
                           message = Word.FA_ROOM_CONFIG_ERR;
                           break;
                       case ServerErrorCode.FA_CAN_NOT_ENTER_ROOM:
                           message = Word.FA_CAN_NOT_ENTER_ROOM;
                           break;
                       case ServerErrorCode.ROOM_IS_FULL:
                           message = Word.ROOM_IS_FULL;
                           break;
                       case ServerErrorCode.FA_IN_PVP_ROOM:
                           message = Word.YOU_ARE_ON_PVP_LOCK_STATUS;
                           break;
                       case ServerErrorCode.FA_CAN_NOT_ENTER_RANK_ROOM:
                           message = Word.FA_CAN_NOT_ENTER_RANK_ROOM;
                           break;
                       case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                           message = result.msg;
                           break;
                       default:
                           break;

                   }
                   // The failure is reported before the dialog. Dismissing the dialog disposes the
                   // proxy and calls Quit, so a failed enter never leaves this table running.
                   BuglyAgent.ReportException(Word.FA_ERROR_ENTERCATCHFISH_FAIL, result.code.ToString(), "");
                   Utility.ReportPlayerBehavior((int)PlayerBehaviorCode.EnterGame_Fail, Global.Instance.PlayerInfo.uid, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
                   MessageBox.ShowDialog(message, MessageBox.StyleEnum.OK, isOK =>
                   {
                       ServerProxy.Dispose();
                       Quit();
                   });
               }
           });
       });
    }

    /// <summary>
    /// 离开房间
    /// </summary>
    protected void LeaveTable()
    {
        // Sends an empty leave request and posts the reply to OnLeaveTableCallBack. Any exception
        // thrown while sending is caught and dropped, so the caller gets no error signal.
        try
        {
            var handler = "table.tableHandler.onLeaveTable";
            var json = new JsonObject();

            ServerProxy.Proxy.request(handler, json, (Json) =>
            {
                MainThreadDispatcher.Post(() =>
                {
                    OnLeaveTableCallBack(Json);
                });
            });
        }
        catch (Exception)
        {
        }
    }

    #endregion

    #region  网络层

    /// <summary>
    /// 查询鱼的存活状态
    /// </summary>
    public void QueryFishLiveOrDie(ulong bulletID, List<int> targetIds, List<int> bombIds)
    {
        // The id lists travel as JSON text inside string fields. For example, targetIds [3, 7]
        // becomes the string "[3,7]", an empty list "[]", and a null list "null". The reply goes
        // only to Utility.HandlerError with the sent payload, without being posted to the main
        // thread.
        var handler = "table.tableHandler.onBulletHitOnFish";
        var json = new JsonObject();
        json["BulletId"] = bulletID;
        json["TargetIds"] = Newtonsoft.Json.JsonConvert.SerializeObject(targetIds);
        json["BombIds"] = Newtonsoft.Json.JsonConvert.SerializeObject(bombIds);

        ServerProxy.Proxy.request(handler, json, Json =>
        {
            Utility.HandlerError(Json, json);
        });
    }


    /// <summary>
    /// 请求锁定世界boss
    /// </summary>
    public void QueryWorldBossFishLiveOrDie(ulong bulletID, int TargetId, float x, float y)
    {
        // Sends a single target id as a plain number, together with the hit point. The reply is
        // logged and passed to HandlerError from inside the proxy callback.
        var handler = "table.tableHandler.onBulletHitOnBoss";
        var json = new JsonObject();
        json["BulletId"] = bulletID;
        json["TargetId"] = TargetId;
        json["x"] = x;
        json["y"] = y;
        ServerProxy.Proxy.request(handler, json, Json =>
       {
           Debug.Log(Json.ToString());
           Utility.HandlerError(Json, json);
       });
    }

    /// <summary>
    /// 释放技能
    /// </summary>
    public void ReleaseSkill(int type, float x, float y, int targetID = 0)
    {
        // Skill requests always carry the type and position. targetId is left out of the payload
        // entirely when it is 0, so 0 cannot be sent as a real target.
        var handler = "table.tableHandler.onTableChairUseItem";
        var json = new JsonObject();
        json["Type"] = type;
        json["x"] = x;
        json["y"] = y;
        if (targetID != 0)
        {
            json["targetId"] = targetID;
        }

        ServerProxy.Proxy.request(handler, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
                {
                    // IsBombPark is checked when the reply arrives, not when the request is sent.
                    // If the mode changes in between, the reply takes the other error path.
                    if (GameControler.Instance.IsBombPark)
                    {
                        OnReleaseSkillError(Json);
                    }
                    else
                    {
                        Utility.HandlerError(Json, json);
                    }
                });

        });         

    }

    /// <summary>
    /// 改变炮台
    /// </summary>
    public void ChangeChairCannon(int cannonType, int cannonMultiType)
    {
        // The cannon multiplier choice travels under the Energy key.
        var handler = "table.tableHandler.onChairChangeCannon";
        var json = new JsonObject();
        json["Type"] = cannonType;
        json["Energy"] = cannonMultiType;

        ServerProxy.Proxy.request(handler, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
               {
                   ChangeChairCannonCallBack(Json);
               });
        });
    }

    /// <summary>
    /// 请求解锁自动炮，换到手动炮时触发
    /// </summary>
    public void UnlockEnergy()
    {
        // Sends an empty payload, and the reply is only handed to Utility.HandlerError.
        var handler = "object.playerHandler.onUnlockEnergy";
        var json = new JsonObject();

        ServerProxy.Proxy.request(handler, json, Json =>
        {
            Utility.HandlerError(Json, json);
        });
    }

    /// <summary>
    /// 关闭连接
    /// </summary>
    protected virtual void Dispose()
    {
        // Only detaches the push handlers; it does not close the connection or stop coroutines. An
        // override that skips base leaves this instance subscribed.
        UnRegisterEvent();
    }

    /// <summary>
    /// 获取背包
    /// </summary>
    protected void GetBagInfo()
    {
        // Sends an empty request, and the reply only feeds Utility.HandlerError.
        var route = "object.playerHandler.onGetPlayerBag";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
        {
            Utility.HandlerError(Json, json);
        });
    }

    /// <summary>
    /// 发送子弹
    /// </summary>
    protected void SendBullet(float angle, ulong bulletId, int target = 0)
    {
        // Time comes from TimeStampManager.Now, the clock CheckTime keeps correcting. targetId is
        // always sent, as 0 when there is no target, and the ulong bullet id goes out as its
        // decimal string.
        var route = "table.tableHandler.onTableChairFire";
        JsonObject json = new JsonObject();
        json["Angle"] = angle;
        json["Time"] = TimeStampManager.Now;
        json["targetId"] = target;
        json["bulletId"] = bulletId.ToString();

        ServerProxy.Proxy.request(route, json, (Json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                HandleSendBulletResult(Json);
            });

        });
    }

    /// <summary>
    /// 请求实体
    /// </summary>
    public void GetEntity(int type, int id)
    {
        // Sends the entity type and id. The reply only feeds Utility.HandlerError.
        var route = "table.tableHandler.getEntity";
        JsonObject json = new JsonObject();
        json["type"] = type;
        json["id"] = id;

        ServerProxy.Proxy.request(route, json, Json =>
        {
            Utility.HandlerError(Json, json);
        });
    }

    /// <summary>
    /// 发送聊天消息
    /// </summary>
    public void SendChatMessage(string message,bool isphrase)
    {
        // The keys are sent exactly as spelled. Cid is always "*", and isphrase goes out as a JSON
        // boolean under dialogBox.
        var route = "table.tableHandler.onTableMsgChat";
        JsonObject json = new JsonObject();
        json["Massage"] = message;
        json["Cid"] = "*";
        json["dialogBox"] = isphrase;

        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                SendChatMessageCallBack(Json);
            });

        });
    }

    /// <summary>
    /// 根据情况请求金币炮信息
    /// </summary>
    public void GetGoldenInfo()
    {
        // Sends an empty payload, and the reply reaches only Utility.HandlerError, directly from
        // the proxy callback.
        var route = "table.tableHandler.onGetGoldenInfo";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
        {
            Utility.HandlerError(Json, json);
        });
    }

    /// <summary>
    /// 码点查询
    /// </summary>
    public void CheckMoney()
    {
        // The reply is posted to OnCheckMoney, which does nothing unless a subclass overrides it.
        var route = "table.tableHandler.checkMoney";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
                {
                    OnCheckMoney(Json);
                });
        });
    }

    /// <summary>
    /// 码点查询   clientID 客户端ID
    /// </summary>
    public void CheckBullet(string clientBulletID)
    {
        // The client-side bullet id is sent as given under clientId. The reply is posted to
        // onCheckBulletCallBack.
        var route = "table.tableHandler.checkBullet";
        JsonObject json = new JsonObject();
        json["clientId"] = clientBulletID;
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onCheckBulletCallBack(Json);
            });
        });
    }

    protected void GetEveryColorInfo()
    {
        // Uses the miniColor route rather than table. The reply is posted to the main thread
        // before it reaches HandlerError.
        var route = "miniColor.colorHandler.onGetEveryColorInfo";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                Utility.HandlerError(Json, json);
            });
        });
    }

    /// <summary>
    /// 破产保护申请
    /// </summary>
    public void ApplyBankSafe()
    {
        // Sends an empty bankruptcy-protection request. Errors surface through HandlerError on the
        // main thread.
        var route = "table.tableHandler.onBrokenSafe";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                Utility.HandlerError(Json, json);
            });
        });
    }

    /// <summary>
    /// 请求PVP排名信息
    /// </summary>
    public void GetPVPRank()
    {
        // Sends an empty rank request. The onGetPlayerCheckRank push, when it arrives, is
        // dispatched by onTableChat.
        var route = "table.tableHandler.onGetPlayerCheckRank";
        JsonObject json = new JsonObject();

        ServerProxy.Proxy.request(route, json,Json=>
        {
            MainThreadDispatcher.Post(()=>
            {
                Utility.HandlerError(Json, json);
            });
        });
    }


    /// <summary>
    /// 请求拼图信息
    /// </summary>
    protected virtual void GetJigsawPage()
    {
        // The fragment type is read from Global.Instance.FragmentConfig when the request is sent,
        // so that config must already be loaded.
        var route = "table.tableHandler.onGetJigsawPage";
        JsonObject json = new JsonObject();
        json["type"] = Global.Instance.FragmentConfig.type;
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onGetJigsawPageCallBack(Json);
            });
        });
    }


    public virtual void GetJigsawReward()
    {
        // Reads the fragment type from the same source as GetJigsawPage. The reply is posted to
        // onGetJigsawRewardCallBack.
        var route = "table.tableHandler.onGetJigsawReward";
        JsonObject json = new JsonObject();
        json["type"] = Global.Instance.FragmentConfig.type;
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onGetJigsawRewardCallBack(Json);
            });
        });
    }


    public virtual void GiveJigsawItems(int itemId, int itemCount, int recvId)
    {
        // itemId and itemCount are captured in the closure and passed to the callback with the
        // reply. The handler therefore knows what was given without reading back the request.
        var route = "table.tableHandler.onGiveJigsawItems";
        JsonObject json = new JsonObject();
        json["itemId"] = itemId;
        json["itemCount"] = itemCount;
        json["recvId"] = recvId;
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onGiveJigsawItemsCallBack(Json, itemId, itemCount);
            });
        });
    }

    /// <summary>
    /// 请求老虎机信息
    /// </summary>
    public virtual void GetFruiteMachinePageInfo()
    {
        // Sends an empty slot-box info request. The matching onGetPSRSlotBoxInfo push is
        // dispatched to onGetFruiteMachineInfo.
        var route = "table.tableHandler.onGetPSRSlotBoxInfo";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                Utility.HandlerError(Json, json);
            });
        });
    }

    /// <summary>
    /// 请求检查老虎机
    /// </summary>
    public virtual void CheckFruiteMachineResult(string message)
    {
        // The caller's string is sent unchanged under multiArray. Its format is decided by the
        // caller.
        var route = "table.tableHandler.onCheckPSRSlotBoxResult";
        JsonObject json = new JsonObject();
        json["multiArray"] = message;
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                CheckFruiteMachineResultCallBack(Json);
            });
        });
    }

    /// <summary>
    /// 结算老虎机奖励
    /// </summary>
    public virtual void CheckFruiteMachineGameBalance()
    {
        // Sends an empty slot-box settlement request, and the reply only feeds HandlerError.
        var route = "table.tableHandler.onCheckPSRSlotBoxFinished";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                Utility.HandlerError(Json, json);
            });
        });
    }

    /// <summary>
    /// 查询目前玩家可领取的财神降临奖励的个数
    /// </summary>
    public virtual void CheckSuddenReward()
    {
        // The reply is logged and then checked by HandlerError on the main thread.
        var route = "table.tableHandler.onCheckSuddenReward";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
         {
             MainThreadDispatcher.Post(()=>
             {
                 Debug.Log(Json.ToString());
             Utility.HandlerError(Json, json);
             });
         });
    }

    /// <summary>
    /// 请求奖池信息
    /// </summary>
    /// <param name="isGold">是否为金币炮</param>
    public void GetBrokenSafePay(bool isGold,bool isMiniGame)
    {
        // type is 1 for gold and 0 otherwise; gameType carries the mini-game flag as a boolean.
        // For example, (true, false) sends type 1 with gameType false.
        var route = "object.payHandler.onGetBrokenSafePay";
        JsonObject json = new JsonObject();
        json["type"] = isGold ? 1 : 0;
        json["gameType"] = isMiniGame;
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                Debug.Log(Json);
                Utility.HandlerError(Json, json);
            });
        });
    }

    /// <summary>
    /// 检查大师赛结算提示
    /// </summary>
    public void GrandCompetitiveBalanceCheck()
    {
        // Sends an empty rank-balance check, and the reply is logged before HandlerError.
        var route = "table.tableHandler.onBalanceRankCheck";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                Debug.Log(Json.ToString());
                Utility.HandlerError(Json, json);
            });
        });
    }

    public void ResetPlayerRank()
    {
        // The reply is posted to onResetPlayerRankCallBack, which is empty by default.
        var route = "table.tableHandler.onResetPlayerRank";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onResetPlayerRankCallBack(Json);
            });
        });
    }

    public void PlayerSetRoleMulti(int multi)
    {
        // Sends the chosen multiplier under multi. The reply is posted to
        // onPlayerSetRoleMultiCallBack.
        var route = "table.tableHandler.onPlayerSetRoleMulti";
        JsonObject json = new JsonObject();
        json["multi"] = multi;
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onPlayerSetRoleMultiCallBack(Json);
            });
        });
    }

    /// <summary>
    /// 碎片信息
    /// </summary>
    public void GetComposePage()
    {
        // Sends an empty request, and the reply is posted to OnGetComposePageCallBack.
        var route = "table.tableHandler.onGetComposePage";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                OnGetComposePageCallBack(Json);
            });
        });
    }

    /// <summary>
    /// 检查碎片是否可以合成
    /// </summary>
    public void CheckStoneCompose(List<int> crystals)
    {
        // Fills fixed keys by position, so crystals may hold at most four entries; a fifth would
        // index past crystalStr and throw. For example, [11, 12] sends first=11, second=12,
        // count=1, and leaves third and fourth absent.
        var route = "table.tableHandler.checkStoneCompose";
        JsonObject json = new JsonObject();
        List<string> crystalStr = new List<string> { "first", "second", "third", "fourth" };
        for (int i = 0; i < crystals.Count; i++)
        {
            json[crystalStr[i]] = crystals[i];
        }
        json["count"] = 1;

        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                OnCheckStoneComposeCallBack(Json);
            });
        });
    }

    /// <summary>
    /// 合成
    /// </summary>
    public void UseStoneCompose(List<int> crystals, int count)
    {
        // Builds the same positional keys as CheckStoneCompose, but count comes from the caller
        // instead of being fixed at 1.
        var route = "table.tableHandler.onUseStoneCompose";
        JsonObject json = new JsonObject();
        List<string> crystalStr = new List<string> { "first", "second", "third", "fourth" };
        for (int i = 0; i < crystals.Count; i++)
        {
            json[crystalStr[i]] = crystals[i];
        }

        json["count"] = count;
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                OnUseStoneComposeCallBack(Json);
            });
        });
    }

    /// <summary>
    /// 捕鱼记录
    /// </summary>
    public void GetScoreListInfo(int type)
    {
        // Sends the record type, and the reply is posted to OnGetScoreListInfoCallBack.
        var route = "manager.goldHandler.onGetScoreListInfo";
        JsonObject json = new JsonObject();
        json["type"] = type;
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                OnGetScoreListInfoCallBack(Json);
            });
        });
    }

    public void BuyPlayerRankChance()
    {
        // Uses the rankHandler route. The reply is posted to onBuyPlayerRankChanceCallBack.
        var route = "table.rankHandler.onBuyPlayerRankChance";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onBuyPlayerRankChanceCallBack(Json);
            });
        });
    }

    public void BuyPlayerScoreChance()
    {
        // Uses the rankHandler route. The reply is posted to OnBuyPlayerScoreChanceCallBack.
        var route = "table.rankHandler.onBuyPlayerScoreChance";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                OnBuyPlayerScoreChanceCallBack(Json);
            });
        });
    }

    public void OnGetGiftBag(int type)
    {
        // Uses the payHandler route and sends the given type. The reply only feeds HandlerError on
        // the main thread.
        var route = "object.payHandler.onGetBombZooPay";
        JsonObject json = new JsonObject();
        json["type"] = type;
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                Utility.HandlerError(Json, json);
            });
        });


    }

    public void OnChangeBombType(int type)
    {
        // Goes to bombHandler, not tableHandler, under the same method name. The reply is only
        // logged.
        var route = "table.bombHandler.onChairChangeCannon";
        JsonObject json = new JsonObject();
        json["Type"] = type;
        ServerProxy.Proxy.request(route, json, Json =>
        {
            Debug.Log(Json);
        });
    }

    public void GetFrogRuleConfig()
    {
        // Sends an empty request, and the reply is posted to onGetGoldStoneConfig.
        var route = "table.tableHandler.onGetGoldStoneConfig";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onGetGoldStoneConfig(Json);
            });
        });
    }

    #endregion

    #region 网络层回调

    /// <summary>
    /// Dispatches table pushes the same way OnWorldChat dispatches world pushes. The liveness check
    /// casts to UnityEngine.Object, so Unity's overloaded null test treats a destroyed component as
    /// null and drops late pushes.
    /// </summary>
    private void onTableChat(JsonObject json)
    {
        var command = json["command"].ToString();
        MainThreadDispatcher.Post(() =>
        {
            if ((UnityEngine.Object) this == null)
            {
                return;
            }

            switch (command)
            {
                case "onTableSendFish":
                    onTableSendFish(json);
                    break;
                case "onTableChangeScene":
                    onTableChangeScene(json);
                    break;
                case "onChairCatchFish":
                 
                    onChairCatchFish(json);
                    break;
                case "onChairFire":

                    onChairFire(json);
                    break;
                case "onSitDownChair":
                    onSitDownChair(json);
                    break;
                case "onLeaveUpChair":
                    onLeaveUpChair(json);
                    break;
                case "onTableFrozen":
                    onTableFrozen(json);
                    break;
                case "onTableLockFish":
                    onTableLockFish(json);
                    break;
                case "onTableCrazy":
                    onTableCrazy(json);
                    break;
                case "onTableChairBomb":
                    onTableChairBomb(json);
                    break;
                case "onTableChairFinger":
                    // This command is logged before it is dispatched.
                    Debug.Log(json.ToString());
                    onTableChairFinger(json);
                    break;
                case "onTableChairSummon":
                    onTableChairSummon(json);
                    break;
                case "onChairChangeCannon":
                    onChairChangeCannon(json);
                    break;

                case "onUnlockEnergy":
                    onUnlockEnergy(json);
                    break;
                case "onBrokenSafe":
                    onBrokenSafe(json);
                    break;
                case "onTableMsgChat":
                    onTableMsgChat(json);
                    break;
                case "onUpdatePool":
                    onUpdatePool(json);
                    break;
                case "onChairLevelUp":
                    onChairLevelUp(json);
                    break;
                case "onRefreshRole":
                    onRefreshRole(json);
                    break;
                case "onGiftToPlayer":
                    onGiftToPlayer(json);
                    break;
                // onLockFishNotify takes no argument, so the push body is not passed on.
                case "onLockFishNotify":
                    onLockFishNotify();
                    break;
                case "onGetPlayerCheckRank":
                    onGetPlayerCheckRank(json);
                    break;
                case "onPvPBalanceReward":
                    onPvPBalanceReward(json);
                    break;
                case "onGetJigsawPage":
                    onGetJigsawPage(json);
                    break;
                case "onGetJigsawReward":
                    onGetJigsawReward(json);
                    break;
                // The slot-box command names map to the FruiteMachine handlers.
                case "onCheckPSRSlotBoxResult":
                    onCheckFruiteMachineResult(json);
                    break;
                case "onGetPSRSlotBoxInfo":
                    onGetFruiteMachineInfo(json);
                    break;
                case "onCheckPSRSlotBoxFinished":
                    onFruiteMachineGameBalance(json);
                    break;
                case "onRandomSuddenReward":
                    onRandomSuddenReward(json);
                    break;
                case "onCheckSuddenReward":
                    onCheckSuddenReward(json);
                    break;
                case "onTableRankOff":
                    onTableRankOff(json);
                    break;
                case "onRankFishBalance":
                    onRankFishBalance(json);
                    break;
                case "onRankScoreReward":
                    onRankScoreReward(json);
                    break;
                case "onResetPlayerRank":
                    onResetPlayerRank(json);
                    break;
                case "onPlayerSetRoleMulti":
                    onPlayerSetRoleMulti(json);
                    break;
                case "onSendPlayerQuest":
                    onSendPlayerQuest(json);
                    break;
                case "onPlayerQuestReward":
                    onPlayerQuestReward(json);
                    break;
                case "onPlayerQuestUpdate":
                    onPlayerQuestUpdate(json);
                    break;
                case "onGetComposePage":
                    onGetComposePage(json);
                    break;
                case "onUseStoneCompose":
                    onUseStoneCompose(json);
                    break;
                case "onGetScoreListInfo":
                    onGetScoreListInfo(json);
                    break;
                case "onTableChairBombFish":
                    onTableChairBombFish(json);
                    break;
                case "onBuyPlayerScoreChance":
                    onBuyPlayerScoreChance(json);
                    break;
                case "onBuyPlayerRankChance":
                    onBuyPlayerRankChance(json);
                    break;
                case "onChairHitOutCoin":
                    onChairHitOutCoin(json);
                    break;
                case "onWorldBombBossStart":
                    onWorldBombBossStart(json);
                    break;
                case "onWorldBombBossDeathEnd":
                    onWorldBombBossDeathEnd(json);
                    break;
                case "onWorldBombBossLeaveTable":
                    onWorldBombBossLeaveTable(json);
                    break ;
                case "onPlcTimeTips":
                    onPlcTimeTips(json);
                    break;
                case "onPlcIncomeTips":
                    onPlcIncomeTips(json);
                    break;

                case "onOpenMiniTips":
                    onOpenMiniTips(json);
                    break;
                case "onPlcTimePeriodTips":
                    onPlcTimePeriodTips(json);
                    break;
            }
        });
    }

    // ----1.基础类
    protected virtual void onPlayerColorReward(JsonObject json) { }
    /// <summary>
    /// Empty defaults let both dispatchers and the request callbacks call every handler
    /// unconditionally. A subclass overrides only the commands and replies it needs.
    /// </summary>
    protected virtual void onPlayerColorMulti(JsonObject json) { }
    protected virtual void onPlayerColorMultiContinue(JsonObject json) { }
    protected virtual void onCheckBulletCallBack(JsonObject json) { }
    protected virtual void onGetEveryColorInfo(JsonObject json) { }
    protected virtual void OnCheckMoney(JsonObject json) { }
    protected virtual void onLockFishNotify() { }
    protected virtual void onOpenRedPacket(JsonObject json) { }

    protected virtual void onGetPlayerCheckRank(JsonObject json) { }
    protected virtual void onPvPBalanceReward(JsonObject json) { }
    protected virtual void onCannonEnergyUpdate(JsonObject json) { }

    protected virtual void onGetJigsawPageCallBack(JsonObject json) { }
    protected virtual void onGetJigsawPage(JsonObject json) { }
    protected virtual void onGetJigsawRewardCallBack(JsonObject json) { }
    protected virtual void onGetJigsawReward(JsonObject json) { }
    protected virtual void onGiveJigsawItemsCallBack(JsonObject json, int id, int count) { }
    protected virtual void onGiveJigsawItems(JsonObject json) { }

    protected virtual void onCheckFruiteMachineResult(JsonObject json) { }
    protected virtual void onGetFruiteMachineInfo(JsonObject json) { }
    protected virtual void CheckFruiteMachineResultCallBack(JsonObject json) { }
    protected virtual void onFruiteMachineGameBalance(JsonObject json) { }

    protected virtual void onCheckSuddenReward(JsonObject json) { }
    protected virtual void onRandomSuddenReward(JsonObject json) { }
    protected virtual void onGetBrokenSafePay(JsonObject json) { }
    protected virtual void onPlayerNobleReward(JsonObject json) { }
    protected virtual void onUseLuckDraw(JsonObject json) { }
    protected virtual void SendChatMessageCallBack(JsonObject json) { }

    protected virtual void onTableRankOff(JsonObject json) { }
    protected virtual void onRankFishBalance(JsonObject json) { }
    protected virtual void onDiceBalancePlayer(JsonObject json) { }
    protected virtual void onRankScoreReward(JsonObject json) { }
    protected virtual void onResetPlayerRank(JsonObject json) { }
    protected virtual void onResetPlayerRankCallBack(JsonObject json) { }
    protected virtual void onPlayerSetRoleMultiCallBack(JsonObject json) { }
    protected virtual void onPlayerSetRoleMulti(JsonObject json) { }
    protected virtual void onPlayerQuestUpdate(JsonObject json) { }
    protected virtual void onPlayerQuestReward(JsonObject json) { }
    protected virtual void onSendPlayerQuest(JsonObject json) { }
    protected virtual void OnGetComposePageCallBack(JsonObject json) { }
    protected virtual void onGetComposePage(JsonObject json) { }
    protected virtual void OnCheckStoneComposeCallBack(JsonObject json) { }
    protected virtual void OnUseStoneComposeCallBack(JsonObject json) { }
    protected virtual void onUseStoneCompose(JsonObject json) { }
    protected virtual void OnGetScoreListInfoCallBack(JsonObject json) { }
    protected virtual void onGetScoreListInfo(JsonObject json) { }
    protected virtual void onTableChairBombFish(JsonObject json) { }
    protected virtual void onBuyPlayerScoreChance(JsonObject json) { }
    protected virtual void onBuyPlayerRankChance(JsonObject json) { }
    protected virtual void OnBuyPlayerScoreChanceCallBack(JsonObject json) { }

    #region 2.保留类，统一调用避免空指针
    /// <summary>
    /// json defaults to null, so an override can also be called directly without a reply object.
    /// </summary>
    protected virtual void OnLeaveTableCallBack(JsonObject json = null) { }
    protected virtual void OnReleaseSkillError(JsonObject json) { }
    protected virtual void onGetBombZooPay(JsonObject json) { }
    protected virtual void onChairHitOutCoin(JsonObject json) { }
    protected virtual void onWorldBombBossStart(JsonObject json) { }
    protected virtual void onWorldBombBossLeaveTable(JsonObject json) { }
    protected virtual void onWorldBombBossDeathEnd(JsonObject json) { }
    protected virtual void onBuyPlayerRankChanceCallBack(JsonObject json) { }
    protected virtual void onPlcTimeTips(JsonObject json) { }
    protected virtual void onPlcIncomeTips(JsonObject json) { }
    protected virtual void onOpenMiniTips(JsonObject json) { }
    protected virtual void onPlayerMiniMulti(JsonObject json) { }
    protected virtual void onMiniBalancePlayer(JsonObject json) { }
    protected virtual void onGetGoldStoneConfig(JsonObject json) { }
    protected virtual void onPlcTimePeriodTips(JsonObject json) { }
    #endregion

    #endregion

    #endregion

    #region 服务器时间矫正

    /// <summary>
    /// Runs until a sync reply arrives with a short enough round trip. It is started when the table
    /// starts, once the server time has been seeded.
    /// </summary>
    protected IEnumerator CheckTime()
    {
        // Each pass sends one sample and then waits the configured interval; the flag is read only
        // after the wait. A fast reply that lands during the wait ends the loop, while one that
        // lands later lets another sample go out first.
        while (ContinueCheckTime)
        {
            CheckServerTime();

            yield return new WaitForSeconds(ConfigManager.GameConfig.CheckTimeInterval);
        }
    }

    /// <summary>
    /// A fast sample reply clears this flag. Nothing here sets it back to true, so starting
    /// CheckTime again on this instance exits at once.
    /// </summary>
    private bool ContinueCheckTime = true;

    // 查询服务时间
    private void CheckServerTime()
    {
        var route = "table.tableHandler.checkTime";
        var json = new JsonObject();
        // time carries the client's current corrected clock. Only the reply's serverTime is used
        // below.
        json["time"] = TimeStampManager.Now;

        var tiemBeforeCheck = Utility.NowTimeStamp;
        ServerProxy.Proxy.request(route, json, Json =>
        {
            var tiemAfterCheck = Utility.NowTimeStamp;
            var result = JsonConvert.DeserializeObject<S_CheckTimeResult>(Json.ToString());
            // Estimates the server time at receipt by adding half the round trip, which assumes
            // equal latency each way. For example, a serverTime of 10000 with local stamps 500 and
            // 540 gives 10000 + 20 = 10020.
            var serverTime = result.serverTime + (tiemAfterCheck - tiemBeforeCheck) / 2;

            MainThreadDispatcher.Post(() =>
            {
                // Every sample is applied, slow ones included; only the decision to stop polling
                // depends on the round trip.
                StartCoroutine(DelayApplyServerTime(serverTime));
            });

            // A round trip under 10 units of Utility.NowTimeStamp counts as precise enough to stop
            // polling. For example, 40 keeps the loop going and 6 stops it.
            if (tiemAfterCheck - tiemBeforeCheck < 10)
            {
              ContinueCheckTime = false;
            }
        });
    }

    // 延迟矫正时间
    private IEnumerator DelayApplyServerTime(long serverTime)
    {
        // diff is in seconds, taking TimeStampManager values as milliseconds. For example, server
        // 5000 and client 4000 give 1.0.
        var clientTime = TimeStampManager.Now;
        float diff = (serverTime - clientTime) / 1000f;

        // Fish run at double speed while the client lags the server and at half speed while it
        // leads, for |diff| seconds, instead of jumping position. A diff of exactly 0 leaves their
        // speeds untouched.
        foreach (KeyValuePair<int, Fish> fish in FishFactory.Instance.FishPool)
        {
            if(diff > 0)
            {
                fish.Value.SpeedMulti = 2;
            }
            else if (diff < 0)
            {
                fish.Value.SpeedMulti = 0.5f;
            }           
        }
        yield return new WaitForSeconds(Mathf.Abs(diff));

        // Every fish in the pool at this moment is set back to normal speed, including fish
        // spawned during the wait.
        foreach (KeyValuePair<int, Fish> fish in FishFactory.Instance.FishPool)
        {
            fish.Value.SpeedMulti = 1;
        }

        // Adds the waited |diff| back onto the sampled time, because that much time has passed.
        // For example, server 5000 with diff 1.0 gives 6000, and server 4000 with diff -1.0 gives
        // 5000.
        TimeStampManager.ServerTime = serverTime + (long)(Mathf.Abs(diff)*1000);
    }

    #endregion 
    #region red packets

    /// <summary>
    /// 请求红包
    /// </summary>
    /// <param name="id">红包ID</param>
    protected void CrabRedPacket(int id)
    {
        // The reply is posted to OnOpenRedPacketCallBack, which acts only on errors.
        var route = "redPackets.redPacketsHandler.onOpenRedPacket";
        var json = new JsonObject();
        json["id"] = id;
        ServerProxy.Proxy.request(route, json, Json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                OnOpenRedPacketCallBack(Json);
            });

        });
    }

    /// <summary>
    /// Reached from OnWorldChat, and private, so subclasses cannot override it. An existing object
    /// with the configured red-packet name blocks a second one, so pushes arriving while a packet
    /// is shown are ignored.
    /// </summary>
    private void onRedPacketsTime(JsonObject json)
    {
        GameObject redPacket = GameObject.Find(ConfigManager.GameConfig.RedPacketGameObjectName);
        if (redPacket != null)
        {
            return;
        }
        // redPacketId is parsed from text, so a non-numeric value throws here before any UI is
        // created.
        var id = Convert.ToInt32(json["redPacketId"].ToString());
        var redPacketCanvasPrefab = Resources.Load("UI/RedPacket") as GameObject;
        if (redPacketCanvasPrefab != null)
        {
            // The camera is set on the loaded prefab before cloning, so the clone starts with the
            // current main camera.
            redPacketCanvasPrefab.GetComponent<Canvas>().worldCamera = Camera.main;
            var redPacketCanvas = GameObject.Instantiate(redPacketCanvasPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            if (redPacketCanvas != null)
            {
                // Naming the clone is what lets later pushes and OnOpenRedPacketCallBack find it
                // with GameObject.Find.
                redPacketCanvas.name = ConfigManager.GameConfig.RedPacketGameObjectName;
                redPacketCanvas.GetComponent<RedPacket>().OnClick = () =>
                {
                    // The id is captured from this push, so a click requests exactly the packet
                    // that was announced.
                    CrabRedPacket(id);
                };
            }
        }
    }

    private void OnOpenRedPacketCallBack(JsonObject json)
    {
        Debug.Log(json.ToString());
        // Only the error case is handled: the packet found by name is told CrabFailed. A
        // successful reply changes nothing in this method.
        var result = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (result.error)
        {
            GameObject redPacket = GameObject.Find(ConfigManager.GameConfig.RedPacketGameObjectName);
            if (redPacket != null)
            {
                redPacket.GetComponent<RedPacket>().CrabFailed();
            }
        }
    }

    #endregion 

    #region 事件回调

    /// <summary>
    /// An empty default for the bull-game balance push that OnWorldChat dispatches.
    /// </summary>
    protected virtual void onBullBalancePlayer(JsonObject json)
    {

    }

    protected virtual void onWorldWarningNotify(JsonObject json)
    {
        Debug.Log(json.ToString());
        // Shows a global tip only when the push has the massage key; otherwise the push is only
        // logged.
        if (json.ContainsKey("massage"))
        {
            GlobalTips.Show(json["massage"].ToString());
        }
    }

    protected virtual void onPlayerSysReward(JsonObject json)
    {
        // 每日免费金币奖励
        var back = JsonConvert.DeserializeObject<S_GlobalReward>(json.ToString());
        // Only the local player's uid is handled; rewards addressed to other players are ignored.
        if (back.uid == Global.Instance.UID)
        {
            List<DropItem> items = new List<DropItem>();
            // Zero gold or jewel is left out of the list, and gold is cast to int for the drop
            // count. For example, gold 500, jewel 0 and null items give a single gold drop of 500.
            if (back.rewardInfo.gold != 0)
            {
                items.Add(new DropItem { id = ConfigManager.GameConfig.GoldDropID, count = (int)back.rewardInfo.gold });
            }

            if (back.rewardInfo.jewel != 0)
            {
                items.Add(new DropItem { id = ConfigManager.GameConfig.DiamondDropID, count = back.rewardInfo.jewel });
            }

            if (back.rewardInfo.items != null)
            {
                items.AddRange(back.rewardInfo.items);
            }

            var canvasprefab = Resources.Load("UI/RewardCanvas") as GameObject;
            var go = GameObject.Instantiate(canvasprefab, Vector3.zero, Quaternion.identity) as GameObject;
            go.GetComponent<RewardCanvas>().SetData(items, null);

            // Money and jewel are overwritten with the totals from the push, not added to, and
            // listeners are notified afterwards.
            Global.Instance.PlayerInfo.money = back.money;
            Global.Instance.PlayerInfo.jewel = back.jewel;
            Global.Instance.OnPlayerInfoChanged();
        }
    }

    protected virtual void onSysMailReceived(JsonObject json)
    {
        // A null push, or one without count, leaves the unread count unchanged. Otherwise the
        // count is replaced, not incremented.
        if (json != null && json.ContainsKey("count"))
        {
            Global.Instance.UnReadMailCount = Convert.ToInt32(json["count"].ToString());
        }
    }

    protected virtual void onWorldHornChat(JsonObject json)
    {
        // Passes the message field's text to the LoudSpeaker singleton, so the push must contain
        // message.
        LoudSpeaker.Instance.PushMessage(json["message"].ToString());
    }
    #endregion

    /// <summary>
    /// Static, so one flag is shared by every table instance. EnterTable clears it each time a
    /// table is entered.
    /// </summary>
    protected static bool IsApplicationPause = false;
}
