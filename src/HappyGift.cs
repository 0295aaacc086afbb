/*
 * Gift-pack dialog. SetData fills each slot by index with price and content text, and adds reward
 * icons for items, diamonds (other) and gold (count). When canBuy is false it disables and greys
 * the buy button. Go2BuyGiftClick buys by gift id, and OnDispose destroys the icons spawned into
 * the reward parents.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HappyGift : OfficialDialog
{
    public enum FromEnum { FromMagicGift = 1 } // SetData type: 0 is the bomb-park pack
    public List<Text> NowPrice;
    public List<Text> OldPrice;
    public List<GameObject> RewardParent;
    public string LowGiftName = string.Empty;
    public string HighGiftName = string.Empty;
    private List<GiftItemInfo> Gifts;
    public GameObject rewardItem;
    public List<GameObject> BuyButtons;
    public Material GrayDefault;
    public void SetData(List<GiftItemInfo> gifts, int type)
    {
        this.Gifts = gifts;
        // The gift count must not exceed the lengths of the price, reward-parent and button lists.
        for (int index = 0; index < gifts.Count; index++)
        {
            NowPrice[index].text = gifts[index].pay.ToString();
            OldPrice[index].text = gifts[index].content;
            if (gifts[index].loot.items != null && gifts[index].loot.items.Count > 0)
            {

                //给物品
                string itemname = index == 0 ? LowGiftName : HighGiftName;
                GameObject attatch = Instantiate(rewardItem, RewardParent[index].transform);
                // Type 0 uses the bomb-park drop id, and any other type uses the crystal id.
                int id = type == 0 ? ConfigManager.GameConfig.BombParkDropID : ConfigManager.GameConfig.ClientCrystalID;
                attatch.GetComponent<Attachment>().SetData(id, itemname, gifts[index].loot.items);

            }
            if (gifts[index].other != 0)
            {
                //给钻石
                GameObject attatch = Instantiate(rewardItem, RewardParent[index].transform);
                attatch.GetComponent<Attachment>().SetData(ConfigManager.GameConfig.DiamondDropID, (int)gifts[index].other);
            }

            if (gifts[index].count != 0)
            {
                //给金币  
                GameObject attatch = Instantiate(rewardItem, RewardParent[index].transform);
                attatch.GetComponent<Attachment>().SetData(ConfigManager.GameConfig.GoldDropID, (int)gifts[index].count);
            }

            BuyButtons[index].GetComponent<Button>().enabled = gifts[index].canBuy;
            BuyButtons[index].GetComponent<Image>().material = gifts[index].canBuy ? null : GrayDefault;
        }
    }

    public void Go2BuyGiftClick(int type)
    {
        if (Gifts == null)
            return;
        S_TradeItem goods = new S_TradeItem();
        // If several gifts share the id, the last match wins; with no match, goods keeps its
        // default values.
        foreach (GiftItemInfo item in Gifts)
        {
            if (item.id == type)
            {
                goods.id = item.id;
                goods.type = item.type;
                goods.pay = item.pay;
                goods.count = (int)item.count;
            }
        }
        PayForProduct(goods, false);
    }

    protected override void OnCreate()
    {
        base.OnCreate();
    }

    protected override void OnDispose()
    {
        //清空子物体
        for (int i = 0; i < RewardParent.Count; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount and the child indices
            // stay stable during this loop.
            for (int j = 0; j < RewardParent[i].transform.childCount; j++)
            {
                GameObject temp = RewardParent[i].transform.GetChild(j).gameObject;
                Destroy(temp);
            }
        }
    }
}
