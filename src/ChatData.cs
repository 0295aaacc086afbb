using UnityEngine;

/// <summary>
/// Holds one chat line: a sender nickname and message text.
/// </summary>
public class ChatData {

    public string NickName;

    public string Message;
}
