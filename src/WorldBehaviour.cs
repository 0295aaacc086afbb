/*
 * Abstract Unity component that connects the client to the game server and turns each player
 * action into a JSON request sent on a named route. EnterWorld starts the connection when needed
 * and subscribes onWorldChat to ServerProxy.WorldChat; that handler reads the "command" field of
 * each pushed message and forwards the message to a matching virtual hook. Request methods fill a
 * JsonObject, send it through ServerProxy.Proxy.request, and pass the reply either to
 * Utility.HandlerError or to a dedicated virtual callback, mostly after posting to Unity's main
 * thread. Subclasses override only the empty hooks they need and call Dispose to drop the
 * WorldChat subscription. Several built-in handlers write shared player state on Global.Instance,
 * such as money, jewels and the unread mail count, and then raise
 * Global.Instance.OnPlayerInfoChanged.
 */
using Newtonsoft.Json;
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;


public abstract class WorldBehaviour : MonoBehaviour
{
    /// <summary>
    /// The constructor does no setup. All connection work waits until a subclass calls EnterWorld,
    /// so merely adding the component to a scene sends nothing to the server.
    /// </summary>
    protected WorldBehaviour() { }

    #region 连接服务器

    /// <summary>
    /// The Init result is posted to the main thread. There the loading overlay is hidden first,
    /// then either AfterEnterWorld receives the player data or EnterWorldFailed receives the error
    /// code. Any UI those hooks show therefore appears only after the overlay has gone.
    /// </summary>
    public void EnterWorld()
    {
        // Only connects when the server is not yet available. A second call on a live connection
        // only registers this instance's handler.
        if (ServerProxy.IsServerAvailiable == false)
        {
            // The overlay goes up before Init so it covers the whole connection attempt. The
            // Hidden call inside the Init callback is the only place in this class that closes it.
            Loading.Show(false);
            ServerProxy.Init((isSuccess, serverTime, code, playerInfo) =>
            {
                // Post queues the body on Unity's main thread. The loading UI and the hooks can
                // then touch scene objects, whichever thread delivers the Init result.
                UniRx.MainThreadDispatcher.Post(() => { 
                    Loading.Hidden();
                    if (isSuccess)
                        AfterEnterWorld(playerInfo);
                    else
                        EnterWorldFailed(code);
                });
            });
        }
        // This call sits outside the availability check. An instance that enters an already
        // connected world still subscribes to pushed messages, even though Init is skipped.
        RegisterEvent();
    }

    #endregion

    #region 派发连接服务器事件

    /// <summary>
    /// Removing the handler before adding it keeps at most one subscription of this instance's
    /// onWorldChat. Calling EnterWorld twice therefore does not dispatch every pushed message
    /// twice, and removing a handler that was never added does nothing. An override should call
    /// base or repeat the same remove-then-add pair.
    /// </summary>
    protected virtual void RegisterEvent()
    {
        ServerProxy.WorldChat -= onWorldChat;
        ServerProxy.WorldChat += onWorldChat;
    }

    #endregion

    #region 进入世界失败

    /// <summary>
    /// Reports the failure, then shows one of two dialogs. Code 10001 shows the Word.YOU_ARE_BANED
    /// text with a single OK style and always leads to login. Any other code shows the request
    /// time-out text with reconnect-or-return buttons. Both dialog callbacks call
    /// ServerProxy.Dispose before they change scene.
    /// </summary>
    protected virtual void EnterWorldFailed(int code)
    {
        // The numeric code is turned into text so the report carries the concrete failure reason
        // next to the fixed message key.
        BuglyAgent.ReportException(Word.FA_ERROR_ENTERWORLD_FAIL, code.ToString(), string.Empty);
        Utility.ReportPlayerBehavior(144, 0, 0, 0, 0);
        //服务器错误，客户端处理
        if (code == 10001)
        {
            // The callback ignores isOK, so however this dialog closes, the proxy is disposed and
            // the player is sent to the login scene.
            MessageBox.ShowDialog(Word.YOU_ARE_BANED,
                MessageBox.StyleEnum.OK,
                (isOK) =>
                {
                    ServerProxy.Dispose();
                    SceneControler.Go2Login();
                });
        }
        else
        {
            // When isOK is true the player goes to the main page. Otherwise the player goes to
            // login, and the proxy is disposed a second time on that path before the scene change.
            MessageBox.ShowDialog(Word.RequestTimeOut,
                MessageBox.StyleEnum.ReconnectOrReturn,
                (isOK) =>
                {
                    ServerProxy.Dispose();
                    if (isOK) SceneControler.Go2MainPage();
                    else
                    {
                        ServerProxy.Dispose();
                        SceneControler.Go2Login();
                    }
                });
        }
    }

    #endregion

    #region 个人信息相关

    /// <summary>
    /// Sends an empty body. The callback only passes the reply and the sent data to
    /// Utility.HandlerError, and calls it directly instead of posting it to the main thread as most
    /// later requests do. No hook is called from here; the onWorldChat switch has an
    /// onGetPlayerInfo case, matching the last route segment, that calls the override of the same
    /// name.
    /// </summary>
    public void GetPlayerInfo()
    {
        string route = "object.playerHandler.onGetPlayerInfo";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }

    #endregion


    #region 背包相关
    /// <summary>
    /// Follows the same pattern as GetPlayerInfo: an empty body, and a reply that only goes to
    /// HandlerError. The switch case onGetPlayerBag is the path that reaches a subclass hook.
    /// </summary>
    protected void GetBagInfo()
    {
        string route = "object.playerHandler.onGetPlayerBag";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }

    #endregion

    #region 排行榜

