// Library stand-in (TalkingData analytics): calls are logged and the values kept; nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TDGAAccount
{
    public string AccountId { get; private set; }
    public string AccountName { get; private set; }
    public int Level { get; private set; }
    public int Age { get; private set; }
    public string GameServer { get; private set; }

    public static TDGAAccount SetAccount(string accountId)
    {
        Debug.Log("TalkingData: account " + accountId);
        return new TDGAAccount { AccountId = accountId };
    }

    public void SetAccountName(string accountName) => AccountName = accountName;
    public void SetLevel(int level) => Level = level;
    public void SetAge(int age) => Age = age;
    public void SetGameServer(string gameServer) => GameServer = gameServer;
}

public static class TalkingDataGA
{
    public static string AppId { get; private set; }
    public static string ChannelId { get; private set; }

    public static void OnStart(string appId, string channelId)
    {
        AppId = appId;
        ChannelId = channelId;
        Debug.Log("TalkingData: start " + appId + " " + channelId);
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Debug.Log("TalkingData: event " + actionId + (parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value))));
    }
}
