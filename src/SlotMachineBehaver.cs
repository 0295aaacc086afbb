/*
 * Wraps the table's server protocol for subclasses. Each request method builds a JsonObject, sends
 * it through ServerProxy.Proxy.request under a fixed route, and posts the reply onto Unity's main
 * thread through MainThreadDispatcher. There the reply goes to a virtual callback or to
 * Utility.HandlerError. Pushed messages arrive through the single "onShakeChat" listener that
 * RegistSlotMachineChat installs, and OnSlotMachineChat routes each one to a virtual hook by its
 * "command" field. Every hook is empty here, so a subclass overrides only the ones it needs.
 * Pushed messages reach the hooks only after RegistSlotMachineChat has run while a proxy exists.
 */
using System.Collections.Generic;
using SimpleJson;
using UniRx;
using UnityEngine;

public class SlotMachineBehaver : WorldBehaviour {
    static Dictionary<string, int> _SlotMachineCommandData;
    static Dictionary<string, int> _SlotMachineCommandResponse;
    /// <summary>
    /// Does nothing when ServerProxy.Proxy is null, so it has to be called again once a proxy
    /// exists or no pushed message will reach OnSlotMachineChat.
    /// </summary>
    protected void RegistSlotMachineChat() {
        if(ServerProxy.Proxy != null) {
            ServerProxy.Proxy.on("onShakeChat", OnSlotMachineChat);
        }
    }
    
    /// <summary>
    /// Like registration, this is skipped entirely when no proxy exists.
    /// </summary>
    protected void UnRegistSlotMachineChat(){
        if(ServerProxy.Proxy != null) {
            ServerProxy.Proxy.RemoveOn("onBullChat");
        }
    }

