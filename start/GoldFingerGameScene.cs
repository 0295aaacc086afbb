// The GoldFingerGame scene as the start builds it: the fishing table run by GoldFingerGameControler, with its weekly
// rank list's row template, the frog entrance's crystal counts, the frog's compose dialog and the magic gift packs.
using System.Collections.Generic;
using UnityEngine;

namespace Start
{
	public static class GoldFingerGameScene
	{
		public static List<GameObject> Build()
		{
			var roots = GameScene.BuildTable(typeof(GoldFingerGameControler));
			var c = roots[roots.Count - 1].GetComponent<GoldFingerGameControler>();
			c.WeeklyRank.ListBox.ItemPrefab = GameStart.MakePrefab("GFWeeklyRankItem");
			// One count a crystal colour (233-236), one position a crystal of a set.
			GameStart.Size(c.ForgEntrance, "CrtstalTexts", 4);
			var frog = PVPGameScene.Prefab<GoldFingerFrog>(roots, ("Crystals", 4), ("CrystalSelectionCounts", 4), ("CrystalOwnTexts", 4), ("CrystalPlaceHoldCountTexts", 4));
			frog.AttachmentPrefab = GameStart.MakePrefab("Attachment");
			var recipe = GameStart.MakePrefab("GoldFingerForgItem");
			GameStart.Size(recipe.GetComponent<GoldFingerForgItem>(), "StoneImage", 4);
			GameStart.Size(recipe.GetComponent<GoldFingerForgItem>(), "Attachments", 2);
			frog.ListBox.ItemPrefab = recipe;
			// The magic gift packs (GF3): the happy gift's dialog under the name MagicGift, two packs.
			var gift = PVPGameScene.Prefab<HappyGift>(roots, ("NowPrice", 2), ("OldPrice", 2), ("RewardParent", 2), ("BuyButtons", 2));
			gift.rewardItem = Player.LoadPrefab("Attachment");
			gift.gameObject.name = "MagicGift";
			roots.Find(r => r.GetComponent<DialogFactory>() != null).GetComponent<PathologicalGames.SpawnPool>().prefabs["MagicGift"] = gift.transform;
			return roots;
		}
	}
}
