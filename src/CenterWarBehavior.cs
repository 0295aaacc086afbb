/*
 * Serves as the base for center-war scripts. It sends requests on the war, player and table routes
 * through ServerProxy.Proxy and listens for the "onWarChat" push. Each reply and each pushed
 * command is posted through MainThreadDispatcher, so the virtual hooks, which are empty here for
 * subclasses to override, run on Unity's main thread. The listener is removed only by event name,
 * so RegistCenterWarChat and UnRegistCenterWarChat should be called in pairs.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;
using UniRx;

public class CenterWarBehavior :WorldBehaviour
{

	#region Regist
	/// <summary>
	/// Registering and unregistering both do nothing while ServerProxy.Proxy is null.
	/// </summary>
	protected void RegistCenterWarChat()
	{
		if (ServerProxy.Proxy != null)
		{
			ServerProxy.Proxy.on("onWarChat", this.onWarChat);
		}
	}
	
	protected void UnRegistCenterWarChat()
	{
		if (ServerProxy.Proxy != null)
		{
			ServerProxy.Proxy.RemoveOn("onWarChat");
		}
	}
	#endregion
	
	#region Handlers
	protected void EnterRoom()
	{
		string route = "miniWar.warHandler.onEnterWarTable";
		JsonObject input = new JsonObject();
		ServerProxy.Proxy.request(route, input, (json) => MainThreadDispatcher.Post(()=>
		                                                                            {
			OnEnterRoomCallBack(json);
		}));
	}

	protected void LeaveRoom()
    {
        string route = "miniWar.warHandler.onLevelWarTable";
        JsonObject input = new JsonObject();
        ServerProxy.Proxy.request(route, input, (json) => MainThreadDispatcher.Post(() =>
        {
            OnLeaveRoomCallBack(json);
        }));
    }
    
	/// <summary>
	/// These three requests hand their reply only to Utility.HandlerError, and no hook sees it. A
	/// pushed onGetWarOutCome command reaches its hook through onWarChat instead.
	/// </summary>
	protected void GetWarOutCome()
	{
		string route = "miniWar.warHandler.onGetWarOutCome";
		JsonObject input = new JsonObject();
		ServerProxy.Proxy.request(route, input, (json) => MainThreadDispatcher.Post(() =>
		                                                                            {
			Utility.HandlerError(json,input);
		}));
	}
	
	protected void GetWarTimer()
	{
		string route = "miniWar.warHandler.onGetWarTimer";
		JsonObject input = new JsonObject();
		ServerProxy.Proxy.request(route, input, (json) => MainThreadDispatcher.Post(() =>
		                                                                            {
			Utility.HandlerError(json,input);
		}));
	}
	
	protected void GetWarTableStatus()
	{
		string route = "miniWar.warHandler.onGetWarTableStatus";
		JsonObject input = new JsonObject();
		ServerProxy.Proxy.request(route, input, (json) => MainThreadDispatcher.Post(() =>
		                                                                            {
			Utility.HandlerError(json,input);
		}));
	}

	/// <summary>
	/// The request always carries type 0, whatever type is passed; type only goes along to
	/// OnPlayerMiniMultiCallBack with the reply.
	/// </summary>
	protected void CenterWarPlayerMulti (int type, long multi)
	{
		string route = "object.playerHandler.onPlayerMiniMulti";
		JsonObject input = new JsonObject();
		input ["type"] = 0;
		input ["name"] = "War";
		input ["multi"] = multi;

		ServerProxy.Proxy.request(route, input, (json) => MainThreadDispatcher.Post(()=>
		{
			OnPlayerMiniMultiCallBack(json,type);
		}));
	}

	/// <summary>
	/// Sends the same payload as CenterWarPlayerMulti, but on the table handler route.
	/// </summary>
	protected void CenterWarPlayerMultiInRoom (int type, long multi)
	{
		string route = "table.tableHandler.onPlayerMiniMulti";
		JsonObject input = new JsonObject();
		input ["type"] = 0;
		input ["name"] = "War";
		input ["multi"] = multi;

		ServerProxy.Proxy.request(route, input, (json) => MainThreadDispatcher.Post(()=>
                                                                                    {
			OnPlayerMiniMultiCallBack(json,type);
		}));
	}

	protected void GetRankList()
	{
		string route = "miniWar.warHandler.onDailyRankList";
		JsonObject input = new JsonObject();
		ServerProxy.Proxy.request(route, input, (json) => MainThreadDispatcher.Post(()=>
		                                                                            {
			OnGetRankListCallBack(json);
		}));
	}
	
	protected void GetOnLineUserList()
	{
		string route = "miniWar.warHandler.onOnlineUserList";
		JsonObject input = new JsonObject();
		ServerProxy.Proxy.request(route, input, (json) => MainThreadDispatcher.Post(()=>
		                                                                            {
			OnGetOnLineUserCallBack(json);
		}));
	}
	
	/// <summary>
	/// isphrase is sent as dialogBox alongside the message text.
	/// </summary>
	public void Chat(string message, bool isphrase)
	{
		string route = "miniWar.warHandler.onTableMsgChat";
		JsonObject input = new JsonObject();
		input ["Message"] = message;
		input["dialogBox"] = isphrase;
		ServerProxy.Proxy.request (route, input, (json) => MainThreadDispatcher.Post (() => 
		{
			OnChatCallBack(json);
		}));
	}
	#endregion
	/// <summary>
	/// The command is read on the receiving thread before posting, and the switch then runs on the
	/// main thread. An unlisted command is dropped; for example, {"command":"onGameBalance"} goes
	/// to onGameBalance.
	/// </summary>
	protected virtual void onWarChat(JsonObject json)
	{
		string command = json ["command"].ToString ();

        MainThreadDispatcher.Post(() =>
        {
            switch (command)
            {
                case "onGameStart": onGameStart(json);
                    break;
                case "onGameBalance": onGameBalance(json);
                    break;
                case "onGameRefreshRank": onGameRefreshRank(json);
                    break;
                case "onPlayerMiniMulti": onPlayerMiniMulti(json);
                    break;
                case "onGetWarOutCome": onGetWarOutCome(json);
                    break;
                case "onGameRefreshMulti": onGameRefreshMulti(json);
                    break;
                case "onTableMsgChat" : onTableMsgChat(json);
                    break;
            }

        });
	}
    
    /// <summary>
    /// Each hook below is empty here and receives the raw reply or push JSON on the main thread.
    /// </summary>
    protected virtual void OnEnterRoomCallBack(JsonObject json)
    {

    }
    
	protected virtual void OnPlayerMiniMultiCallBack (JsonObject json, int type)
	{
        
	}
	
	protected virtual void onGameStart(JsonObject json)
	{
        
	}
	
	protected virtual void onGameBalance(JsonObject json)
	{
        
	}
	
	protected virtual void onGameRefreshRank(JsonObject json)
	{
        
	}
	
	protected virtual void onPlayerMiniMulti(JsonObject json)
	{
        
	}
	
	protected virtual void onGetWarOutCome(JsonObject json)
	{
        
	}
	
	protected virtual void onGameRefreshMulti(JsonObject json)
	{
        
	}
	
	protected virtual void OnGetRankListCallBack(JsonObject json)
	{
        
	}

	protected virtual void OnGetOnLineUserCallBack(JsonObject json)
	{
        
	}
	
	protected virtual void OnChatCallBack(JsonObject json)
	{
        
	}

	protected virtual void onTableMsgChat(JsonObject json)
	{
        
	}

    /// <summary>
    /// json is optional, so a caller may pass nothing and the override then sees null.
    /// </summary>
    protected virtual void OnLeaveRoomCallBack(JsonObject json = null)
    {
    
    }
}
