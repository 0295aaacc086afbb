// The arena's dialog prefabs as the start makes them: the list sizes and row templates the code indexes.
using System.Collections.Generic;
using EnhancedUI;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static class ArenaPrefabs
	{
		/// <summary>A prefab of the pool carrying its class, with these list fields sized.</summary>
		public static T Prefab<T>(SpawnPool pool, params (string field, int n)[] sizes) where T : Component
		{
			var go = GameStart.MakePrefab(typeof(T).Name);
			var c = go.GetComponent<T>();
			foreach (var (field, n) in sizes)
				GameStart.Size(c, field, n);
			pool.prefabs[go.name] = go.transform;
			return c;
		}

		/// <summary>A list's row template carrying that row class.</summary>
		static void Rows(EnhancedScroller list, string rowClass)
		{
			list.ItemPrefab = GameStart.MakePrefab(rowClass);
		}

		/// <summary>Toggles of one choice: one group, the first toggle on.</summary>
		static void Group(List<Toggle> toggles)
		{
			var group = new GameObject("ToggleGroup").AddComponent<ToggleGroup>();
			group.transform.SetParent(toggles[0].transform.parent, false);
			foreach (var toggle in toggles)
				toggle.group = group;
			toggles[0].isOn = true;
		}

		/// <summary>The lobby's arena entries (quick, grand competition, PK) and its arena dialogs.</summary>
		public static void Lobby(List<GameObject> roots)
		{
			var main = roots.Count > 0 ? roots[0].GetComponent<MainPageControler>() : null;
			var dialogs = roots.Find(r => r.GetComponent<DialogFactory>() != null);
			var pool = dialogs == null ? null : dialogs.GetComponent<SpawnPool>();
			if (main != null)
				GameStart.Size(main, "CompetitiveEnterItems", 3);
			if (pool == null)
				return;
			Prefab<Competitive>(pool, ("Entrances", 4));
			Prefab<PKEntrance>(pool, ("PKButtons", 4), ("EnterFeeTexts", 2), ("RewardTexts", 2), ("OpenTimeTexts", 2), ("VIPTexts", 2));
			var room = Prefab<PrivateRoom>(pool, ("RoomTypeToggle", 2), ("EnterFeeToggle", 4), ("RoomNumberTexts", 6));
			Group(room.RoomTypeToggle);
			Group(room.EnterFeeToggle);
			Prefab<GrandCompetitive>(pool).GrandCompetitiveItemPrefab = GameStart.MakePrefab("GrandCompetitiveItem");
			Rows(Prefab<GrandCompetitiveFamous>(pool, ("Buttons", 2), ("ButtonTexts", 2)).ListBox, "GrandCompetitiveFamousItem");
			Rows(Prefab<GrandCompetitiveDailyRank>(pool, ("Buttons", 3), ("DateTexts", 3)).ListBox, "GrandCompetitiveDailyRankItem");
			Rows(Prefab<GrandCompetitiveReward>(pool).ListBox, "GrandCompetitiveRewardItem");
		}

		/// <summary>The sign-up scene's waiting room.</summary>
		public static void SignUp(SpawnPool pool)
		{
			Prefab<PrivateRoomWaiting>(pool, ("WaitingItems", 4));
			Player.LoadPrefab("InviteFriends").GetComponent<InviteFriends>().ListBox.ItemPrefab = Player.LoadPrefab("InviteFriendItem");
		}
	}
}
