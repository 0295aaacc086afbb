/*
 * Refreshes the room status labels from an S_DiceTableStatus: user count and multi count as plain
 * numbers, and userMulti as the formatted total bet.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomStatus : MonoBehaviour
{
    public Text RoomStatusPlayerCount;
    public Text RoomStatusMultiCount;
    public Text RoomStatusTotlyBet;

    public void Refresh(S_DiceTableStatus info)
    {
        RoomStatusPlayerCount.text = info.userCount.ToString();
        RoomStatusMultiCount.text = info.multiCount.ToString();
        RoomStatusTotlyBet.text = Utility.ConvertNumber2String(info.userMulti);
    }
}