    /// <summary>
    /// Sends the chosen multiplier and its type. The reply is handed to
    /// OnShakeMultiContinueCallBack, not OnPlayerMultiCallBack.
    /// </summary>
    protected void PlayerMulti(long multi,int type) {
        string command = "miniShake.shakeHandler.onPlayerShakeMulti";
        JsonObject input = new JsonObject();
        input["multi"]=multi;
        input["type"]=type;
        ServerProxy.Proxy.request(command, input, json => {
            // The request callback is not assumed to run on the main thread, so the reply is
            // posted through MainThreadDispatcher before any callback sees it.
            MainThreadDispatcher.Post(() => {
                OnShakeMultiContinueCallBack(json);
            });
        });
    }
    /// <summary>
    /// Joins with the session token and uid held by Global.Instance, and the type field is always
    /// sent as 1.
    /// </summary>
    protected void Enter() {
        string command = "connector.entryMiniTableHandler.enter";
        JsonObject input = new JsonObject();
        input["token"] = Global.Instance.Token;
        input["uid"] = Global.Instance.UID;
        input["type"] = 1;
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                OnEnterRoomCallBack(json);
            });
        });
    }
    /// <summary>
    /// The request body is empty, and the outcome goes to OnLeaveTableCallBack.
    /// </summary>
    protected void LeaveRoom() {
        string command = "miniShake.shakeHandler.onLeaveTable";
        JsonObject input = new JsonObject();
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                OnLeaveTableCallBack(json);
            });
        });
    }
    protected void GetPlayerInfo(int uid) {
        string command = "miniShake.shakeHandler.onGetPlayerInfo";
        JsonObject input = new JsonObject();
        input["uid"] = uid;
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                // Only Utility.HandlerError sees this reply, together with the request input.
                // onGetPlayerInfo is not called from anywhere in this class.
                Utility.HandlerError(json,input);
            });
        });
    }
    /// <summary>
    /// As with GetPlayerInfo, the reply only reaches Utility.HandlerError. The onGetStandUsers hook
    /// is reached only through a pushed message carrying that command name.
    /// </summary>
    protected void GetStandUsers() {
        string command = "miniShake.shakeHandler.onGetStandUsers";
        JsonObject input = new JsonObject();
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                Utility.HandlerError(json,input);
            });
        });
    }
    protected void GetBankerQueue() {
        string command = "miniShake.shakeHandler.onGetBankerQueue";
        JsonObject input = new JsonObject();
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                Utility.HandlerError(json,input);
            });
        });
    }
    protected void GetRoomCache() {
        string command = "miniShake.shakeHandler.onGetRoomCache";
        JsonObject input = new JsonObject();
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                Utility.HandlerError(json,input);
            });
        });
    }

    /// <summary>
    /// Public so other components can ask for a ranking. The rank type is sent unchanged, and the
    /// onGetShakeRankList hook is fed only by the matching pushed command.
    /// </summary>
    public void GetSlotMachineRankList(int type) {
        string command = "miniShake.shakeHandler.onGetShakeRankList";
        JsonObject input = new JsonObject();
        input["type"] = type;
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                Utility.HandlerError(json,input);
            });
        });
    }

    /// <summary>
    /// Uses the same route as TableMsgChat but also sends dialogBox; SlotMachineChat passes true
    /// when a preset phrase is chosen. The "Massage" key is sent exactly as spelled, so renaming it
    /// changes what the server receives.
    /// </summary>
    public void Chat(string message, bool isphrase) {
        string command = "miniShake.shakeHandler.onTableMsgChat";
        JsonObject input = new JsonObject();
        input["Massage"]=message;
        input["dialogBox"] = isphrase;
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                onTableMsgChatCallBack(json);
            });
        });

    }
    #region Method
    /// <summary>
    /// Offers money as the stake for joining the banker queue, and the reply reaches
    /// OnEnQueueBankerCallBack.
    /// </summary>
    protected void EnQueueBanker(long money) {
        string command = "miniShake.shakeHandler.onPlayerQueueBanker";
        JsonObject input = new JsonObject();
        input["money"] = money;
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                OnEnQueueBankerCallBack(json);
            });
        });
    }
    protected void DeQueueBanker() {
        string command = "miniShake.shakeHandler.onPlayerOffBanker";
        JsonObject input = new JsonObject();
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                OnEnQueueBankerCallBack(json);
            });
        });
    }

    /// <summary>
    /// Sends only the text; unlike Chat, this request carries no dialogBox field.
    /// </summary>
    protected void TableMsgChat(string message) {
        string command = "miniShake.shakeHandler.onTableMsgChat";
        JsonObject input = new JsonObject();
        input["Massage"] = message;
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                onTableMsgChatCallBack(json);
            });
        });
    }

    protected void GetShakeOutCome() {
        string command = "miniShake.shakeHandler.onGetShakeOutCome";
        JsonObject input = new JsonObject();
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                Utility.HandlerError(json,input);
            });
        });
    }

    /// <summary>
    /// The caller must already have serialized the multipliers, because they are stored as one
    /// string under multiArray rather than as a JSON array.
    /// </summary>
    protected void ShakeMultiContinue(string multi) {
        string command = "miniShake.shakeHandler.onPlayerShakeMultiContinue";
        JsonObject input = new JsonObject();
        input["multiArray"] = multi;
        // Logs the whole request body on every call, before it is sent.
        Debug.Log("ShakeMultiContinue input is"+input.ToString());
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                OnShakeMultiContinueCallBack(json);
            });
        });
    }

    protected void GetShakeRewardPool() {
        string command = "miniShake.shakeHandler.onGetShakePool";
        JsonObject input = new JsonObject();
        ServerProxy.Proxy.request(command, input, json => {
            MainThreadDispatcher.Post(() => {
                OnShakeMultiContinueCallBack(json);
            });
        });
    }

    #endregion

    #region CallBack
    /// <summary>
    /// Runs as the "onShakeChat" listener. The work is posted so that every hook runs on the main
    /// thread, as the request callbacks do.
    /// </summary>
    void OnSlotMachineChat(JsonObject json) {
        MainThreadDispatcher.Post(() => {
            // If this instance is a destroyed Unity object it compares equal to null, and the
            // message is dropped instead of reaching a dead component.
            if(this==null) {
                return;
            }
            // Each listed command string calls the hook of the same name. A command not listed
            // falls to default and is ignored without error.
            switch(json["command"].ToString()) {
                case "onGameBalance":
                    onGameBalance(json);
                    break;
                case "onGameStart":
                    onGameStart(json);
                    break;
                case "onGetStandUsers":
                    onGetStandUsers(json);
                    break;
                case "onGetBankerQueue":
                    onGetBankerQueue(json);
                    break;
                case "onGetRoomCache":
                    onGetRoomCache(json);
                    break;
                case "onTableMsgChat":
                    onTableMsgChat(json);
                    break;
                case "onPlayerShakeMulti":
                    onPlayerShakeMulti(json);
                    break;
                case "onGetShakeOutCome":
                    onGetShakeOutCome(json);
                    break;
                case "onPushMultiCache":
                    onPushMultiCache(json);
                    break;
                case "onSitDownChair":
                    onSitDownChair(json);
                    break;
                case "onLeaveUpChair":
                    onLeaveUpChair(json);
                    break;
                case "onPlayerShakeMultiContinue":
                    onPlayerShakeMultiContinue(json);
                    break;
                case "onGetShakeRankList":
                    onGetShakeRankList(json);
                    break;
                case "onGetShakePool":
                    onGetShakePool(json);
                    break;
                case "winningPrizePool":
                    winningPrizePool(json);
                    break;
                default:
                    break;
            }
        });
    }
    /// <summary>
    /// Reply hooks for the request methods above. They are empty by default, so overriding any of
    /// them is optional.
    /// </summary>
    protected virtual void OnEnterRoomCallBack(JsonObject json) { }
    protected virtual void OnPlayerMultiCallBack(JsonObject json) { }
    protected virtual void OnEnQueueBankerCallBack(JsonObject json) { }
    protected virtual void OnDeQueueBankerCallBack(JsonObject json) { }
    protected virtual void OnShakeMultiContinueCallBack(JsonObject json) { }

    /// <summary>
    /// Push hooks, named after the command strings in OnSlotMachineChat's switch.
    /// </summary>
    protected virtual void onGameBalance(JsonObject json) { }

    protected virtual void onGameStart(JsonObject json) { }

    protected virtual void onGetStandUsers(JsonObject json) { }

    protected virtual void onGetBankerQueue(JsonObject json) { }

    protected virtual void onGetRoomCache(JsonObject json) { }

    protected virtual void onTableMsgChat(JsonObject json) { }

    protected virtual void onPlayerShakeMulti(JsonObject json) { }

    protected virtual void onGetShakeOutCome(JsonObject json) { }

    protected virtual void onPushMultiCache(JsonObject json) { }

    protected virtual void onSitDownChair(JsonObject json) { }

    protected virtual void onLeaveUpChair(JsonObject json) { }

    protected virtual void onPlayerShakeMultiContinue(JsonObject json) { }

    protected virtual void onGetPlayerInfo(JsonObject json) { }

    protected virtual void onGetShakeRankList(JsonObject json) { }

    protected virtual void onTableMsgChatCallBack(JsonObject json) { }

    protected virtual void OnLeaveTableCallBack(JsonObject json) { }

    protected virtual void onGetShakePool(JsonObject json) { }

    protected virtual void winningPrizePool(JsonObject json) { }

    #endregion
}
