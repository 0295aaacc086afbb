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
				Panel(shop.VIPPanl, typeof(VIP));
			}
		}
	}
}
