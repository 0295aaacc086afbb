/*
 * Base class for the mini-game's server traffic. Each request method builds a JsonObject, sends it
 * on a fixed route through ServerProxy.Proxy and posts the reply through MainThreadDispatcher to a
 * handler. Subclasses override the empty virtual handlers. RegistRBWar subscribes onBlackChat to
 * pushed messages, which it dispatches by their command field; UnRegistRBWar removes that
 * subscription, so the two calls belong together. Several requests pass their direct reply only to
 * Utility.HandlerError, while onBlackChat has cases named after the same routes.
 */
using UnityEngine;
using UniRx;
using SimpleJson;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class RBWarBehavior : WorldBehaviour {
    public void EnterRoom() {
        string route = "connector.entryMiniTableHandler.enter";
        JsonObject input = new JsonObject();
        // Only entering the room sends the token and uid; the other requests carry only their own
        // arguments.
        input["token"] = Global.Instance.Token;
        input["uid"] = Global.Instance.UID;
        input["type"] = 2;
        ServerProxy.Proxy.request(route, input, (json) => {
            // Posting runs the handler on Unity's main thread, where it may touch scene objects.
            MainThreadDispatcher.Post(() => {
                OnEnterRoomCallBack(json);
            });
        });
    }

    /// <summary>
    /// type, multi and index are captured and handed back with the reply so the callback can tell
    /// which bet it answers; index is never sent to the server.
    /// </summary>
    protected void PlayerMulti(int type, long multi,int index) {
        string route = "miniBlack.blackHandler.onPlayerBlackMulti";
        JsonObject input = new JsonObject();
        input["type"] = type;
        input["multi"] = multi;
        ServerProxy.Proxy.request(route, input, (json) => {
            MainThreadDispatcher.Post(() => {
                onPlayerBlackMultiCallBack(json,type,multi,index);
            });
        });
    }

    protected void LeaveRoom() {
        string route = "miniBlack.blackHandler.onLeaveTable";
        JsonObject input = new JsonObject();
        ServerProxy.Proxy.request(route, input, (json) => {
            MainThreadDispatcher.Post(() => {
                OnLeaveTableCallBack(json);
            });
        });
    }

    protected void GetBlackOutCome() {
        string route = "miniBlack.blackHandler.onGetBlackOutCome";
        JsonObject input = new JsonObject();
        ServerProxy.Proxy.request(route, input, (json) => {
            MainThreadDispatcher.Post(() => {
                // The original input is passed along with the reply; no virtual handler receives
                // this reply.
                Utility.HandlerError(json, input);
            });
        });
    }

    protected void GetStandUsers() {
        string route = "miniBlack.blackHandler.onGetStandUsers";
        JsonObject input = new JsonObject();
        ServerProxy.Proxy.request(route, input, (json) => {
            MainThreadDispatcher.Post(() => {
                Utility.HandlerError(json, input);
            });
        });
    }

    public void GetBlackRankList(int type) {
        string route = "miniBlack.blackHandler.onGetBlackRankList";
        JsonObject input = new JsonObject();
        input["type"] = type;
        ServerProxy.Proxy.request(route, input, (json) => {
            MainThreadDispatcher.Post(() => {
                Debug.Log(json.ToString());
                Utility.HandlerError(json, input);
            });
        });
    }
    
    protected void GetBlackPool() {
        string route = "miniBlack.blackHandler.onGetBlackPool";
        JsonObject input = new JsonObject();
        ServerProxy.Proxy.request(route, input, (json) => {
            MainThreadDispatcher.Post(() => {
                Utility.HandlerError(json, input);
            });
        });
    }

    protected void GetPlayerInfo(int uid) {       
        string route = "miniBlack.blackHandler.onGetBlackRoleInfo";
        JsonObject input = new JsonObject();
        input["uid"] = uid;
        ServerProxy.Proxy.request(route, input, (json) => {
            MainThreadDispatcher.Post(() => {
                Debug.Log(json.ToString());
                Utility.HandlerError(json, input);
            });
        });
    }

    protected void RegistRBWar() {
        // Registration is skipped when no proxy exists yet.
        if (ServerProxy.Proxy != null) {
            ServerProxy.Proxy.on("onBlackChat", onBlackChat);
        }
    }

    protected void UnRegistRBWar() {
        if (ServerProxy.Proxy != null) {
            ServerProxy.Proxy.RemoveOn("onBlackChat");
        }
    }

    public void Chat(string message, bool isphrase) {
        string route = "miniBlack.blackHandler.onTableMsgChat";
        JsonObject input = new JsonObject();
        input["Massage"] = message;
        input["dialogBox"] = isphrase;
        ServerProxy.Proxy.request(route, input, (json) => {
            MainThreadDispatcher.Post(() => {
                onTableMsgChatCallBack(json);
            });
        });
    }
    

    public void onBlackChat(JsonObject json) {
        MainThreadDispatcher.Post(() => {
            // Unity's overloaded == treats a destroyed component as null, so pushes that arrive
            // after destruction are dropped.
            if (this == null) {
                return;
            }
            var command = json["command"].ToString();
            // Each push is routed by its command string to the matching virtual handler.
            switch (command)
            {
                case "onPlayerEnter":
                    onPlayerEnter(json);
                    break;
                case "onPlayerLeave":
                    onPlayerLeave(json);
                    break;
                case "onSitDownChair":
                    onSitDownChair(json);
                    break;
                case "onLeaveUpChair":
                    onLeaveUpChair(json);
                    break;
                case "onPushMultiCache":
                    onPushMultiCache(json);
                    break;
                case "onGetBlackRankList":
                    onGetBlackRankList(json);
                    break;
                case "onGameStart":
                    onGameStart(json);
                    break;
                case "onGameBalance":
                    onGameBalance(json);
                    break;
                case "onBlackBalancePlayer":
                    onBlackBalancePlayer(json);
                    break;
                case "onPlayerBlackMulti":
                    onPlayerBlackMulti(json);
                    break;
                case "onGetBlackPool":
                    onGetBlackPool(json);
                    break;
                case "onGetBlackOutCome":
                    onGetBlackOutCome(json);
                    break;
                case "onGetBlackRoleInfo":
                    onGetBlackRoleInfo(json);
                    break;
                case "onGetStandUsers":
                    onGetStandUsers(json);
                    break;
                case "onTableMsgChat":
                    onTableMsgChat(json);
                    break;
                // Unknown commands are ignored.
                default:
                    break;
            }
        });
    }

    /// <summary>
    /// Empty defaults, so a subclass overrides only the replies and pushes it handles.
    /// </summary>
    protected virtual void OnEnterRoomCallBack(JsonObject json) {  }
    protected virtual void onGameStart(JsonObject json) {  }
    protected virtual void onGameBalance(JsonObject json) { }
    protected virtual void onPlayerBlackMultiCallBack(JsonObject json, int type, long multi,int index) { }

    protected virtual void onPlayerEnter(JsonObject json) {  }

    protected virtual void onPlayerLeave(JsonObject json) { }

    protected virtual void onSitDownChair(JsonObject json) { } 

    protected virtual void onLeaveUpChair(JsonObject json) { }

    protected virtual void onPushMultiCache(JsonObject json) { }

    protected virtual void onGetBlackRankList(JsonObject json) { }

    protected virtual void onBlackBalancePlayer(JsonObject json) { }
  
    protected virtual void onPlayerBlackMulti(JsonObject json)
    {
    }

    protected virtual void onGetBlackPool(JsonObject json) { }

    protected virtual void onGetBlackOutCome(JsonObject json) { }
    
    protected virtual void onGetBlackRoleInfo(JsonObject json) { }

    protected virtual void onGetStandUsers(JsonObject json) { }

    protected virtual void onTableMsgChatCallBack(JsonObject json) { }

    protected virtual void onTableMsgChat(JsonObject json) { }

    /// <summary>
    /// json defaults to null, so the handler can be called without a reply.
    /// </summary>
    protected virtual void OnLeaveTableCallBack(JsonObject json = null) { }
}
