/*
 * Fills one day's reward slots from a limited recharge entry. The two currency amounts come first,
 * then the loot items, and the bought and selected flags are shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyRechargeDayItem : MonoBehaviour
{
    public List<RewardAttachment> Attachments;
    public GameObject AlreadyBuyFlag;
    public GameObject SeletedFlag;
    public void SetData(S_LimitedRechargeTradeInfo data)
    {
        if (data != null)
        {
            List<DropItem> items = new List<DropItem>();
            // The parity of type decides which field is gold: an odd type treats count as gold and
            // other as diamonds, and an even type does the reverse. For type 3, count 500 and
            // other 20, the slots show 500 gold and then 20 diamonds.
            if ((data.type % 2) != 0)
            {
                // A zero amount adds no slot, so the next entries move up one place.
                if (data.count != 0)
                {
                    items.Add(new DropItem() { id = ConfigManager.GameConfig.GoldDropID, count = (int)data.count });
                }
                if (data.other != 0)
                {
                    items.Add(new DropItem() { id = ConfigManager.GameConfig.DiamondDropID, count = data.other });
                }                
            }
            else
            {
                if (data.count != 0)
                {
                    items.Add(new DropItem() { id = ConfigManager.GameConfig.DiamondDropID, count = (int)data.count });
                }
                if (data.other != 0)
                {
                    items.Add(new DropItem() { id = ConfigManager.GameConfig.GoldDropID, count = data.other });
                }               
            }
            items.AddRange(data.loot.items);
            // Only as many slots as both lists hold are set; any extra attachments keep what they
            // showed before.
            for (int i = 0; i < items.Count && i < Attachments.Count; i++)
            {
                Attachments[i].SetData(items[i].id, items[i].count);
            }
            AlreadyBuyFlag.SetActive(data.AlreadyBuy);
            SeletedFlag.SetActive(data.IsSelected);
        }
    }
}
