/*
 * Fills one row of the online-player list from its data object with the nickname, the formatted
 * money and the VIP level; data of any other type leaves the row's texts unchanged.
 */
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 在线玩家列表item
/// </summary>
public class CenterWarOnLinePlayerItem : ListItemBase
{
    public Text NickNameText;
    public Text GoldText;
    public Text VIP;

    public override void SetData(object objectData)
    {
        S_CenterWarOnLinePlayer player = objectData as S_CenterWarOnLinePlayer;
        if (player != null)
        {
            NickNameText.text = player.nickname;
            GoldText.text = Utility.ConvertNumber2String(player.money);
            VIP.text = player.vip.ToString();
        }
    }
}