    /// <summary>
    /// The type defaults to 0 and is sent under "type". The direct reply is posted to
    /// GetGlobalRankListCallBack, a different hook from the onGetRankList override that the switch
    /// calls for messages with that command. A subclass that shows rankings may need to override
    /// both.
    /// </summary>
    protected void GetRankList(int type = 0)
    {
        string route = "world.rankHandler.onGetRankList";
        JsonObject data = new JsonObject();
        data["type"] = type;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                GetGlobalRankListCallBack(json);
            });
        });
    }
    #endregion

    #region 邮件相关

    /// <summary>
    /// The page number is sent unchecked. Errors go to HandlerError, and the switch routes the
    /// onGetMailList command to its hook.
    /// </summary>
    protected void GetMailList(int page)
    {
        string route = "mail.mailHandler.onGetMailList";
        JsonObject data = new JsonObject();
        data["page"] = page;
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }

    /// <summary>
    /// Sends the mail id under the key "Id" with a capital I. DeleteMail and ReadMail use the same
    /// key, so callers must keep ids in the format the server uses for that field.
    /// </summary>
    protected void GetAttachment(string id)
    {
        string route = "mail.mailHandler.onGetMailItem";
        JsonObject data = new JsonObject();
        data["Id"] = id;
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }

    /// <summary>
    /// Sends an empty body on the bulk attachment route. As with the single-mail variant, only
    /// HandlerError sees the reply here.
    /// </summary>
    protected void GetAllMailAttachment()
    {
        string route = "mail.mailHandler.onGetAllMailItem";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }

    /// <summary>
    /// HandlerError runs on the delivering thread as soon as the reply arrives. The hook is then
    /// posted separately and runs only when the reply's "error" value converts to false. For
    /// example, a reply carrying error true still reaches HandlerError but never calls
    /// onDelAllMails. The hook takes no argument, so a subclass must clear its own mail list.
    /// </summary>
    protected void DeleteAllMail()
    {
        string route = "mail.mailHandler.onDelAllMails";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
            UniRx.MainThreadDispatcher.Post(()=> {
                // Convert.ToBoolean accepts a boxed bool and also the text forms "true" and
                // "false". The check therefore works whether the parser stored the flag as a bool
                // or as a string.
                if (Convert.ToBoolean(json["error"]) == false)
                {
                    onDelAllMails();
                }
            });
        });
    }

    /// <summary>
    /// Sends the mail id under "Id". The direct reply only reaches HandlerError, and the switch
    /// routes the onDelMail command to its hook.
    /// </summary>
    protected void DeleteMail(string id)
    {
        string route = "mail.mailHandler.onDelMail";
        JsonObject data = new JsonObject();
        data["Id"] = id;
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }

    #endregion

    #region 活动和公告

    /// <summary>
    /// Uses the same route as GetTaskInfo, but the type is fixed at 3 instead of passed in. Replies
    /// listing quests reach subclasses through the onGetPlayerQuests switch case.
    /// </summary>
    protected void GetActivityList()
    {
        string route = "quest.questHandler.onGetPlayerQuests";
        JsonObject data = new JsonObject();
        data["Type"] = 3;//QuestType.Notice 公告 || QuestType.Event 活动 || QuestType.Show 推荐
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }
    /// <summary>
    /// Uses the singular quest route with an integer id under "Id". The switch's onGetPlayerQuest
    /// case carries the detail to the subclass.
    /// </summary>
    protected void GetActivityDetail(int id)
    {
        string route = "quest.questHandler.onGetPlayerQuest";
        JsonObject data = new JsonObject();
        data["Id"] = id;
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }

    /// <summary>
    /// Sends an empty body. The switch's onGetNotice case is the hook path for the result.
    /// </summary>
    protected void GetNotice()
    {
        string route = "manager.noticeHandler.onGetNotice";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }
    #endregion

    #region 商城相关
    //金币
    protected void GetGoldGoods()
    {
        // GetGoldGoods and GetDiamodGoods share this route and differ only in the type value. The
        // two results therefore arrive at the same onGetTradeConf override through the switch, and
        // a subclass must read the reply to tell them apart.
        string route = "object.playerHandler.onGetTradeConf";
        JsonObject data = new JsonObject();
        data["type"] = 1;//1:金币,0:钻石
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }
    //钻石
    protected void GetDiamodGoods()
    {
        string route = "object.playerHandler.onGetTradeConf";
        JsonObject data = new JsonObject();
        data["type"] = 0;//1:金币,0:钻石
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }
    #endregion
    #region 领取奖励
    //签到奖励
    protected void SignIn(int version)
    {
        // The reply callback is empty, so neither errors nor data are handled by this call. The
        // only hook for this command in this class is the onPlayerSignIn case of the switch.
        string route = "object.playerHandler.onPlayerSignIn";
        JsonObject data = new JsonObject();
        data["version"] = version;
        ServerProxy.Proxy.request(route, data, json =>
        {
        });
    }
    #endregion
    #region 售卖物品
    /// <summary>
    /// The reply goes to SellgiftCallBack on the main thread. Sellgift below reports through
    /// HandlerError instead, so in this class that hook receives item-sale replies only.
    /// </summary>
    protected void SellItems(int id, int count)
    {
        string route = "object.playerHandler.onSellItems";
        JsonObject data = new JsonObject();
        data["itemId"] = id;
        data["itemCount"] = count;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=>{
                SellgiftCallBack(json);
            });
        });
    }
    #endregion

    #region 购买物品
    /// <summary>
    /// The direct reply goes to OnBuyItemCallBack. Messages with the onBuyItems command reach a
    /// separate onBuyItems hook through the switch, so the two hooks can both fire for one
    /// purchase.
    /// </summary>
    protected void BuyItems(int id, int count)
    {
        string route = "object.playerHandler.onBuyItems";
        JsonObject data = new JsonObject();
        data["itemId"] = id;
        data["itemCount"] = count;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                OnBuyItemCallBack(json);
            });
        });
    }
    #endregion

    #region vip界面
    protected void GetVIPConfig()
    {
        string route = "object.playerHandler.onGetVipConfig";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }
    #endregion
    #region 读取邮件
    /// <summary>
    /// On success the hook receives the "Id" echoed in the reply, not the id argument, so the reply
    /// must carry that field. An error reply calls nothing, not even HandlerError.
    /// </summary>
    protected void ReadMail(string id)
    {
        string route = "mail.mailHandler.onReadMailItem";
        JsonObject data = new JsonObject();
        data["Id"] = id;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=>{
                if (Convert.ToBoolean(json["error"]) == false)
                {
                    OnReadMailItem(json["Id"].ToString());
                }
            });
        });
    }
    #endregion

    #region 赠送道具
    /// <summary>
    /// Sends the item, the count and the receiver under itemId, itemCount and recvId. The direct
    /// reply goes to onGiveProp; messages with the onGiveItems command go to onGiveItems through
    /// the switch.
    /// </summary>
    protected void GiveProp(int id, int Count, int receiverID)
    {
        string route = "object.playerHandler.onGiveItems";
        JsonObject data = new JsonObject();
        data["itemId"] = id;
        data["itemCount"] = Count;
        data["recvId"] = receiverID;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                onGiveProp(json);
            });
            
        });
    }
    #endregion
    //获取斩杀在线配置
    protected void GetTableConfig()
    {
        // Sends an empty body. Results reach subclasses only through the onGetTableConfig switch
        // case.
        string route = "object.playerHandler.onGetTableConfig";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }
    /// <summary>
    /// Both calls run in the same posted action, and the override runs before HandlerError. A
    /// subclass therefore sees the raw reply before any error handling reacts to it. The sent
    /// object is named input here and is passed unchanged to HandlerError.
    /// </summary>
    protected void ChangeAvatar(string url)
    {
        string route = "object.playerHandler.onSetPlayerAvatar";
        JsonObject input = new JsonObject();
        input["avatar"] = url;
        ServerProxy.Proxy.request(route, input, json =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                OnChangedAvatar(json);
                Utility.HandlerError(json, input);
            });
        });
    }
    #region 私人房
    /// <summary>
    /// Sends an empty body. The switch's onGetPrivateInfo case is the hook path for the result.
    /// </summary>
    protected void GetPrivateRoomInfo()
    {
        string route = "object.playerHandler.onGetPrivateInfo";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }

    /// <summary>
    /// This request goes to a connector route, not a player handler route, and always adds a fixed
    /// type of 4 next to the count and money. The reply goes straight to
    /// OnCreatePrivateRoomCallBack.
    /// </summary>
    protected void CreatePrivateRoom(int count, int money)
    {
        string route = "connector.entryPrivateHandler.enter";
        JsonObject data = new JsonObject();
        data["count"] = count;
        data["money"] = money;
        data["type"] = 4;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                OnCreatePrivateRoomCallBack(json);
            });
        });
    }

    /// <summary>
    /// The direct reply goes to OnBuyPrivateCountCallBack. The switch also routes the
    /// onBuyPrivateCount command to a separate hook.
    /// </summary>
    protected void BuyPrivateCount()
    {
        string route = "object.playerHandler.onBuyPrivateCount";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                OnBuyPrivateCountCallBack(json);
            });
        });
    }

    #endregion

    #region 幸运摇奖

    /// <summary>
    /// Uses a table route with an empty body. The draw data arrives through the onGetLuckDraw
    /// switch case.
    /// </summary>
    protected void GetLuckyDrawInfo()
    {
        string route = "table.tableHandler.onGetLuckDraw";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }
    /// <summary>
    /// The draw type is sent under "Type" with a capital T. The outcome reaches subclasses through
    /// the onUseLuckDraw switch case.
    /// </summary>
    protected void UseLuckDraw(int type)
    {
        string route = "table.tableHandler.onUseLuckDraw";
        JsonObject data = new JsonObject();
        data["Type"] = type;
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }

    /// <summary>
    /// The direct reply is posted to GetUnlockEnergyInfoCallBack. The switch separately routes the
    /// onGetUnlockEnergyInfo command to its own hook.
    /// </summary>
    protected void GetUnlockEnergyInfo()
    {
        string route = "object.playerHandler.onGetUnlockEnergyInfo";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                GetUnlockEnergyInfoCallBack(json);
            });
       });
    }

    /// <summary>
    /// The stone id is fixed at 15 for every call; only stoneCount comes from the caller. The
    /// result arrives through the onForgeCannonEnergy switch case.
    /// </summary>
    protected void ForgeCannonEnergy(int count)
    {
        string route = "object.playerHandler.onForgeCannonEnergy";
        JsonObject data = new JsonObject();
        data["stoneId"] = 15;
        data["stoneCount"] = count;
        ServerProxy.Proxy.request(route, data, json =>
        {
            Utility.HandlerError(json, data);
        });
    }

    #endregion
    //设置手机
    protected void SetPlayerBand(string oldPassWord, string nickname, string phone, string password)
    {
        // All four strings are sent exactly as given, with no local checks. The reply goes to
        // onSetPlayerBand on the main thread; the switch has no case for that name, so this
        // callback is the only path to the hook.
        string route = "object.playerHandler.onSetPlayerBand";
        JsonObject data = new JsonObject();
        data["oldPassWord"] = oldPassWord;
        data["nickname"] = nickname;
        data["phone"] = phone;
        data["password"] = password;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                onSetPlayerBand(json);
            });
        });
    }
    protected void GetExchangeConfig()
    {
        // Here even the HandlerError call is posted to the main thread. The configuration data
        // itself reaches subclasses through the onGetExchangeConfig switch case.
        string route = "object.playerHandler.onGetExchangeConfig";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(json, data);
            });
        });
    }

    /// <summary>
    /// phoneNum is sent for every type, not only when the type asks for it. The direct reply goes
    /// to ExChangeItemCallBack, and messages with the onExchangeItem command go to a separate hook.
    /// </summary>
    protected void ExChangeItem(int type,string PhoneNumber)
    {
        string route = "object.playerHandler.onExchangeItem";
        JsonObject data = new JsonObject();
        data["Type"] = type;  //兑换道具类型，0 表示耗材，1 表示话费
        data["phoneNum"] = PhoneNumber;//兑换得话费手机号
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                ExChangeItemCallBack(json);
            });
        });

    }

    /// <summary>
    /// Sends the order id, the amount under "cash" and the trade id under "trade_id"; the amount is
    /// a float. The reply is logged and passed to HandlerError, and the switch routes the
    /// onPlayerAuthOrder command to its hook.
    /// </summary>
    protected void PlayerAuthOrder(string orderID, int tradeID, float pay)
    {
        string route = "object.playerHandler.onPlayerAuthOrder";
        JsonObject data = new JsonObject();
        data["id"] = orderID;
        data["cash"] = pay;
        data["trade_id"] = tradeID;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Debug.Log(json);
                Utility.HandlerError(json, data);
            });
        });
    }

    /// <summary>
    /// Sends an empty body, and the reply goes only to PlayerLostOrderCallBack.
    /// </summary>
    protected void PlayerLostOrder()
    {
        string route = "object.playerHandler.onPlayerLostOrder";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                 PlayerLostOrderCallBack(json);
            });
           });
    }

    //检测玩家是否签到 onIsNeedSignIn
    protected void CheckIsNeedSignIn()
    {
        // Sends an empty body and passes the reply only to HandlerError, which runs on the main
        // thread.
        string route = "object.playerHandler.onIsNeedSignIn";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(json, data);
            });
        });
    }

    //vip 每日资格领取接口
    protected void PlayerNobleReward()
    {
        // The reward itself is handled, if at all, by the onPlayerNobleReward switch case; this
        // callback only forwards errors.
        string route = "object.playerHandler.onPlayerNobleReward";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(json, data);
            });
        });
    }

    #region 好友系统

    /// <summary>
    /// The FriendType value is cast to its integer, so the server sees the enum's numeric value.
    /// Page and limit are passed unchecked, and the list arrives through the onGetSocialListByType
    /// switch case.
    /// </summary>
    protected void Getsocial(int page, int limit, FriendType type)
    {
        string route = "social.socialHandler.onGetSocialListByType";
        JsonObject data = new JsonObject();
        data["page"] = page; data["limit"] = limit; data["type"] = (int)type;

        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(json, data);
            });
        });
    }

    /// <summary>
    /// The direct reply goes to RequiredsocialCallBack. Messages with the onRequestSocialByUid
    /// command reach a separate hook through the switch.
    /// </summary>
    protected void Requiredsocial(int uid)
    {
        string route = "social.socialHandler.onRequestSocialByUid";
        JsonObject data = new JsonObject();
        data["uid"] = uid;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                RequiredsocialCallBack(json);
            });
        });
    }

    /// <summary>
    /// Accepting and refusing both identify the request by a socialId string. Their results reach
    /// subclasses only through the onAcceptSocialId and onRefuseSocialId switch cases.
    /// </summary>
    protected void AcceptSocial(string socialId)
    {
        string route = "social.socialHandler.onAcceptSocialId";
        JsonObject data = new JsonObject();
        data["socialId"] = socialId;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(json, data);
            });
        });
    }

    protected void Refusesocial(string socialId)
    {
        string route = "social.socialHandler.onRefuseSocialId";
        JsonObject data = new JsonObject();
        data["socialId"] = socialId;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(json, data);
            });
        });
    }

    /// <summary>
    /// The direct reply goes to RelievesocialCallBack, and messages with the onRelieveSocialId
    /// command go to a separate hook.
    /// </summary>
    protected void Relievesocial(string socialId)
    {
        string route = "social.socialHandler.onRelieveSocialId";
        JsonObject data = new JsonObject();
        data["socialId"] = socialId;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                RelievesocialCallBack(json);
            });
        });
    }

    /// <summary>
    /// This friend check is sent to the object player handler, not the social handler. Its reply
    /// goes only to CheckSocialCanTrackCallBack.
    /// </summary>
    protected void CheckSocialCanTrack(int uid)
    {
        string route = "object.playerHandler.onSocialCanTrack";
        JsonObject data = new JsonObject();
        data["uid"] = uid;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                CheckSocialCanTrackCallBack(json);
            });
        });
    }

    /// <summary>
    /// Ignoring identifies the player by an integer uid, while RemoveIgnoreSocial identifies the
    /// entry by a socialId string. A caller must hold both values to undo an ignore.
    /// </summary>
    protected void Ignoresocial(int uid)
    {
        string route = "social.socialHandler.onIgnoreSocial";
        JsonObject data = new JsonObject();
        data["uid"] = uid;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                IgnoresocialCallBack(json);
            });
        });
    }


    protected void RemoveIgnoreSocial(string socialId)
    {
        string route = "social.socialHandler.onRemoveIgnoreSocial";
        JsonObject data = new JsonObject();
        data["socialId"] = socialId;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                RemoveIgnoreSocialCallBack(json);
            });
        });
    }

    /// <summary>
    /// The message text is sent unchanged. The direct reply goes to SocialMessageCallBack, and
    /// incoming messages with the onSocialMessage command reach a separate hook.
    /// </summary>
    protected void SocialMessage(string socialId, string message)
    {
        string route = "social.socialHandler.onSocialMessage";
        JsonObject data = new JsonObject();
        data["socialId"] = socialId;
        data["message"] = message;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                SocialMessageCallBack(json);
            });
        });
    }

    /// <summary>
    /// The direct reply goes to ReadMessageSocialCallBack. The switch also routes the
    /// onSocialReadMessage command to its own hook.
    /// </summary>
    protected void ReadMessageSocial(string socialId)
    {
        string route = "social.socialHandler.onSocialReadMessage";
        JsonObject data = new JsonObject();
        data["socialId"] = socialId;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                ReadMessageSocialCallBack(json);
            });
        });
    }

    /// <summary>
    /// The uid is sent as an integer here. The profile arrives through the onGetSocialPlayerByUid
    /// switch case.
    /// </summary>
    protected void GetPlayerSocial(int uid)
    {
        string route = "social.socialHandler.onGetSocialPlayerByUid";
        JsonObject data = new JsonObject();
        data["uid"] = uid;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(json, data);
            });
        });
    }
    /// <summary>
    /// Unlike GetPlayerSocial, the uid is sent as a string, so it appears as a JSON string and not
    /// a number. The result arrives through the onSelectSocialPlayerByUid switch case.
    /// </summary>
    protected void SelectSocialPlayerByUid(string uid)
    {
        string route = "social.socialHandler.onSelectSocialPlayerByUid";
        JsonObject data = new JsonObject();
        data["uid"] = uid;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(json, data);
            });
        });
    }
    /// <summary>
    /// The seat is identified by chairId, so this works only at a table. The reply goes straight to
    /// GetRoleInfoCallBack.
    /// </summary>
    public void GetRoleInfo(int chairID)
    {
        string route = "table.tableHandler.onGetRoleInfo";
        JsonObject data = new JsonObject();
        data["chairId"] = chairID;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                GetRoleInfoCallBack(json);
            });
        });
    }

    /// <summary>
    /// 小游戏的检查入口 @(1:nobiliti 2:advanceKing 3:week 4:month 5:middleKing 6:fruits)
    /// </summary>
    /// <param name="id"></param>
    public void CheckEntrance(int id)
    {
        // The reply goes only to CheckEntranceCallBack. Which id values the server accepts is
        // decided by the server, not checked here.
        string route = "object.playerHandler.onPlayerCheckMiniEnter";
        JsonObject data = new JsonObject();
        data["id"] = id;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                CheckEntranceCallBack(json);
            });
        });
    }
    #endregion
    #region 礼品
    /// <summary>
    /// The target player's uid, the gift id and the count are sent as integers. The reply goes to
    /// SendGiftSocialCallBack, the same hook GiftToPlayer uses.
    /// </summary>
    protected void SendGiftSocial(int uid, int giftId, int count)
    {
        string route = "object.playerHandler.onSendGiftMailToPlayer";
        JsonObject data = new JsonObject();
        data["uid"] = uid;
        data["giftId"] = giftId;
        data["count"] = count;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                SendGiftSocialCallBack(json);
            });
        });
    }
    /// <summary>
    /// Sends an empty body. The gift list reaches subclasses through the onGetPlayerGift switch
    /// case.
    /// </summary>
    protected void GetPlayerGift()
    {
        string route = "object.playerHandler.onGetPlayerGift";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(json, data);
            });
        });
    }

    /// <summary>
    /// The request and the reply are both logged before HandlerError runs. The switch's onSellGifts
    /// case is the hook path for the result.
    /// </summary>
    protected void Sellgift(int giftId, int count)
    {
        string route = "object.playerHandler.onSellGifts";
        JsonObject data = new JsonObject();
        data["giftId"] = giftId;
        data["giftCount"] = count;
        ServerProxy.Proxy.request(route, data, json =>
        {
           UniRx.MainThreadDispatcher.Post(()=> {
                Debug.Log($"SellGift input {data.ToString()}, json:{json.ToString()}");
                Utility.HandlerError(json, data);
           });
        });
    }

    /// <summary>
    /// Sends an empty body. The raw reply is logged and then handed to HandlerError.
    /// </summary>
    protected void ResetPlayerRank()
    {
        string route = "object.playerHandler.onResetPlayerRank";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Debug.Log(json.ToString());
                Utility.HandlerError(json, data);
            });
        });
    }
    /// <summary>
    /// Uses a table route and picks the receiver by chairId instead of uid. The reply shares
    /// SendGiftSocialCallBack with SendGiftSocial, so that hook must handle replies from both
    /// routes.
    /// </summary>
    protected void GiftToPlayer(int chairId, int giftId, int count)
    {
        string route = "table.tableHandler.onGiftToPlayer";
        JsonObject data = new JsonObject();
        data["chairId"] = chairId;
        data["giftId"] = giftId;
        data["count"] = count;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                SendGiftSocialCallBack(json);
            });
        });
    }

    #endregion

    #region 修改昵称
    /// <summary>
    /// The new nickname is sent as given. The reply goes only to ChangeNickNameCallBack.
    /// </summary>
    protected void ChangeNickName(string nickName)
    {
        string route = "object.playerHandler.onSetPlayerNickname";
        JsonObject data = new JsonObject();
        data["nickname"] = nickName;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                ChangeNickNameCallBack(json);
            });
        });
    }

    #endregion
    #region CDKey
    /// <summary>
    /// The key is sent unchanged on the spree route. The direct reply goes to
    /// ExchangeCDKeyCallBack, and messages with the onGetSpreeReward command reach a separate hook.
    /// </summary>
    protected void ExchangeCDKey(string cdKey)
    {
        string route = "object.spreeHandler.onGetSpreeReward";
        JsonObject data = new JsonObject();
        data["key"] = cdKey;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                ExchangeCDKeyCallBack(json);
            });
        });
    }
    #endregion
    #region 水果盘
    /// <summary>
    /// Sends the multiplier under "multi". The direct reply goes to WaterSlotBeginCallBack, while
    /// messages with the onCheckWaterMarginBox command go to their own hook.
    /// </summary>
    protected void GetWaterSlotData(int multi)
    {
        string route = "object.playerHandler.onCheckWaterMarginBox";
        JsonObject data = new JsonObject();
        data["multi"] = multi;
        ServerProxy.Proxy.request(route, data, json =>
           {
               UniRx.MainThreadDispatcher.Post(() => {
                   WaterSlotBeginCallBack(json);
               });
           });
    }
    /// <summary>
    /// Uses a mini-game handler route with an empty body. The reply goes only to
    /// GetWaterSlotRankCallBack.
    /// </summary>
    protected void GetWaterSlotRank()
    {
        string route = "miniHu.miniHuHandler.onGetHuGreatRewardList";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                GetWaterSlotRankCallBack(json);
            });
        });
    }

    #endregion
    #region 抢庄牛牛
    /// <summary>
    /// The reply only reaches HandlerError. The state data itself comes through the
    /// onGetEveryColorInfo switch case.
    /// </summary>
    protected void GetEveryColorInfo()
    {
        string route = "miniColor.colorHandler.onGetEveryColorInfo";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(json, data);
            });
        });
    }
    #endregion
    #region  抢庄红黑
    /// <summary>
    /// This method and the next four send the same type and multi payload and differ only in the
    /// route's handler: player handler outside a room, table handler inside one, then three
    /// mini-game handlers. All five post to LotteryBetCallBack, so the hook cannot tell which one
    /// was used unless the reply says so. Callers pick the variant that matches where the player
    /// is.
    /// </summary>
    protected void LotteryBetOutOfRoom(int type,int multi)
    {
        string route = "object.playerHandler.onPlayerColorMulti";
        JsonObject data = new JsonObject();
        data["type"] = type;
        data["multi"] = multi;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                LotteryBetCallBack(json);
            });
        });
    }
    protected void LotteryBetInRoom(int type, int multi)
    {
        string route = "table.tableHandler.onPlayerColorMulti";
        JsonObject data = new JsonObject();
        data["type"] = type;
        data["multi"] = multi;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                LotteryBetCallBack(json);
            });
        });
    }

    protected void LotteryBetRBWarRoom(int type, int multi)
    {
        string route = "miniBlack.blackHandler.onPlayerColorMulti";
        JsonObject data = new JsonObject();
        data["type"] = type;
        data["multi"] = multi;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                LotteryBetCallBack(json);
            });
        });
    }

    protected void LotteryBetBullFightRoom(int type, int multi)
    {
        string route = "miniBull.bullHandler.onPlayerColorMulti";
        JsonObject data = new JsonObject();
        data["type"] = type;
        data["multi"] = multi;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                LotteryBetCallBack(json);
            });
        });
    }

    protected void LotteryBetSlotMachineRoom(int type, int multi)
    {
        string route = "miniShake.shakeHandler.onPlayerColorMulti";
        JsonObject data = new JsonObject();
        data["type"] = type;
        data["multi"] = multi;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                LotteryBetCallBack(json);
            });
        });
    }

    /// <summary>
    /// Sends an empty body. Rankings arrive through the onGetEveryColorRank switch case.
    /// </summary>
    protected void GetLotteryRank()
    {
        string route = "miniColor.colorHandler.onGetEveryColorRank";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(json, data);
            });
        });
    }

    /// <summary>
    /// Sends an empty body. Past results arrive through the onGetEveryColorOutCome switch case.
    /// </summary>
    protected void GetLotteryTrend()
    {
        string route = "miniColor.colorHandler.onGetEveryColorOutCome";
        JsonObject data = new JsonObject();
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(json, data);
            });
        });
    }
    //聊天喇叭
    protected void SendLoudSpeaker(string message)
    {
        // The text is sent under "content", and the reply goes to SendLoudSpeakerCallBack. Horn
        // messages from the server come back through the switch, where isOpenLoudSpeake filters
        // them.
        string route = "object.playerHandler.onPlayerChatHorn";
        JsonObject data = new JsonObject();
        data["content"] = message;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                SendLoudSpeakerCallBack(json);
            });
        });
    }
    //连押
    protected void ContinueBetOutOfRoom(string message)
    {
        // The repeated bets are sent as a single string under "multiArray", not as a JSON array,
        // so the caller must encode them before the call. This method and the next four differ
        // only in route and all report to LotteryBetCallBack, just like the single-bet family.
        string route = "object.playerHandler.onPlayerColorMultiContinue";
        JsonObject data = new JsonObject();
        data["multiArray"] = message;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                LotteryBetCallBack(json);
            });
        });
    }

    protected void ContinueBetInRoom(string message)
    {
        string route = "table.tableHandler.onPlayerColorMultiContinue";
        JsonObject data = new JsonObject();
        data["multiArray"] = message;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                LotteryBetCallBack(json);
            });
        });
    }

    protected void ContinueBetRBWarRoom(string message)
    {
        string route = "miniBlack.blackHandler.onPlayerColorMultiContinue";
        JsonObject data = new JsonObject();
        data["multiArray"] = message;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                LotteryBetCallBack(json);
            });
        });
    }
    
    protected void ContinueBetBullFightRoom(string message)
    {
        string route = "miniBull.bullHandler.onPlayerColorMultiContinue";
        JsonObject data = new JsonObject();
        data["multiArray"] = message;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                LotteryBetCallBack(json);
            });
        });
    }

    protected void ContinueBetSlotMachineRoom(string message)
    {
        string route = "miniShake.shakeHandler.onPlayerColorMultiContinue";
        JsonObject data = new JsonObject();
        data["multiArray"] = message;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                LotteryBetCallBack(json);
            });
        });
    }

    #endregion

    #region 螃蟹红包

    /// <summary>
    /// The only caller in this class is the OnClick handler set up in onRedPacketsTime. The reply
    /// goes to the private OnOpenRedPacketCallBack, which acts only on failure.
    /// </summary>
    protected void CrabRedPacket(int id)
    {
        string route = "redPackets.redPacketsHandler.onOpenRedPacket";
        JsonObject data = new JsonObject();
        data["id"] = id;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                OnOpenRedPacketCallBack(json);
            });
        });
    }

    #endregion

    #region EnterVSRoom
    /// <summary>
    /// The room type is sent under "type". The configuration arrives through the onGetPvPRoomConfig
    /// switch case.
    /// </summary>
    protected void GetPvPRoomConfig(int type)
    {
        string route = "object.playerHandler.onGetPvPRoomConfig";
        JsonObject data = new JsonObject();
        data["type"] = type;
        ServerProxy.Proxy.request(route, data, json =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(json, data);
            });
        });
    }
    #endregion
    #region EnterWaterDiceRoom
    protected void PlayerOpenWaterDicePage()
    {
        // From here on the request object is named json and the reply re, the reverse of the
        // naming used above. The direct reply goes to onPlayerOpenDicePageCallBack, and messages
        // with the onPlayerOpenDicePage command reach a separate hook.
        string route = "object.playerHandler.onPlayerOpenDicePage";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                onPlayerOpenDicePageCallBack(re);
            });
        });
    }
    protected void StartBetOnWaterDice(int type,int multi)
    {
        // The bet type and the multiplier are sent as integers. The direct reply goes to
        // StartBetOnWaterDiceCallBack, and messages with the onPlayerHuDiceCheck command reach a
        // separate hook.
        string route = "object.playerHandler.onPlayerHuDiceCheck";
        JsonObject json = new JsonObject();
        json["type"] = type;
        json["multi"] = multi;
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                StartBetOnWaterDiceCallBack(re);
            });
        });
    }
    #endregion
    #region EnterWaterDiceRoom
    protected void GetSignInPage()
    {
        // Sends an empty body. The page data arrives through the onGetSignPage switch case.
        string route = "object.playerHandler.onGetSignPage";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }
    protected void PlayerSignInNew()
    {
        // The direct reply goes to PlayerSignInNewCallBack. The switch also routes the
        // onPlayerSignInNew command to its own hook.
        string route = "object.playerHandler.onPlayerSignInNew";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                PlayerSignInNewCallBack(re);
            });
        });
    }
    protected void PlayerSinInContinueNew(int day)
    {
        // The day number is sent as given. The reward arrives through the onPlayerSignInRewardNew
        // switch case.
        string route = "object.playerHandler.onPlayerSignInRewardNew";
        JsonObject json = new JsonObject();
        json["day"] = day;
        ServerProxy.Proxy.request(route, json, re =>
        {
           UniRx.MainThreadDispatcher.Post(() => {
               Utility.HandlerError(re, json);
           });
        });
    }
    #endregion
    #region 购买钻石折扣信息
    protected void GetDiscountPay()
    {
        // Sends an empty body. The discount data reaches subclasses through the onGetDiscountPay
        // switch case.
        string route = "object.payHandler.onGetDiscountPay";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }
    #endregion
    #region 手机验证请求
    protected void AuthenPhone(string phoneNo, string authenCode)
    {
        // This method and AuthenPhoneInTable send the same phone and code fields and share
        // onSetPlayerAuthPhoneCallBack. Only the route differs, player handler here and table
        // handler there, so callers choose by whether the player is seated.
        string route = "object.playerHandler.onSetPlayerAuthPhone";
        JsonObject json = new JsonObject();
        json["phone"] = phoneNo;
        json["code"] = authenCode;
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                onSetPlayerAuthPhoneCallBack(re);
            });
        });
    }

    protected void AuthenPhoneInTable(string phoneNo, string authenCode)
    {
        string route = "table.tableHandler.onSetPlayerAuthPhone";
        JsonObject json = new JsonObject();
        json["phone"] = phoneNo;
        json["code"] = authenCode;
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                onSetPlayerAuthPhoneCallBack(re);
            });
        });
    }
    #endregion
    #region 求请入口信息
    protected void GetCasionEntranceInfo(bool isNew = false)
    {
        // isNew defaults to false and is sent as a JSON boolean. The entry data arrives through
        // the onPlayerOpenMiniPager switch case.
        string route = "object.playerHandler.onPlayerOpenMiniPager";
        JsonObject json = new JsonObject();
        json["isNew"] = isNew;
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }
    #endregion
    #region 兑换礼包抽奖
    protected void GetRechargeLuckyDrawInfo()
    {
        // Sends an empty body. The draw data arrives through the onGetPaidLuckDraw switch case.
        string route = "object.payHandler.onGetPaidLuckDraw";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }
    protected void StartLuckyDrawInfo(int type)
    {
        // The draw type uses the capitalised "Type" key, as UseLuckDraw does. The outcome arrives
        // through the onUsePaidLuckDraw switch case.
        string route = "object.payHandler.onUsePaidLuckDraw";
        JsonObject json = new JsonObject();
        json["Type"] = type;
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }
    #endregion
    #region 排行榜
    protected void GetRankFishPage()
    {
        // Sends an empty body. The page data arrives through the onGetRankFishPage switch case.
        string route = "world.rankFishHandler.onGetRankFishPage";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }
    protected void GetWeekRankList()
    {
        // Sends an empty body. The weekly list arrives through the onGetWeekRankList switch case.
        string route = "world.rankFishHandler.onGetWeekRankList";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }
    protected void GetDailyRankList(int whichDay)
    {
        // The day selector is sent under the key "type", not "day". The list comes back through
        // the onGetFishRankList switch case.
        string route = "world.rankFishHandler.onGetFishRankList";
        JsonObject json = new JsonObject();
        json["type"] = whichDay;
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }

    protected void GetPersonalRankRewardList()
    {
        // Sends an empty body. The reward list arrives through the onGetRankFishRewardList switch
        // case.
        string route = "world.rankFishHandler.onGetRankFishRewardList";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }

    protected void GetWeekRankListLog()
    {
        // Sends an empty body. The history arrives through the onGetWeekRankListLog switch case.
        string route = "world.rankFishHandler.onGetWeekRankListLog";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }

    public void GetPersonalReward(string date, int week,string flag)
    {
        // The request is logged before it is sent, and the raw reply is logged on the delivering
        // thread before HandlerError is posted. The date is sent as a string, exactly as the
        // caller formats it.
        string route = "world.rankFishHandler.onGetRankFishReward";
        JsonObject json = new JsonObject();
        json["date"] = date;
        json["week"] = week;
        json["flag"] = flag;
        Debug.Log(json.ToString());
        ServerProxy.Proxy.request(route, json, re =>
        {
            Debug.Log(re);
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }
    public void GetShareToWechatReward(string ShareUrl)
    {
        // The reply is only logged on the main thread. No hook or error handler sees it, so a
        // failure here is silent apart from the log.
        string route = "object.playerHandler.onPlayerShareUrl";
        JsonObject json = new JsonObject();
        json["url"] = ShareUrl;
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Debug.Log(re.ToString());
            });
        });
    }
    #endregion

    #region 获取PV数
    protected void GetPVPConfig()
    {
        // The reply is logged, then handed to HandlerError. The data reaches subclasses through
        // the onGetPvPConfig switch case.
        string route = "object.playerHandler.onGetPvPConfig";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Debug.Log(re.ToString());
                Utility.HandlerError(re, json);
            });
        });
    }
    #endregion
    #region 任务

    protected void GetTaskInfo(int type)
    {
        // Shares its route with GetActivityList, but here the caller chooses the type. Both
        // methods' results arrive at the same onGetPlayerQuests switch case.
        string route = "quest.questHandler.onGetPlayerQuests";
        JsonObject json = new JsonObject();
        json["Type"] = type;
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }

    protected void GetPlayerQuestReward(int Id)
    {
        // The quest id is sent under "Id". The result arrives through the onGetPlayerQuestReward
        // switch case.
        string route = "object.playerHandler.onGetPlayerQuestReward";
        JsonObject json = new JsonObject();
        json["Id"] = Id;
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }
    /// <summary>
    /// 获取进度领取记录
    /// </summary>
    protected void GetPlayerOpenQuestPager()
    {
        // Sends an empty body. The record arrives through the onPlayerOpenQuestPager switch case.
        string route = "object.playerHandler.onPlayerOpenQuestPager";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }

    public void GetQuestStepReward(int type, int Id)
    {
        // The Id parameter is sent under the key "index". Its meaning is given by the inline
        // comment on that line.
        string route = "object.playerHandler.onPlayerGetQuestStepReward";
        JsonObject json = new JsonObject();
        json["type"] = type;//任务类型
        json["index"] = Id;//通关百之几
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Utility.HandlerError(re, json);
            });
        });
    }
    #endregion
    #region 明日礼包
    public void GetTommowGiftPage()
    {
        // Sends an empty body. The reply is logged, and the page data arrives through the
        // onPlayerTomorrowPage switch case.
        string route = "object.playerHandler.onPlayerTomorrowPage";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Debug.Log(re.ToString());
                Utility.HandlerError(re, json);
            });
        });
    }

    public void GetTommowGift()
    {
        // The reward result reaches subclasses through the onGetPlayerTomorrowReward switch case.
        string route = "object.playerHandler.onGetPlayerTomorrowReward";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Debug.Log(re.ToString());
                Utility.HandlerError(re, json);
            });
        });
    }
    #endregion
    #region 限时礼包
    public void GetDiscountPayArray()
    {
        // Sends an empty body. The result arrives through the onGetDiscountPayArray switch case.
        string route = "object.payHandler.onGetDiscountPayArray";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Debug.Log(re.ToString());
                Utility.HandlerError(re, json);
            });
        });
    }
    public void GetTimerPay()
    {
        // Sends an empty body. The result arrives through the onGetTimerPay switch case.
        string route = "object.payHandler.onGetTimerPay";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Debug.Log(re.ToString());
                Utility.HandlerError(re, json);
            });
        });
    }

    //每日更新
    public void GetDailyUpdatePay()
    {
        // Sends an empty body. The result arrives through the onGetDailyUpdatePay switch case.
        string route = "object.payHandler.onGetDailyUpdatePay";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Debug.Log(re.ToString());
                Utility.HandlerError(re, json);
            });
        });
    }
    //幸运动
    public void GetPlayerPayLuck()
    {
        // Sends an empty body. The result arrives through the onGetLuckPayList switch case.
        string route = "object.payHandler.onGetLuckPayList";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                // gameObject is read inside the posted action, so the Unity object is accessed on
                // the main thread.
                Debug.Log(gameObject.name);
                Debug.Log(re.ToString());
                Utility.HandlerError(re, json);
            });
        });
    }

    public void GetNobleRewardConfig()
    {
        // Sends an empty body. The configuration arrives through the onGetNobleRewardConfig switch
        // case.
        string route = "object.payHandler.onGetNobleRewardConfig";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                Debug.Log(re.ToString());
                Utility.HandlerError(re, json);
            });
        });
    }

    #endregion

    public void GetPageJumpFlag()
    {
        // Sends an empty body, and the reply goes only to onGetPageJumpFlagCallBack.
        string route = "object.playerHandler.onGetPageJumpFlag";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                onGetPageJumpFlagCallBack(re);
            });
        });
    }

    //好友邀请
    public void SocialInvitationMessage(string socialId, string param)
    {
        // The invitation type is fixed at 0, and param is passed through as an opaque string. The
        // direct reply goes to OnSocialInvitationMessageCallBack, and incoming invitations with
        // the onSocialInvitationMessage command reach a separate hook.
        string route = "social.socialHandler.onSocialInvitationMessage";
        JsonObject json = new JsonObject();
        json["socialId"] = socialId;
        json["type"] = 0;
        json["param"] = param;
        ServerProxy.Proxy.request(route, json, si =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                OnSocialInvitationMessageCallBack(si);
            });
        });
    }

    #region 检查好友房间是否存在/或财富/身份是否满足
   public void CheckPrivateEnter(string tableId)
    {
        // The closure captures tableId and passes it to the hook as its second argument. The hook
        // therefore knows which room was checked even when the reply does not repeat it.
        string route = "connector.entryCheckHandler.checkPrivateEnter";
        JsonObject data = new JsonObject();
        data["tableId"] = tableId;
        ServerProxy.Proxy.request(route, data, json => {
            UniRx.MainThreadDispatcher.Post(()=> {
                OnCheckPrivateEnterCallBack(json, tableId);
            });
        });
    }

    #endregion

    #region 虚拟机
    //1.打开弹框拿倍数表
    public void GetFruitMachineConfig()
    {
        // The reply goes only to onGetFruitsConfig. This call comes first in the sequence numbered
        // by the inline comments.
        string route = "miniFruits.miniFruitsHandler.onGetFruitsConfig";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                onGetFruitsConfig(re);
            });
        });
    }
    //2.押注转动
    public void OnFruitMachineBalance(List<int> bets)
    {
        // Spin and compare share this route and the name "Fruits", and the action field selects
        // the operation. Action 0 carries the bet list under multiArr, while action 1 carries
        // diceType and coin instead. The request is logged before sending, and the reply goes to
        // onPlayerCheckResult.
        string route = "object.playerHandler.onPlayerMiniMulti";
        JsonObject json = new JsonObject();
        json["multiArr"] = bets;
        json["action"] = 0;
        json["name"] = "Fruits";
        Debug.Log(json.ToString());
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                onPlayerCheckResult(re);
            });
        });
    }

    public void OnFruitMachineTableBalance(List<int> bets)
    {
        // Identical to OnFruitMachineBalance but sent on the table handler route, for use while
        // seated. It reports to the same onPlayerCheckResult hook.
        string route = "table.tableHandler.onPlayerMiniMulti";
        JsonObject json = new JsonObject();
        json["multiArr"] = bets;
        json["action"] = 0;
        json["name"] = "Fruits";
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                onPlayerCheckResult(re);
            });
        });
    }
    //3.猜大小
    public void OnFruitMachineComparison(bool isbig, long coin)
    {
        // Action 1 sends the big-or-small choice as a JSON boolean under diceType, together with
        // the coin amount as a long. The reply goes to onCompareDice.
        string route = "object.playerHandler.onPlayerMiniMulti";
        JsonObject json = new JsonObject();
        json["diceType"] = isbig;
        json["coin"] = coin;
        json["action"] = 1;
        json["name"] = "Fruits";
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                onCompareDice(re);
            });
        });
    }

    public void OnFruitMachineTableComparison(bool isbig, long coin)
    {
        // The table-route twin of OnFruitMachineComparison. It reports to the same onCompareDice
        // hook.
        string route = "table.tableHandler.onPlayerMiniMulti";
        JsonObject json = new JsonObject();
        json["diceType"] = isbig;
        json["coin"] = coin;
        json["action"] = 1;
        json["name"] = "Fruits";
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                onCompareDice(re);
            });
        });
    }
    #endregion

    public void GetBrokenSafePay(bool isGold, bool isMiniGame)
    {
        // isGold becomes 1 or 0 under "type", while isMiniGame is sent as a raw boolean under
        // "gameType". For example, isGold false with isMiniGame true sends type 0 and gameType
        // true. The offer itself arrives through the onGetBrokenSafePay switch case.
        string route = "object.payHandler.onGetBrokenSafePay";
        JsonObject json = new JsonObject();
        json["type"] = isGold ? 1 : 0;
        json["gameType"] = isMiniGame;
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                Debug.Log(re);
                Utility.HandlerError(re, json);
            });
        });
    }

    /// <summary>
    /// 请求推介离开的游戏房间
    /// </summary>
    public void OnCommendExitGame()
    {
        // Sends an empty body, and the reply goes only to onCommendExit.
        string route = "object.playerHandler.onRecommendExit";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                onCommendExit(re);
            });
        });
    }

    /// <summary>
    /// 游戏内点击跳转大厅游戏
    /// </summary>
    public void onCheckQuickStartJump(int type)
    {
        // The type is sent as given, and the reply goes only to onCheckQuickStartGame.
        string route = "object.playerHandler.onCheckQuickStartGame";
        JsonObject json = new JsonObject();
        json["type"] = type;
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(() =>
            {
                onCheckQuickStartGame(re);
            });
        });
    }

    /// <summary>
    /// 获取当前 传入的类型 的道具的礼包ID
    /// </summary>
    public void GetGiftPaidContents()
    {
        // Sends an empty body and takes no parameter. The reply goes only to
        // onGetGiftPaidContents.
        string route = "object.playerHandler.onGetGiftPaidContents";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                onGetGiftPaidContents(re);
            });
        });
    }

    /// <summary>
    /// 注销账号
    /// </summary>
    public void OnLogoutAccount(string code)
    {
        // The code is sent unchanged, and the reply goes only to onCancellationAccount. Nothing
        // here changes local state or leaves the scene.
        string route = "object.playerHandler.onCancellationAccount";
        JsonObject json = new JsonObject();
        json["code"] = code;
        ServerProxy.Proxy.request(route, json, re =>{
            UniRx.MainThreadDispatcher.Post(() => {
                onCancellationAccount(re);
            });
        });
    }

    /// <summary>
    /// 获取在线奖励配置
    /// </summary>
    public void GetOnlineRewardConfig()
    {
        // Sends an empty body, and the reply goes only to onGetOnlineRewardConfig.
        string route = "object.playerHandler.onGetOnlineRewardConfig";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re => {
            UniRx.MainThreadDispatcher.Post(()=> {
                onGetOnlineRewardConfig(re);
            });
        });
    }

    /// <summary>
    /// 请求幸运在线转盘
    /// </summary>
    public void StartOnlineDraw()
    {
        // Sends an empty body, and the reply goes only to onLuckOnlineReward.
        string route = "object.playerHandler.onLuckOnlineReward";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                onLuckOnlineReward(re);
            });
        });
    }


    /// <summary>
    /// 实名认证
    /// </summary>
    public void OnCheckAuthLisence(int AuthType,Dictionary<string,string> paramDic)
    {
        // Every pair in paramDic is copied into the request first, and "type" is written last. A
        // "type" key in the dictionary is therefore replaced by AuthType: a dictionary holding
        // type "x" sent with AuthType 2 arrives as type 2. paramDic must not be null, since the
        // foreach would throw.
        string route = "object.playerHandler.onAuthRealName";
        JsonObject json = new JsonObject();
        foreach (var item in paramDic)
        {
            json[item.Key] = item.Value;
        }
        json["type"] = AuthType;
        Debug.Log(json.ToString());
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(() => {
                onAuthRealName(re);
            });
        });
    }
    /// <summary>
    /// 请求打开实名认证界面
    /// </summary>
    public void OnSeletedAuthWay()
    {
        // Sends an empty body, and the reply goes only to onGetAuthRealNameMethod.
        string route = "object.playerHandler.onGetAuthRealNameMethod";
        JsonObject json = new JsonObject();
        ServerProxy.Proxy.request(route, json, re =>
        {
            UniRx.MainThreadDispatcher.Post(()=> {
                onGetAuthRealNameMethod(re);
            });
        });
    }


    #region 服务器消息响应

    /// <summary>
    /// The WorldChat handler that EnterWorld subscribes. The whole dispatch is posted to the main
    /// thread, so every hook below runs on the main thread.
    /// </summary>
    protected virtual void onWorldChat(JsonObject json)
    {
        UniRx.MainThreadDispatcher.Post(()=>{
            // Unity's overloaded equality makes a destroyed component compare equal to null. If
            // this object was destroyed after the message was queued, the dispatch is skipped
            // instead of calling hooks on a dead object.
            if (this == null)
            {
                return;
            }
            // Each known command calls exactly one hook, and any unknown command falls to the
            // default case and is dropped. A new server message needs both a case here and a hook.
            switch (json["command"].ToString())
            {
                case "onGetPlayerInfo":
                    onGetPlayerInfo(json);
                    break;
                case "onGetRankList":
                    onGetRankList(json);
                    break;
                case "onGetMailList":
                    onGetMailList(json);
                    break;
                case "onGetMailItem":
                    onGetMailItem(json);
                    break;
                case "onGetPlayerQuests":
                    onGetPlayerQuests(json);
                    break;
                case "onGetPlayerQuest":
                    onGetPlayerQuest(json);
                    break;
                case "onDelMail":
                    onDelMail(json);
                    break;
                case "onWorldHornChat":
                    // The horn type is parsed from its text form and checked by isOpenLoudSpeake.
                    // Filtered horns are dropped before onWorldHornChat sees them.
                    int hornType = Convert.ToInt32(json["type"].ToString());
                    if (isOpenLoudSpeake(hornType))
                    {
                        onWorldHornChat(json);
                    }
                    break;
                case "onGetNotice":
                    onGetNotice(json);
                    break;
                case "onGetTradeConf":
                    onGetTradeConf(json);
                    break;
                case "onPlayerSignIn":
                    onPlayerSignIn(json);
                    break;
                case "onSellItems":
                    onSellItems(json);
                    break;
                case "onBuyItems":
                    onBuyItems(json);
                    break;
                case "onGetVipConfig":
                    onGetVipConfig(json);
                    break;
                case "onGetPlayerBag":
                    onGetPlayerBag(json);
                    break;
                case "onGiveItems":
                    onGiveItems(json);
                    break;
                case "onGetTableConfig":
                    onGetTableConfig(json);
                    break;
                case "onGetPrivateInfo":
                    onGetPrivateInfo(json);
                    break;
                case "onBuyPrivateCount":
                    onBuyPrivateCount(json);
                    break;
                case "onGetLuckDraw":
                    onGetLuckDraw(json);
                    break;
                case "onUseLuckDraw":
                    onUseLuckDraw(json);
                    break;
                case "onGetUnlockEnergyInfo":
                    onGetUnlockEnergyInfo(json);
                    break;
                case "onForgeCannonEnergy":
                    onForgeCannonEnergy(json);
                    break;
                case "onSysMailReceived":
                    onSysMailReceived(json);
                    break;
                case "onGetExchangeConfig":
                    onGetExchangeConfig(json);
                    break;
                case "onExchangeItem":
                    onExchangeItem(json);
                    break;
                case "onPlayerAuthOrder":
                    onPlayerAuthOrder(json);
                    break;
                case "onSignInNotify":
                    onSignInNotify(json);
                    break;
                case "onPlayerNobleReward":
                    onPlayerNobleReward(json);
                    break;
                case "onRequestSocialByUid":
                    onRequestSocialByUid(json);
                    break;
                case "onGetSocialListByType":
                    onGetSocialListByType(json);
                    break;
                case "onAcceptSocialId":
                    onAcceptSocialId(json);
                    break;
                case "onRefuseSocialId":
                    onRefuseSocialId(json);
                    break;
                case "onRelieveSocialId":
                    onRelieveSocialId(json);
                    break;
                case "onIgnoreSocial":
                    onIgnoreSocial(json);
                    break;
                case "onRemoveIgnoreSocial":
                    onRemoveIgnoreSocial(json);
                    break;
                case "onSocialMessage":
                    onSocialMessage(json);
                    break;
                case "onSocialReadMessage":
                    onSocialReadMessage(json);
                    break;
                case "onGetSocialPlayerByUid":
                    onGetSocialPlayerByUid(json);
                    break;
                case "onSendGiftMailToPlayer":
                    onSendGiftMailToPlayer(json);
                    break;
                case "onGetPlayerGift":
                    onGetPlayerGift(json);
                    break;
                case "onSellGifts":
                    onSellGifts(json);
                    break;
                case "onSysSocialNotify":
                    onSysSocialNotify(json);
                    break;
                case "onRequestSocialId":
                    onRequestSocialId(json);
                    break;
                case "onCheckWaterMarginBox":
                    onCheckWaterMarginBox(json);
                    break;
                case "onGetSpreeReward":
                    onGetSpreeReward(json);
                    break;
                case "onGetEveryColorInfo":
                    onGetEveryColorInfo(json);
                    break;
                case "onColorBalance":
                    onColorBalance(json);
                    break;
                case "onGetEveryColorRank":
                    onGetEveryColorRank(json);
                    break;
                case "onGetEveryColorOutCome":
                    onGetEveryColorOutCome(json);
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
                case "onRedPacketsTime":
                    onRedPacketsTime(json);
                    break;
                case "onOpenRedPacket":
                    onOpenRedPacket(json);
                    break;
                // This case calls onBullBalancePlayerOutSide, whose name does not match the
                // command text. Search for that name, not the command, when tracing this message.
                case "onBullBalancePlayer":
                    onBullBalancePlayerOutSide(json);
                    break;
                case "onDiceBalancePlayer":
                    onDiceBalancePlayer(json);
                    break;
                case "onShakeBalancePlayer":
                    onShakeBalancePlayer(json);
                    break;
                case "onBlackBalancePlayer":
                    onBlackBalancePlayer(json);
                    break;
                case "onGetPvPRoomConfig":
                    onGetPvPRoomConfig(json);
                    break;
                case "onPlayerOpenDicePage":
                    onPlayerOpenDicePage(json);
                    break;
                case "onPlayerHuDiceCheck":
                    onPlayerHuDiceCheck(json);
                    break;
                case "onGetSignPage":
                    onGetSignPage(json);
                    break;
                case "onPlayerSignInNew":
                    onPlayerSignInNew(json);
                    break;
                case "onPlayerSignInRewardNew":
                    onPlayerSignInRewardNew(json);
                    break;
                case "onWorldWarningNotify":
                    onWorldWarningNotify(json);
                    break;
                case "onGetDiscountPay":
                    onGetDiscountPay(json);
                    break;
                case "onSelectSocialPlayerByUid":
                    onSelectSocialPlayerByUid(json);
                    break;
                case "onPlayerOpenMiniPager":
                    onPlayerOpenMiniPager(json);
                    break;
                case "onGetPaidLuckDraw":
                    onGetPaidLuckDraw(json);
                    break;
                case "onUsePaidLuckDraw":
                    onUsePaidLuckDraw(json);
                    break;
                case "onGetRankFishPage":
                    onGetRankFishPage(json);
                    break;
                case "onGetWeekRankList":
                    onGetWeekRankList(json);
                    break;
                case "onGetFishRankList":
                    onGetFishRankList(json);
                    break;
                case "onGetRankFishRewardList":
                    onGetRankFishRewardList(json);
                    break;
                case "onGetRankFishReward":
                    onGetRankFishReward(json);
                    break;
                case "onGetPvPConfig":
                    onGetPvPConfig(json);
                    break;
                case "onPlayerSysReward":
                    onPlayerSysReward(json);
                    break;
                case "onGetWeekRankListLog":
                    onGetWeekRankListLog(json);
                    break;
                case "onGetPlayerQuestReward":
                    onGetPlayerQuestReward(json);
                    break;
                case "onPlayerOpenQuestPager":
                    onPlayerOpenQuestPager(json);
                    break;
                case "onPlayerGetQuestStepReward":
                    onPlayerGetQuestStepReward(json);
                    break;
                case "onMiniBalancePlayer":
                    onMiniBalancePlayer(json);
                    break;
                case "onPlayerTomorrowPage":
                    onPlayerTomorrowPage(json);
                    break;
                case "onGetPlayerTomorrowReward":
                    onGetPlayerTomorrowReward(json);
                    break;
                case "onGetDiscountPayArray":
                    onGetDiscountPayArray(json);
                    break;
                case "onGetTimerPay":
                    onGetTimerPay(json);
                    break;
                case "onGetDailyUpdatePay":
                    onGetDailyUpdatePay(json);
                    break;
                case "onGetLuckPayList":
                    onGetLuckPayList(json);
                    break;
                case "onGetNobleRewardConfig":
                    onGetNobleRewardConfig(json);
                    break;
                case "onRewardPlayerLootInfo":
                    onRewardPlayerLootInfo(json);
                    break;
                case "onSocialInvitationMessage":
                    onSocialInvitationMessage(json);
                    break;
                case "onSysQuestRewardTo":
                    onSysQuestRewardTo(json);
                    break;
                case "onMsgTipsNotify":
                    onMsgTipsNotify(json);
                    break;
                case "onGetBrokenSafePay":
                    onGetBrokenSafePay(json);
                    break;
                default:
                    break;
            }
        });
    }

    //show = 1,	//推荐
    //notice = 2,	//公告
    //event = 3,	//活动
    //task = 4	//任务
    protected virtual void onGetPlayerInfo(JsonObject json) { }
    /// <summary>
    /// The hooks from here on default to doing nothing. A subclass overrides only the ones its
    /// screen needs, and an ignored message or reply costs only the switch lookup.
    /// </summary>
    protected virtual void onGetRankList(JsonObject json) { }
    protected virtual void onGetMailList(JsonObject json) { }
    protected virtual void onGetMailItem(JsonObject json) { }
    protected virtual void onGetPlayerQuests(JsonObject json) { }
    protected virtual void onGetPlayerQuest(JsonObject json) { }
    protected virtual void onDelMail(JsonObject json) { }
    protected virtual void onWorldHornChat(JsonObject json) { }
    protected virtual void onGetNotice(JsonObject json) { }
    protected virtual void onGetTradeConf(JsonObject json) { }

    /// <summary>
    /// Called only from EnterWorld's success path, on the main thread, with the player data from
    /// ServerProxy.Init.
    /// </summary>
    protected virtual void AfterEnterWorld(S_Player player) { }
    protected virtual void onPlayerSignIn(JsonObject json) { }
    protected virtual void onSellItems(JsonObject json) { }
    protected virtual void onBuyItems(JsonObject json) { }
    protected virtual void onGetVipConfig(JsonObject json) { }
    protected virtual void OnReadMailItem(string id) { }
    protected virtual void onGetAllMailItem() { }
    protected virtual void onDelAllMails() { }
    protected virtual void onGetPlayerBag(JsonObject json) { }
    protected virtual void onGiveItems(JsonObject json) { }
    protected virtual void onGiveProp(JsonObject json) { }
    protected virtual void OnSellItemCallBack(JsonObject json) { }
    protected virtual void OnBuyItemCallBack(JsonObject json) { }
    protected virtual void onGetTableConfig(JsonObject json) { }
    protected virtual void OnChangedAvatar(JsonObject json) { }
    protected virtual void onGetPrivateInfo(JsonObject json) { }
    protected virtual void onBuyPrivateCount(JsonObject json) { }
    protected virtual void OnBuyPrivateCountCallBack(JsonObject json) { }
    protected virtual void onGetLuckDraw(JsonObject json) { }
    protected virtual void onUseLuckDraw(JsonObject json) { }
    protected virtual void onGetUnlockEnergyInfo(JsonObject json) { }
    protected virtual void onForgeCannonEnergy(JsonObject json) { }
    protected virtual void onSetPlayerBand(JsonObject json) { }

    protected virtual void onGetExchangeConfig(JsonObject json) { }
    protected virtual void onExchangeItem(JsonObject json) { }
    protected virtual void onPlayerAuthOrder(JsonObject json) { }
    protected virtual void onSignInNotify(JsonObject json) { }
    protected virtual void onPlayerNobleReward(JsonObject json) { }

    protected virtual void onRequestSocialByUid(JsonObject json) { }
    protected virtual void onGetSocialListByType(JsonObject json) { }
    protected virtual void onAcceptSocialId(JsonObject json) { }
    protected virtual void onRefuseSocialId(JsonObject json) { }
    protected virtual void onRelieveSocialId(JsonObject json) { }
    protected virtual void onIgnoreSocial(JsonObject json) { }
    protected virtual void onRemoveIgnoreSocial(JsonObject json) { }
    protected virtual void onSocialMessage(JsonObject json) { }
    protected virtual void onSocialReadMessage(JsonObject json) { }
    protected virtual void onGetSocialPlayerByUid(JsonObject json) { }
    protected virtual void onSendGiftMailToPlayer(JsonObject json) { }
    protected virtual void onGetPlayerGift(JsonObject json) { }
    protected virtual void onSellGifts(JsonObject json) { }
    protected virtual void RequiredsocialCallBack(JsonObject json) { }
    protected virtual void SocialMessageCallBack(JsonObject json) { }
    protected virtual void IgnoresocialCallBack(JsonObject json) { }
    protected virtual void RemoveIgnoreSocialCallBack(JsonObject json) { }
    protected virtual void RelievesocialCallBack(JsonObject json) { }
    protected virtual void ReadMessageSocialCallBack(JsonObject json) { }
    protected virtual void SendGiftSocialCallBack(JsonObject json) { }
    protected virtual void SellgiftCallBack(JsonObject json) { }
    public virtual void onSysSocialNotify(JsonObject json) { }
    protected virtual void GetRoleInfoCallBack(JsonObject json) { }
    protected virtual void onRequestSocialId(JsonObject json) { }

    protected virtual void onSelectSocialPlayerByUid(JsonObject json) { }

    protected virtual void ChangeNickNameCallBack(JsonObject json) { }
    protected virtual void WaterSlotBeginCallBack(JsonObject json) { }
    protected virtual void onCheckWaterMarginBox(JsonObject json) { }
    protected virtual void CheckSocialCanTrackCallBack(JsonObject json) { }
    protected virtual void ExChangeItemCallBack(JsonObject json) { }
    protected virtual void GetUnlockEnergyInfoCallBack(JsonObject json) { }
    protected virtual void onGetSpreeReward(JsonObject json) { }
    protected virtual void ExchangeCDKeyCallBack(JsonObject json) { }

    protected virtual void onGetEveryColorInfo(JsonObject json) { }
    protected virtual void onColorBalance(JsonObject json) { }
    protected virtual void LotteryBetCallBack(JsonObject json) { }
    protected virtual void onGetEveryColorRank(JsonObject json) { }
    protected virtual void onGetEveryColorOutCome(JsonObject json) { }
    protected virtual void onPlayerColorReward(JsonObject json) { }
    protected virtual void onPlayerColorMulti(JsonObject json) { }
    protected virtual void SendLoudSpeakerCallBack(JsonObject json) { }
    protected virtual void PlayerLostOrderCallBack(JsonObject json) { }
    protected virtual void onPlayerColorMultiContinue(JsonObject json) { }
    protected virtual void onGetPvPRoomConfig(JsonObject json) { }
    protected virtual void CheckEntranceCallBack(JsonObject json) { }
    protected virtual void onPlayerOpenDicePageCallBack(JsonObject json) { }
    protected virtual void onPlayerOpenDicePage(JsonObject json) { }
    protected virtual void onPlayerHuDiceCheck(JsonObject json) { }
    protected virtual void StartBetOnWaterDiceCallBack(JsonObject json) { }
    protected virtual void onPlayerSignInNew(JsonObject json) { }
    protected virtual void onGetSignPage(JsonObject json) { }
    protected virtual void onPlayerSignInRewardNew(JsonObject json) { }
    protected virtual void PlayerSignInNewCallBack(JsonObject json) { }
    protected virtual void onGetDiscountPay(JsonObject json) { }
    protected virtual void onSetPlayerAuthPhoneCallBack(JsonObject json) { }
    protected virtual void onPlayerOpenMiniPager(JsonObject json) { }
    protected virtual void onGetPaidLuckDraw(JsonObject json) { }
    protected virtual void onUsePaidLuckDraw(JsonObject json) { }
    protected virtual void onGetRankFishPage(JsonObject json) { }
    protected virtual void onGetWeekRankList(JsonObject json) { }
    protected virtual void onGetFishRankList(JsonObject json) { }
    protected virtual void onGetRankFishRewardList(JsonObject json) { }
    protected virtual void onGetRankFishReward(JsonObject json) { }
    protected virtual void onGetPvPConfig(JsonObject json) { }

    /// <summary>
    /// Private, so subclasses always get this behaviour. If an object with the configured red
    /// packet name already exists, the method returns. At most one packet UI is therefore on
    /// screen, and its later lookups by that name find it.
    /// </summary>
    private void onRedPacketsTime(JsonObject json)
    {
        GameObject redPacketGameObject = GameObject.Find(ConfigManager.GameConfig.RedPacketGameObjectName);
        if (redPacketGameObject != null) return;
        Debug.Log(json);
        // The id is parsed before the prefab loads so the click closure below can capture it.
        int redPacketId = Convert.ToInt32(json["redPacketId"].ToString());
        GameObject redPacket = Resources.Load(@"UI/RedPacket") as GameObject;
        if (redPacket != null)
        {
            // The camera is set on the loaded prefab before Instantiate, so the clone starts with
            // the main camera already assigned.
            redPacket.GetComponent<Canvas>().worldCamera = Camera.main;
            GameObject temp = Instantiate(redPacket, Vector3.zero, Quaternion.identity) as GameObject;

            if (temp != null)
            {
                // Renaming the clone to the configured name is what lets the existence check above
                // and the lookups in both result handlers find it.
                temp.name = ConfigManager.GameConfig.RedPacketGameObjectName;
                // Clicking sends CrabRedPacket with the id captured from this message. Each packet
                // UI therefore claims the packet it was created for.
                temp.GetComponent<RedPacket>().OnClick = () =>
                {
                    CrabRedPacket(redPacketId);
                };
            }
        }
    }
    /// <summary>
    /// Only the error case is handled here: the header is deserialised and, when error is true, the
    /// packet UI is told the grab failed. Success is handled by onOpenRedPacket when that command
    /// arrives through the switch.
    /// </summary>
    private void OnOpenRedPacketCallBack(JsonObject json)
    {
        Debug.Log(json);
        S_CallBackPacketHeader tt = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (tt.error == true)
        {
            GameObject redPacketGameObject = GameObject.Find(ConfigManager.GameConfig.RedPacketGameObjectName);
            if (redPacketGameObject != null)
            {
                redPacketGameObject.GetComponent<RedPacket>().CrabFailed();
            }
        }
    }
    /// <summary>
    /// Acts only when the message's uid equals the local player's. Grabs by other players are
    /// ignored. The packet UI is told the amount from "modify", and the player's money is replaced
    /// by the "money" total.
    /// </summary>
    private void onOpenRedPacket(JsonObject json)
    {
        Debug.Log(json);
        int uid = Convert.ToInt32(json["uid"].ToString());
        if (uid == Global.Instance.UID)
        {
            long modify = Convert.ToInt64(json["modify"].ToString());
            long money = Convert.ToInt64(json["money"].ToString());
            GameObject redPacketGameObject = GameObject.Find(ConfigManager.GameConfig.RedPacketGameObjectName);
            if (redPacketGameObject != null)
            {
                redPacketGameObject.GetComponent<RedPacket>().CrabSuccess(modify);
            }
            // Money is overwritten, not incremented, so the server's total is authoritative, and
            // OnPlayerInfoChanged lets listeners refresh.
            Global.Instance.PlayerInfo.money = money;
            Global.Instance.OnPlayerInfoChanged();
        }
    }

    /// <summary>
    /// For the local player only, builds a list of drop entries: gold if non-zero, jewels if
    /// non-zero, then any listed items. For example, gold 500, jewel 0 and one item produce two
    /// entries, gold first. The list is shown in a new RewardCanvas, and money and jewels are then
    /// replaced by the totals in the message.
    /// </summary>
    protected virtual void onPlayerSysReward(JsonObject json)
    {
        S_GlobalReward tg = JsonConvert.DeserializeObject<S_GlobalReward>(json.ToString());
        if (tg.uid == Global.Instance.UID)
        {
            List<DropItem> it = new List<DropItem>();
            if (tg.rewardInfo.gold != 0)
            {
                it.Add(new DropItem()
                {
                    id = ConfigManager.GameConfig.GoldDropID,
                    count = (Int32)tg.rewardInfo.gold,
                });
            }
            if (tg.rewardInfo.jewel != 0)
            {
                it.Add(new DropItem()
                {
                    id = ConfigManager.GameConfig.DiamondDropID,
                    count = tg.rewardInfo.jewel,
                });
            }
            if (tg.rewardInfo.items != null)
            {
                it.AddRange(tg.rewardInfo.items);
            }
            // A fresh canvas is loaded and instantiated for each matching message, with no lookup
            // for an existing one.
            GameObject rewardCanvas = Resources.Load(@"UI/RewardCanvas") as GameObject;
            GameObject tmp = Instantiate(rewardCanvas, Vector3.zero, Quaternion.identity) as GameObject;
            tmp.GetComponent<RewardCanvas>().SetData(it, null);
            Global.Instance.PlayerInfo.money = tg.money;
            Global.Instance.PlayerInfo.jewel = tg.jewel;
            Global.Instance.OnPlayerInfoChanged();
            Debug.Log(json);
        }
    }

    /// <summary>
    /// The same pattern runs in the balance handlers that follow. Each deserialises the message,
    /// ignores it when deserialisation yields null or the uid is another player's, and otherwise
    /// replaces the local money total and notifies listeners.
    /// </summary>
    protected virtual void onBullBalancePlayerOutSide(JsonObject json) 
    {
        Debug.Log(json.ToString());
        S_BullFightBalancePlayer info = JsonConvert.DeserializeObject<S_BullFightBalancePlayer>(json.ToString());
        if (info != null)
        {
            if (info.uid == Global.Instance.UID)
            {
                Global.Instance.PlayerInfo.money = info.money;
                Global.Instance.OnPlayerInfoChanged();
            }
        }
    }

    protected virtual void onDiceBalancePlayer(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_DiceBalancePlayer info = JsonConvert.DeserializeObject<S_DiceBalancePlayer>(json.ToString());
        if (info != null)
        {
            if (info.uid == Global.Instance.UID)
            {
                Global.Instance.PlayerInfo.money = info.money;
                Global.Instance.OnPlayerInfoChanged();
            }
        }
    }

    protected virtual void onShakeBalancePlayer(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_ShakeBalancePlayer info = JsonConvert.DeserializeObject<S_ShakeBalancePlayer>(json.ToString());
        if (info != null)
        {
            if (info.uid == Global.Instance.UID)
            {
                Global.Instance.PlayerInfo.money = info.money;
                Global.Instance.OnPlayerInfoChanged();
            }
        }
    }

    protected virtual void onBlackBalancePlayer(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_ShakeBalancePlayer info = JsonConvert.DeserializeObject<S_ShakeBalancePlayer>(json.ToString());
        if (info != null)
        {
            if (info.uid == Global.Instance.UID)
            {
                Global.Instance.PlayerInfo.money = info.money;
                Global.Instance.OnPlayerInfoChanged();
            }
        }
    }

    /// <summary>
    /// Follows the balance pattern above but without logging the message first.
    /// </summary>
    protected virtual void onMiniBalancePlayer(JsonObject json)
    {
        S_CenterWarBalancePlayerInfo info = JsonConvert.DeserializeObject<S_CenterWarBalancePlayerInfo>(json.ToString());
        if (info != null)
        {
            if (info.uid == Global.Instance.UID)
            {
                Global.Instance.PlayerInfo.money = info.money;
                Global.Instance.OnPlayerInfoChanged();
            }
        }
    }

    /// <summary>
    /// The text is read from the key spelled "massage". A message without that key is only logged
    /// and shows no tip.
    /// </summary>
    protected virtual void onWorldWarningNotify(JsonObject json)
    {
        Debug.Log(json.ToString());
        if (json.ContainsKey("massage"))
        {
            GlobalTips.Show(json["massage"].ToString());
        }
    }

    protected virtual void GetWaterSlotRankCallBack(JsonObject json) { }
    protected virtual void GetGlobalRankListCallBack(JsonObject json) { }
    protected virtual void onGetWeekRankListLog(JsonObject json) { }
    protected virtual void onGetPlayerQuestReward(JsonObject json)
    { }
    protected virtual void onPlayerOpenQuestPager(JsonObject json) { }
    protected virtual void onPlayerGetQuestStepReward(JsonObject json) { }
    protected virtual void OnCreatePrivateRoomCallBack(JsonObject json) { }
    protected virtual void onPlayerTomorrowPage(JsonObject json) { }
    protected virtual void onGetPlayerTomorrowReward(JsonObject json) { }
    protected virtual void onGetDiscountPayArray(JsonObject json) { }
    protected virtual void onGetTimerPay(JsonObject json) { }
    protected virtual void onGetDailyUpdatePay(JsonObject json) { }
    protected virtual void onGetLuckPayList(JsonObject json) { }
    protected virtual void onGetNobleRewardConfig(JsonObject json) { }
    protected virtual void onGetPageJumpFlagCallBack(JsonObject json) { }
    protected virtual void onRewardPlayerLootInfo(JsonObject json) { }
    protected virtual void OnSocialInvitationMessageCallBack(JsonObject json) { }
    protected virtual void onSocialInvitationMessage(JsonObject json) { }
    protected virtual void OnCheckPrivateEnterCallBack(JsonObject json, string roomNumber) { }
    protected virtual void onSysQuestRewardTo(JsonObject json) { }
    protected virtual void onMsgTipsNotify(JsonObject json) { }
    //虚拟机
    protected virtual void onGetFruitsConfig(JsonObject json) { }
    protected virtual void onPlayerCheckResult(JsonObject json) { }
    protected virtual void onCompareDice(JsonObject json) { }
    protected virtual void onGetBrokenSafePay(JsonObject json) { }
    protected virtual void onCommendExit(JsonObject json) { }
    protected virtual void onCheckQuickStartGame(JsonObject json) { }
    /// <summary>
    /// 礼包id取回
    /// </summary>
    /// <param name="json"></param>
    protected virtual void onGetGiftPaidContents(JsonObject json) { }
    protected virtual void onCancellationAccount(JsonObject json) { }

    protected virtual void onGetOnlineRewardConfig(JsonObject json) { }
    protected virtual void onLuckOnlineReward(JsonObject json) { }

    /// <summary>
    /// 服务器返回实名认证结果
    /// </summary>
    /// <param name="json"></param>
    protected virtual void onAuthRealName(JsonObject json) { }
    /// <summary>
    /// 服务器返回实名认证界面
    /// </summary>
    /// <param name="json"></param>
    protected virtual void onGetAuthRealNameMethod(JsonObject json) { }

    #endregion

    #region 析构
    /// <summary>
    /// Removes this instance's WorldChat subscription and leaves ServerProxy itself running.
    /// Nothing in this class calls Dispose, so a subclass must call it before the object goes away
    /// to stop receiving messages.
    /// </summary>
    public virtual void Dispose()
    {
        ServerProxy.WorldChat -= onWorldChat;
    }
    #endregion

    #region  声望喇叭

    /// <summary>
    /// Type 0 always passes. Any other type needs MiniMask to have the 256 bit set and to share at
    /// least one bit with the type. For example, MiniMask 260 (256 plus 4) lets type 4 through but
    /// blocks type 8, and MiniMask 4 blocks every non-zero type.
    /// </summary>
    private bool isOpenLoudSpeake(int type)
    {
        if (type == 0) return true;
        if ((Global.Instance.MiniMask & 256) == 0) return false;
        if ((Global.Instance.MiniMask & type) == 0) return false;
        return true;
    }
    #endregion

    #region 未读邮件数量
    /// <summary>
    /// The unread count is replaced only when the message is non-null and has a "count" key.
    /// Otherwise the previous count stays as it was.
    /// </summary>
    protected virtual void onSysMailReceived(JsonObject json)
    {
        if (json != null)
        {
            if (json.ContainsKey("count"))
            {
                Global.Instance.UnReadMailCount = Convert.ToInt32(json["count"].ToString());
            }
        }
    }
    #endregion
}
