/*
 * Content panel that lists the noble gift's rewards and wires the pay button to buy it. Show reads
 * "nobleGift" from the JSON, spawns an attachment for every reward except the AnyDoor and AutoFire
 * drops, and builds the trade item from the config's pay and id. Clean undoes this by clearing the
 * text, the button listeners and the spawned attachments.
 */
using Newtonsoft.Json;
using SimpleJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NobleGiftShow : MonoBehaviour, ContentInfo
{
    public Text RemaindText;

    public Button PayButton;

    public GameObject NobleGiftPrefab;

    public Transform Container;

    public void Show(JsonObject json, GenericDelegate<S_TradeItem> handle)
    {
        S_NobleGiftConfig config = JsonConvert.DeserializeObject<S_NobleGiftConfig>(json["nobleGift"].ToString());

        if(config != null)
        {
            List<DropItem> dropItem = new List<DropItem>();
            // Gold and jewels become drop entries before the listed items, and only when they are
            // not zero; both are narrowed to int.
            if (config.reward.gold != 0)
            {
                dropItem.Add(new DropItem() { id = ConfigManager.GameConfig.GoldDropID, count = (int)config.reward.gold });
            }
            if (config.reward.jewel != 0)
            {
                dropItem.Add(new DropItem() { id = ConfigManager.GameConfig.DiamondDropID, count = (int)config.reward.jewel });
            }
            dropItem.AddRange(config.reward.items);
            foreach(var drop in dropItem)
            {
                if (drop.id == ConfigManager.GameConfig.AnyDoorDropID || drop.id == ConfigManager.GameConfig.AutoFireDropID) { continue; }
                GameObject nobleGiftGo = Instantiate(NobleGiftPrefab, Container);
                if(nobleGiftGo != null)
                {
                    nobleGiftGo.GetComponent<Attachment>().SetData(drop.id, drop.count, true , string.Empty);
                }
            }
        }

        // Without a gift config there is nothing to buy, so no trade is built.
        if (config == null)
        {
            return;
        }

        S_TradeItem trade = new S_TradeItem();
        trade.pay = config.pay;
        trade.id = config.id;

        RemaindText.text = Global.Instance.PlayerInfo.nobleDate.ToString();
        // A listener is added on every Show, so Clean must run between two Shows or one click will
        // fire the handler more than once. The trade is captured here, and a null handle makes the
        // click do nothing.
        PayButton.onClick.AddListener(() =>
        {
            if(handle!=null)
            {
                handle(trade);
            }
        });
    }

    public void Clean()
    {
        RemaindText.text = string.Empty;
        PayButton.onClick.RemoveAllListeners();
        for(int i=0;i< Container.childCount;i++)
        {
            Destroy(Container.GetChild(i).gameObject);
        }
    }
}
