/*
 * Plain holder of an error flag, token, uid, nickname, password, host, port, access and refresh
 * tokens, openid and an order flag.
 */
using UnityEngine;

public class S_WeChatStartInfo
{
    public bool error;
    public string token;
    public int uid;
    public string nickname;
    public string password;
    public string host;
    public string port;
    public string access_token;
    public string refresh_token;
    public string openid;
    public bool hasOrder;
}
