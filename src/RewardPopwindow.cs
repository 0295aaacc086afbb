/*
 * Fills a reward popup with one ItemPrefab instance under Content per reward, added in this order:
 * money, then diamonds, then each drop item.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RewardPopwindow : MonoBehaviour
{
    public Text RewardName;
    public Transform Content;
    public GameObject ItemPrefab;

    private bool _isVisiable;

    public void SetData(string rewardname, List<DropItem> items, int money = 0, int diamond = 0)
    {
        RewardName.text = rewardname;

        // Money and diamond entries are added only for positive amounts, using the configured gold
        // and diamond drop IDs.
        if (money > 0)
        {
            GameObject coinItem = Instantiate(ItemPrefab, Content) as GameObject;
            coinItem.GetComponent<Attachment>().SetData(ConfigManager.GameConfig.GoldDropID, money, false);
        }

        if (diamond > 0)
        {
            GameObject diamonItem = Instantiate(ItemPrefab, Content) as GameObject;
            diamonItem.GetComponent<Attachment>().SetData(ConfigManager.GameConfig.DiamondDropID, diamond, false);
        }


        // A null or empty list adds no items. Existing children of Content are not removed, so
        // calling SetData twice stacks the entries.
        if (items != null && items.Count > 0)
        {
            foreach (DropItem dropItem in items)
            {
                GameObject item = Instantiate(ItemPrefab, Content) as GameObject;
                item.GetComponent<Attachment>().SetData(dropItem.id, dropItem.count, false);
            }
        }
    }
}
