/*
 * Manages one shared Pomelo client and the login handshake that ends in a single result callback.
 * Init stores the callback, tears down any earlier client and then picks a path. With a global
 * host and port set, it connects there and sends enter straight away. Otherwise it connects to the
 * configured gate, asks it for an entry, swaps to a fresh client on the returned host and port,
 * and then sends enter. The enter reply either reports the server's error code or registers the
 * chat pushes, records server time and the player, and reports success. Network state changes and
 * chat pushes are passed on to the static events.
 */
using System;
using Pomelo.DotNetClient;
using Message = Pomelo.DotNetClient.Message;
using UnityEngine.SceneManagement;
using SimpleJson;
using Newtonsoft.Json;
using UnityEngine;

public class ServerProxy
{
	/// <summary>
	/// Null before Init and after Dispose. It is replaced by a new instance when the gate
	/// redirects.
	/// </summary>
	static public PomeloClient Proxy;
	/// <summary>
	/// Takes the success flag, server time, error code and player. Init sets it, and the enter
	/// reply clears it.
	/// </summary>
	static private GenericDelegate<bool, long, int, S_Player> _callBack;

	public static NetWorkState Status { get { return Proxy.CurrentNetWorkState; } }
	/// <summary>
	/// 判断当前的状态
	/// </summary>
	public static bool IsServerAvailiable
	{
		get
		{
			if (Proxy == null)
				return false;
			// Overtime still counts as available, along with Connected and Active.
			return Proxy.CurrentNetWorkState == NetWorkState.Connected || Proxy.CurrentNetWorkState == NetWorkState.Active || Proxy.CurrentNetWorkState == NetWorkState.Overtime;
		}
	}

	public static event GenericDelegate<JsonObject> WorldChat;
	public static event GenericDelegate<JsonObject> TableChat;
	public static event Action<NetWorkState> NetWorkStateChangeEvent;

	public static void Init(GenericDelegate<bool, long, int, S_Player> callBack)
	{
		ServerProxy._callBack = callBack;
		// Runs first, so a repeated Init drops the old client's routes and handlers. The null
		// check below then always builds a fresh client.
		ServerProxy.Dispose();
		if (ServerProxy.Proxy == null)
		{
			ServerProxy.Proxy = new PomeloClient();
		}

		// The direct path skips the gate query. It goes from connect straight to
		// OnConnectCompleted.
		if(!string.IsNullOrEmpty(Global.Instance.Host) && !string.IsNullOrEmpty(Global.Instance.Port))
		{
			Debug.Log(string.Format("Init Proxy host {0}, port {1}", Global.Instance.Host, Global.Instance.Port));
			// Removing the handler before adding it keeps one subscription even if this code runs
			// twice on the same client.
			ServerProxy.Proxy.NetWorkStateChangedEvent -= OnNetWorkStateChanged;
			ServerProxy.Proxy.NetWorkStateChangedEvent += OnNetWorkStateChanged;
			ServerProxy.Proxy.initClient(Global.Instance.Host, Convert.ToInt32(Global.Instance.Port), new Action(ServerProxy.OnInitCompletedEx));
		}
		else
		{
			// The gate path subscribes no state forwarding on this first client. Forwarding starts
			// only on the connector client.
			ServerProxy.Proxy.initClient(ConfigManager.GameConfig.ServerIP, ConfigManager.GameConfig.ServerPort, new Action(ServerProxy.OnInitCompleted));
		}
	}

	static void OnNetWorkStateChanged(NetWorkState state)
	{
		if (NetWorkStateChangeEvent != null)
			NetWorkStateChangeEvent(state);
	}

	private static void OnInitCompletedEx()
	{
		ServerProxy.Proxy.connect(null, new Action<JsonObject>(ServerProxy.OnConnectCompleted));
	}

	/// <summary>
	/// 当服务器端初始化
	/// </summary>
	private static void OnInitCompleted()
	{
		ServerProxy.Proxy.connect(null, new Action<JsonObject>(ServerProxy.OnGetConnector));
	}

	/// <summary>
	/// 获取连接服务器返回指令
	/// </summary>
	private static void OnGetConnector(JsonObject json)
	{
		var jsonData = new JsonObject();
		jsonData["uid"] = Global.Instance.UID;

		var route = "gate.gateHandler.queryEntry";
		ServerProxy.Proxy.request(route, jsonData, new Action<JsonObject>(ServerProxy.OnGateCompleted));
	}

