/*
 * Plain holder of an error flag, code, token, uid, nickname, password, host and port.
 */
using UnityEngine;

public class S_QuickStartInfo {

    public bool error;
    public int code;
    public string token;
    public int uid;
    public string nickname;
    public string password;
    public string host;
    public string port;
    public bool isOpen;
}
