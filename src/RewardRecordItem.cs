/*
 * Fills one past-results row with the nickname, coin and total from the item's War entry; data of
 * another type, a null item or a missing War leaves the row unchanged.
 */
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 往期记录item
/// </summary>
public class RewardRecordItem : ListItemBase
{
    public Text NickNameText;
    public Text CoinText;
    public Text TotalText;

    public override void SetData(object objectData)
    {
        S_CenterWarOutComeItem item = objectData as S_CenterWarOutComeItem;
        if (item != null && item.War != null)
        {
            NickNameText.text = item.War.nickname;
            CoinText.text = Utility.ConvertNumber2String(item.War.coin);
            TotalText.text = Utility.ConvertNumber2String(item.War.total);
        }
    }
}
