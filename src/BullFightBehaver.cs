/*
 * Sends bull-fight table requests to the game server through ServerProxy and routes replies and
 * server pushes to empty virtual hooks that a subclass overrides. Each request method builds a
 * JsonObject payload for a fixed route. Most methods post the reply onto Unity's main thread with
 * UniRx's MainThreadDispatcher and then pass it to their own callback hook. A few hand the reply
 * only to Utility.HandlerError. Pushed messages arrive on the single "onBullChat" event.
 * RegistBullChat subscribes to it, UnRegistBullChat removes it, and onBullChat switches on each
 * message's "command" field to pick a hook.
 */
using UnityEngine;
using PathologicalGames;
using SimpleJson;
using UniRx;

public class BullFightBehaver : WorldBehaviour
{
    public BullFightBehaver()
    {
    }

    /// <summary>
    /// Enter is the one request that sends the session token and uid from Global.Instance, and it
    /// uses a different route prefix from the rest. Its reply reaches OnEnterRoomCallBack on the
    /// main thread.
    /// </summary>
    public void Enter()
    {
        string apiPath = "connector.entryBullTableHandler.enter";
        JsonObject dic = new JsonObject();
        dic["token"] = Global.Instance.Token;
        dic["uid"] = Global.Instance.UID;
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            // The proxy callback may run off Unity's main thread, so the reply is posted to the
            // main thread before a hook that may touch scene objects runs. The callback-style
            // requests below repeat this pattern.
            MainThreadDispatcher.Post(() =>
            {
                OnEnterRoomCallBack(json);
            });
        });
    }

    public void TakeSeat(int chairID)
    {
        string apiPath = "miniBull.bullHandler.onPlayerSeatRole";
        JsonObject dic = new JsonObject();
        dic["chairId"] = chairID;
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onTakeSeatCallBack(json);
            });
        });
    }

    /// <summary>
    /// Sends the same chairId payload as TakeSeat to the leave route. Its reply goes to
    /// onLeaveUpSeatCallBack, not onLeaveUpChair, which is reached only through the onBullChat
    /// switch.
    /// </summary>
    public void LeaveSeat(int chairID)
    {
        string apiPath = "miniBull.bullHandler.onPlayerOffRole";
        JsonObject dic = new JsonObject();
        dic["chairId"] = chairID;
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            MainThreadDispatcher.Post(() => { onLeaveUpSeatCallBack(json); });
        });
    }

    /// <summary>
    /// The reply is neither posted to the main thread nor passed to a hook. It goes, with the
    /// request payload, to Utility.HandlerError. onBullChat does have an "onGetStandUsers" case
    /// that calls onGetStandUsers.
    /// </summary>
    public void GetUsersList()
    {
        string apiPath = "miniBull.bullHandler.onGetStandUsers";
        JsonObject dic = new JsonObject();
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            Utility.HandlerError(json, dic);
        });
    }

    public void LeaveRoom()
    {
        string apiPath = "miniBull.bullHandler.onLeaveTable";
        JsonObject dic = new JsonObject();
        ServerProxy.Proxy.request(apiPath, dic, (json =>
        {
            MainThreadDispatcher.Post(() =>
            {
                OnLeaveTableCallBack(json);
            });
        }));
    }

    /// <summary>
    /// Like GetUsersList, this method and the next three getters hand the reply only to
    /// Utility.HandlerError. onBullChat has matching command cases for the banker queue, the pool
    /// and the outcome, but none for onGetRoomCache.
    /// </summary>
    public void GetBanksQueue()
    {
        string apiPath = "miniBull.bullHandler.onGetBankerQueue";
        JsonObject dic = new JsonObject();
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            Utility.HandlerError(json, dic);
        });
    }

    public void GetBullPool()
    {
        string apiPath = "miniBull.bullHandler.onGetBullPool";
        JsonObject dic = new JsonObject();
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            Utility.HandlerError(json, dic);
        });
    }

    public void GetTrend()
    {
        string apiPath = "miniBull.bullHandler.onGetBullOutCome";
        JsonObject dic = new JsonObject();
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            Utility.HandlerError(json, dic);
        });
    }

    public void GetRoomCache()
    {
        string apiPath = "miniBull.bullHandler.onGetRoomCache";
        JsonObject dic = new JsonObject();
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            Utility.HandlerError(json, dic);
        });
    }

    /// <summary>
    /// Sends the amount as "money". The reply goes to onEnterBankerQueueCallBack, the same hook
    /// LeaveBankerQueue uses, so an override that must tell joining from leaving has to do it from
    /// the reply's content.
    /// </summary>
    public void EnterBankerQueue(long money)
    {
        string apiPath = "miniBull.bullHandler.onPlayerQueueBanker";
        JsonObject dic = new JsonObject();
        dic["money"] = money;
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onEnterBankerQueueCallBack(json);
            });
        });
    }

    public void LeaveBankerQueue()
    {
        string apiPath = "miniBull.bullHandler.onPlayerOffBanker";
        JsonObject dic = new JsonObject();
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onEnterBankerQueueCallBack(json);
            });
        });
    }

    /// <summary>
    /// The first argument is sent as "multi" and the second as "type". This public method shares
    /// its name with the protected onPlayerBullMulti(JsonObject) push hook, and overload resolution
    /// picks between them by argument type. Its own reply goes to onPlayerBullMultiCallBack.
    /// </summary>
    public void onPlayerBullMulti(int money, int target)
    {
        string apiPath = "miniBull.bullHandler.onPlayerBullMulti";
        JsonObject dic = new JsonObject();
        dic["multi"] = money;
        dic["type"] = target;
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onPlayerBullMultiCallBack(json);
            });
        });
    }

    /// <summary>
    /// The uid is sent as given. The reply goes only to Utility.HandlerError, while onBullChat has
    /// a separate "onGetPlayerInfo" case.
    /// </summary>
    public void GetPlayerInfo(int uid)
    {
        string apiPath = "miniBull.bullHandler.onGetPlayerInfo";
        JsonObject dic = new JsonObject();
        dic["uid"] = uid;
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            Utility.HandlerError(json, dic);
        });
    }

    /// <summary>
    /// Payload keys are sent exactly as spelled here ("Massage", "dialogBox"), so changing a
    /// spelling changes what the server receives.
    /// </summary>
    public void TableChat(string message, bool isPhrase)
    {
        string apiPath = "miniBull.bullHandler.onTableMsgChat";
        JsonObject dic = new JsonObject();
        dic["Massage"] = message;
        dic["dialogBox"] = isPhrase;
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onTableMsgChatCallBack(json);
            });
        });
    }

    /// <summary>
    /// BullFightRank calls a method of this name on BullFight.Instance, passing its selected tab
    /// index as type.
    /// </summary>
    public void GetBullFightRankList(int type)
    {
        string apiPath = "miniBull.bullHandler.onGetBullRankList";
        JsonObject dic = new JsonObject();
        dic["type"] = type;
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                OnGetBullFightRankListCallBack(json);
            });
        });
    }

    /// <summary>
    /// BullFightRedPacket calls a method of this name with one entry from its amount list, sent
    /// here as "amount".
    /// </summary>
    public void CreateBullFightRedPacket(long money)
    {
        string apiPath = "miniBull.bullHandler.onTableCreateRedPacket";
        JsonObject dic = new JsonObject();
        dic["amount"] = money;
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onTableCreateRedPacketCallBack(json);
            });
        });
    }
    
    /// <summary>
    /// The direct reply goes to OnCrabBullFightRedPacketCallBack. The "onOpenRedPacket" push
    /// command is handled separately, by onOpenBullFightRedPacket.
    /// </summary>
    public void CrabBullFightRedPacket(int id)
    {
        string apiPath = "miniBull.bullHandler.onOpenRedPacket";
        JsonObject dic = new JsonObject();
        dic["id"] = id;
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                OnCrabBullFightRedPacketCallBack(json);
            });
        });
    }
    
    /// <summary>
    /// Sends an empty payload. The reply goes to onFellowBankerCallBack, which is separate from the
    /// "onPlayerFollowBanker" push hook.
    /// </summary>
    public void FellowBanker()
    {
        string apiPath = "miniBull.bullHandler.onPlayerFollowBanker";
        JsonObject dic = new JsonObject();
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                onFellowBankerCallBack(json);
            });
        });
    }

    /// <summary>
    /// Subscribes onBullChat to the proxy's "onBullChat" event. If ServerProxy.Proxy is null,
    /// nothing is subscribed and no pushes reach this object.
    /// </summary>
    protected void RegistBullChat()
    {
        if (ServerProxy.Proxy != null)
        {
            ServerProxy.Proxy.on("onBullChat", onBullChat);
        }

    }

    /// <summary>
    /// Removes the "onBullChat" listener by event name, and does nothing when the proxy is null.
    /// </summary>
    protected void UnRegistBullChat()
    {
        if (ServerProxy.Proxy != null)
        {
            ServerProxy.Proxy.RemoveOn("onBullChat");
        }
    }

    /// <summary>
    /// Unlike the other requests, this one is protected and sends a string flag. The reply goes to
    /// OnGetHeroInfoCallBack.
    /// </summary>
    protected void GetHeroInfo(string type)
    {
        string apiPath = "miniBull.bullHandler.onGetHeroInfo";
        JsonObject dic = new JsonObject();
        dic["flag"] = type;
        ServerProxy.Proxy.request(apiPath, dic, (json) =>
        {
            MainThreadDispatcher.Post(() =>
            {
                OnGetHeroInfoCallBack(json);
            });
        });
    }

    /// <summary>
    /// This is the entry point for every push on the "onBullChat" event. The whole switch runs
    /// inside a main-thread post, so the hooks run on Unity's main thread. A command with no
    /// matching case is ignored.
    /// </summary>
    public void onBullChat(JsonObject json)
    {
        MainThreadDispatcher.Post(() =>
        {
            // This check runs when the posted action executes, which can be later than the push's
            // arrival, so it tests the object's state at that later time.
            if (this == null)
            {
                return;
            }
            // The command string is compared exactly, case included. Each case forwards the whole
            // message, not just a payload field, to its hook.
            switch (json["command"].ToString())
            {
                case "onGameStart":
                    {
                        onGameStart(json);
                        break;
                    }
                case "onSitDownChair":
                    {
                        onSitDownChair(json);
                        break;
                    }
                case "onLeaveUpChair":
                    {
                        onLeaveUpChair(json);
                        break;
                    }
                case "onGetStandUsers":
                    {
                        onGetStandUsers(json);
                        break;
                    }
                case "onGameBalance":
                    {
                        onGameBalance(json);
                        break;
                    }

                case "onGetBankerQueue":
                    {
                        onGetBankerQueue(json);
                        break;
                    }

                case "onGetBullPool":
                    {
                        onGetBullPool(json);
                        break;
                    }
                case "onPlayerOffBanker":
                    {
                        onPlayerOffBanker(json);
                        break;
                    }
                case "onPlayerBullMulti":
                    {
                        onPlayerBullMulti(json);
                        break;
                    }
                    
                case "onPushMultiCache":
                    {
                        onPushMultiCache(json);
                        break;
                    }
                    
                case "onBullBalancePlayer":
                    {
                        onBullBalancePlayer(json);
                        break;
                    }
                    
                case "onGetBullOutCome":
                    {
                        onGetBullOutCome(json);
                        break;
                    }
                case "onTableMsgChat":
                {
                    onTableMsgChat(json);
                    break;
                }
                case "onGetPlayerInfo":
                {
                    onGetPlayerInfo(json);
                    break;
                }
                case "onGetBullRankList":
                {
                    onGetBullRankList(json);
                    break;
                }
                case "onRedPacketsTimeBull":
                {
                    onRedPacketsTimeBull(json);
                    break;
                }
                case "onTableCreateRedPacket":
                {
                    onTableCreateRedPacket(json);
                    break;
                }
                // The "onOpenRedPacket" command maps to a hook named onOpenBullFightRedPacket, not
                // onOpenRedPacket.
                case "onOpenRedPacket":
                    {
                        onOpenBullFightRedPacket(json);
                        break;
                    }
                case "onBullRefreshHero":
                    {
                        onBullRefreshHero(json);
                        break;
                    }
                case "onHeroBullMulti":
                    {
                        onHeroBullMulti(json);
                        break;
                    }
                case "onGetHeroInfo":
                    {
                        onGetHeroInfo(json);
                        break;
                    }
                case "onPlayerFollowBanker":
                    {
                        onPlayerFollowBanker(json);
                        break;
                    }
                case "onBullClearHero":
                    {
                        onBullClearHero(json);
                        break;
                    }
            }
        });
    }
    /// <summary>
    /// Every hook below is empty, so a subclass overrides only the events it needs. Replies and
    /// pushes whose hook is not overridden have no effect.
    /// </summary>
    protected virtual void OnEnterRoomCallBack(JsonObject json)
    {

    }

    protected virtual void onGameStart(JsonObject json)
    {

    }

    protected virtual void onSitDownChair(JsonObject json)
    {

    }

    protected virtual void onLeaveUpChair(JsonObject json)
    {

    }

    protected virtual void onGetStandUsers(JsonObject json)
    {

    }

    protected virtual void onPlayerBullMulti(JsonObject json)
    {

    }

    protected virtual void onGameBalance(JsonObject json)
    {

    }

    protected virtual void onGetBankerQueue(JsonObject json)
    {

    }

    protected virtual void onGetBullPool(JsonObject json)
    {

    }

    protected virtual void onGetRoomCache(JsonObject json)
    {

    }

    protected virtual void onPlayerOffBanker(JsonObject json)
    {

    }

    protected virtual void onPlayerQueueBanker(JsonObject json)
    {

    }

    protected virtual void onGetPlayerInfo(JsonObject json)
    {

    }

    protected virtual void onPlayerBullMultiCallBack(JsonObject json)
    {

    }

    protected virtual void onPushMultiCache(JsonObject json)
    {

    }
    
    protected virtual void onBullBalancePlayer(JsonObject json)
    {

    }

    protected virtual void onGetBullOutCome(JsonObject json)
    {

    }

    protected virtual void onEnterBankerQueueCallBack(JsonObject json)
    {

    }

    protected virtual void onTableMsgChat(JsonObject json)
    {

    }

    protected virtual void onTakeSeatCallBack(JsonObject json)
    {

    }

    protected virtual void onLeaveUpSeatCallBack(JsonObject json)
    {

    }

    protected virtual void onTableMsgChatCallBack(JsonObject json)
    {

    }
    protected virtual void OnGetBullFightRankListCallBack(JsonObject json)
    {

    }
    protected virtual void onGetBullRankList(JsonObject json)
    {

    }
    protected virtual void onTableCreateRedPacketCallBack(JsonObject json)
    {

    }
    protected virtual void onTableCreateRedPacket(JsonObject json)
    {

    }
    protected virtual void onRedPacketsTimeBull(JsonObject json)
    {

    }

    protected virtual void OnCrabBullFightRedPacketCallBack(JsonObject json)
    {
        
    }
    protected virtual void onOpenBullFightRedPacket(JsonObject json)
    {

    }
    protected virtual void onBullRefreshHero(JsonObject json)
    {

    }
    protected virtual void onHeroBullMulti(JsonObject json)
    {

    }
    protected virtual void OnGetHeroInfoCallBack(JsonObject json)
    {

    }
    
    protected virtual void onGetHeroInfo(JsonObject json)
    {

    }

    protected virtual void onFellowBankerCallBack(JsonObject json)
    {
        
    }
    
    protected virtual void onPlayerFollowBanker(JsonObject json)
    {

    }
    
    protected virtual void onBullClearHero(JsonObject json)
    {

    }
    protected virtual void OnLeaveTableCallBack(JsonObject json)
    {
            
    }
}
