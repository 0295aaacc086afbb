// The lobby's shop, pay, profile and friend dialogs as their prefabs hold them: the panels, tab buttons and
// item lists the code indexes. MainPageScene.Build calls Prepare once the lobby's roots exist.
using UnityEngine;

namespace Start
{
	public static class LobbyTwoPrefabs
	{
		static T Prefab<T>(string name) where T : Component
		{
			return Player.LoadPrefab(name).GetComponent<T>();
		}

		/// <summary>A child of the panel field's object carrying the class the code asks the panel for.</summary>
		static void Panel(GameObject panel, System.Type type)
		{
			if (panel.GetComponent(type) == null)
				Player.Populate(panel.AddComponent(type));
		}

		/// <summary>A prefab whose name differs from its class: it carries that class.</summary>
		static T Classed<T>(string name) where T : Component
		{
			var go = Player.LoadPrefab(name);
			if (go.GetComponents<T>().Length == 0)
			{
				// It takes the place of the plain dialog that a dialog prefab carries when no class has its name.
				foreach (var placeholder in go.GetComponents<GameStart.PlaceholderDialog>())
					Object.DestroyImmediate(placeholder);
				Player.Populate(go.AddComponent<T>());
			}
			return go.GetComponent<T>();
		}

		public static void Prepare()
		{
			// Prefabs that Resources.Load hands to Instantiate are saved active, as the boxes they show.
			foreach (string path in new[] { "Parts/MessageBox", "UI/RewardCanvas" })
				Player.LoadPrefab(path).SetActive(true);
			var shop = Prefab<Shop>("Shop");
			if (shop.BarButtons.Count == 0)
			{
				GameStart.Size(shop, "BarButtons", 4);
				Panel(shop.ConvertPanl, typeof(Converter));
				// The items' container is a plain object: an item finds its Converter above it.
				var converter = shop.ConvertPanl.GetComponent<Converter>();
				var container = new GameObject("ItemsContainer").transform;
				container.SetParent(converter.transform, false);
				converter.ItemsContainer = container;
				Panel(shop.VIPPanl, typeof(VIP));
			}
			var lucky = Prefab<SuperLuckydrawRecharge>("SuperLuckydrawRecharge");
			if (lucky.RechargeItems.Count == 0)
				GameStart.Size(lucky, "RechargeItems", 2);
			Classed<NobelGift>("NobleGift");
			var draw = Prefab<RechargeLuckyDraw>("RechargeLuckyDraw");
			if (draw.TabItems.Count == 0)
			{
				GameStart.Size(draw, "TabItems", 3);
				GameStart.Size(draw, "DrawItems", 6);
				GameStart.Size(Prefab<RechargeLuckyDrawAnimation>("RechargeLuckyDrawAnimation"), "EegItems", 6);
			}
			var captcha = Prefab<ImageAuthenCode>("ImageAuthenCode");
			if (captcha.NumberImages.Count == 0)
				GameStart.Size(captcha, "NumberImages", 4);
			var friends = Classed<FriendChat>("Friend");
			if (friends.TabButtons.Count == 0)
			{
				GameStart.Size(friends, "TabButtons", 4);
				Panel(friends.FriendList.ItemPrefab, typeof(FriendItem));
				Panel(friends.ApplyList.ItemPrefab, typeof(ApplyItem));
				GameStart.Size(friends.ApplyList.ItemPrefab.GetComponent<ApplyItem>(), "Renders", 3);
				// The row templates are kept hidden; the lists show their clones.
				friends.FriendList.ItemPrefab.SetActive(false);
				friends.ApplyList.ItemPrefab.SetActive(false);
			}
			Classed<SelectedHeader>("SelectHeader");
			Classed<ShareWay>("ShowWay");
			Classed<ConvertCode>("GrandCDK").IsGrandCDK = true;
			Classed<ConvertCode>("CDK");
			foreach (string level in new[] { "Low", "Middle", "High" })
			{
				Classed<GoldQuickPay>(level + "GoldQuickPay");
				Classed<DiamonQuickPay>(level + "DiamonQuickPay");
			}
		}
	}
}
