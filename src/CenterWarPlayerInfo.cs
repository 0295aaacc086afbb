using UnityEngine;

/// <summary>
/// The center-war panel of the local player.
/// The same display as a red-black war seat (avatar, money, VIP badge) with a public nickname.
/// </summary>
public class CenterWarPlayerInfo : RBWarSeat
{
    public string NickName
    {
        set { NickNameText.text = value; }
    }
}