	/// <summary>
	/// 在网关服务器返回后初始化
	/// </summary>
	private static void OnGateCompleted(JsonObject json)
	{
		// The gate client is released before its reply is read. A non-200 code ends the handshake
		// with (false, 0, code, null).
		ServerProxy.Proxy.Dispose();
		int code = Convert.ToInt32(json["code"].ToString());
		if (code == 200)
		{
			string url = json["host"].ToString();
			int port = Convert.ToInt32(json["port"].ToString());
			ServerProxy.Proxy = new PomeloClient();
			ServerProxy.Proxy.NetWorkStateChangedEvent -= OnNetWorkStateChanged;
			ServerProxy.Proxy.NetWorkStateChangedEvent += OnNetWorkStateChanged;
			// The new connector client gets state forwarding before it connects.
			ServerProxy.Proxy.initClient(url, port, new Action(ServerProxy.OnInitCountorCompleted));
		}
		else
		{
			if (_callBack != null)
				_callBack(false, 0, code, null);
		}
	}


	/// <summary>
	/// 当连接服务器端初始化完成后
	/// </summary>
	private static void OnInitCountorCompleted()
	{
		ServerProxy.Proxy.connect(null, new Action<JsonObject>(ServerProxy.OnConnectCompleted));
	}


	/// <summary>
	/// 连接的客户的回调函数
	/// </summary>
	/// <param name="json"></param>
	private static void OnConnectCompleted(JsonObject json)
	{
		var jsonData = new JsonObject();
		jsonData["token"] = Global.Instance.Token;
		// A fixed version string is sent along with the token, channel and location.
		jsonData["Version"] = "4.4";
		jsonData["ChannelName"] = ChannelName.Name;
		jsonData["LocationInfo"] = Global._mLocation;
		jsonData["channelFlag"] = 1;

		var route = "connector.entryHandler.enter";
		ServerProxy.Proxy.request(route, jsonData, new Action<JsonObject>(ServerProxy.OnEnterTestCompleted));
	}

	//验证是否是正常的通道
	private static void OnEnterTestCompleted(JsonObject data)
	{
		if (Convert.ToBoolean(data["error"].ToString()))
		{
			//验证通不过
			if (_callBack != null)
			{
				//错误代码
				int code = Convert.ToInt32(data["code"]);
				_callBack(false, 0, code, null);
			}
		}
		else
		{
			ServerProxy.Proxy.on("onWorldChat", new Action<JsonObject>(OnWorldChat));
            ServerProxy.Proxy.on("onTableChat", new Action<JsonObject>(OnTableChat));
            // Server time is stored before the callback, so the callback can already use
            // TimeStampManager.
            long serverTime = Convert.ToInt64(data["serverTime"].ToString());
			TimeStampManager.ServerTime = serverTime;
			if (_callBack != null)
			{
				// The player is parsed and stored globally only when a callback is present.
				var player = JsonConvert.DeserializeObject<S_Player>(data["player"].ToString());
				Global.Instance.PlayerInfo = player;
                _callBack(true, serverTime, 0, player);
            }
		}
        // Cleared on both branches, so the callback from this Init runs once for this enter reply.
        _callBack = null;
    }

	static void OnWorldChat(JsonObject json)
    {
        if (WorldChat != null)
        {
            WorldChat(json);
        }
    }

	static void OnTableChat(JsonObject json)
	{
		if (TableChat != null)
		{
			TableChat(json);
		}
	}

	/// <summary>
	/// 清除整个服务器
	/// </summary>
	public static void Dispose()
	{
		Debug.Log("Dispose ServerProxy");
		if (ServerProxy.Proxy != null)
		{
			// Chat routes and the state handler are detached from the old client before it is
			// disposed.
			ServerProxy.Proxy.RemoveOn("onWorldChat");
            ServerProxy.Proxy.RemoveOn("onTableChat");
            ServerProxy.Proxy.NetWorkStateChangedEvent -= OnNetWorkStateChanged;
			ServerProxy.Proxy.Dispose();
			ServerProxy.Proxy = null;
		}
	}
}
