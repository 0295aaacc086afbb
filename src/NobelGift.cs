/*
 * Dialog that shows the noble gift's contents and lets the player buy it. OnCreate shows a loading
 * indicator and requests the gift config; the response builds the list of rewards, spawns one
 * attachment per reward and fills in the remaining noble time. OnBuyButtonClick uses the stored
 * config, so it depends on that response having arrived.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class NobelGift : OfficialDialog
{
	public GameObject NobleAttachment;
	public Transform AttachmentParents;

	public Text LeftTimeText;

	private S_NobleGiftConfig config;

	protected override void OnCreate()
	{
		IsShowCrazyLoading = true;
		GetNobleRewardConfig();
	}

	protected override void onGetNobleRewardConfig(JsonObject json)
	{
		config = JsonConvert.DeserializeObject<S_NobleGiftConfig>(json["nobleGift"].ToString());
		if (config != null)
		{
			List<DropItem> list = new List<DropItem>();
			// Gold and diamonds become drop entries ahead of the item list; a zero amount adds no
			// entry. Gold is narrowed to int.
			if (config.reward.gold != 0)
			{
				list.Add(new DropItem
				{
					id = ConfigManager.GameConfig.GoldDropID,
					count = (int)config.reward.gold
				});
			}
			if (config.reward.jewel != 0)
			{
				list.Add(new DropItem
				{
					id = ConfigManager.GameConfig.DiamondDropID,
					count = config.reward.jewel
				});
			}
			list.AddRange(config.reward.items);
			foreach (DropItem item in list)
			{
				// Entries with the AnyDoor or AutoFire drop IDs are not displayed. For example
				// gold 5000, no jewels and items [AutoFire, X] gives two attachments: gold and X.
				if (item.id != ConfigManager.GameConfig.AnyDoorDropID && item.id != ConfigManager.GameConfig.AutoFireDropID)
				{
					GameObject attachmentObject = UnityEngine.Object.Instantiate(NobleAttachment, AttachmentParents);
					if (attachmentObject != null)
					{
						attachmentObject.GetComponent<Attachment>().SetData(item.id, item.count, true, string.Empty);
					}
				}
			}
		}
		IsShowCrazyLoading = false;
		// Non-nobles see 0 in the time text; nobles see nobleDate.
		LeftTimeText.text = ((!Global.Instance.PlayerInfo.isNoble) ? string.Format(Word.NobleGiftLeftTime, 0) : string.Format(Word.NobleGiftLeftTime, Global.Instance.PlayerInfo.nobleDate));
		Debug.Log(json.ToString());
	}

	protected override void OnDispose()
	{
		// Spawned attachments are destroyed so the next open starts from an empty container.
		for (int i = 0; i < AttachmentParents.childCount; i++)
		{
			UnityEngine.Object.Destroy(AttachmentParents.GetChild(i).gameObject);
		}
	}

	public void OnCloseButtonClick()
	{
		SoundControler.Instance.PlaySound(SoundTypeEnum.Close);
		DialogFactory.Instance.DeSpwan(base.transform);
	}

	public void OnBuyButtonClick()
	{
		SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
		S_TradeItem tradeItem = new S_TradeItem();
		tradeItem.pay = config.pay;
		tradeItem.id = config.id;
		PayForGift(tradeItem, true, base.transform);
		// The dialog is hidden, not despawned, after the payment request is handed to PayForGift.
		base.gameObject.SetActive(false);
	}
}
