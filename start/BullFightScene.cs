// The BullFight scene as the start builds it: the table (BullFight with 9 chairs, 4 doors, the player's own panel),
// its factory and pools with the dialogs' lists sized, the coin flights, the loudspeaker and the sound.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class BullFightScene
	{
		public static List<GameObject> Build()
		{
			var root = GameStart.Root("BullFight", typeof(BullFight));
			var bull = root.GetComponent<BullFight>();
			// The player's own panel is in the chair list too, after a blank row 9 (the unseated players'), as the
			// code's "Self or a table seat" checks and the settlement's money popups expect. The chairs come last,
			// so "click SeatPlayer.OnClick" finds chair 8.
			var noSeat = new GameObject("NoSeat");
			Player.StandIn(noSeat);
			noSeat.transform.SetParent(root.transform, false);
			var noSeatPlayer = noSeat.AddComponent<SeatPlayer>();
			Player.Populate(noSeatPlayer);
			GameStart.Size(bull, "SeatPlayers", 9);
			bull.SeatPlayers.Add(noSeatPlayer);
			bull.SeatPlayers.Add(bull.Self);
			GameStart.Size(bull, "Doors", 4);
			GameStart.Size(bull.Self, "MultiButtons", SelfSeat.Multis.Count);

			var speaker = GameStart.Root("LoudSpeaker", typeof(LoudSpeaker));
			bull.LoudSpeakerInstance = speaker != null ? speaker.GetComponent<LoudSpeaker>() : LoudSpeaker.Instance;

			var factory = GameStart.Root("BullFightFactory", typeof(SpawnPool), typeof(BullFightFactory));
			var pool = factory.GetComponent<SpawnPool>();
			// The standing players and the banker queue list BankListItem rows, the rank BullFightRankItem rows.
			Prefab(pool, "NoSeatPlayer", "NoSeatPlayers").GetComponent<NoSeatPlayers>().ListBox.ItemPrefab = Player.LoadPrefab("BankListItem");
			Player.LoadPrefab("BankerQueue").GetComponent<BankerQueue>().ListBox.ItemPrefab = Player.LoadPrefab("BankListItem");
			Prefab(pool, "BullFightChat", "BullFightChat");
			Prefab(pool, "MessageText", "MessageText");
			Prefab(pool, "WinPopupNum", "PopupNumber");
			Prefab(pool, "LosePopupNum", "PopupNumber");
			Prefab(pool, "LeftChatPopup", "BullFightChatPopup");
			Prefab(pool, "RightChatPopup", "BullFightChatPopup");
			Prefab(pool, "TopChatPopup", "BullFightChatPopup");
			Prefab(pool, "SpecialPlayerDetail", "BullFightSpecialPlayerDetail");
			var packet = Prefab(pool, "RedPacketDialog", "BullFightRedPacket").GetComponent<BullFightRedPacket>();
			GameStart.Size(packet, "AmountButtons", 3);
			GameStart.Size(packet, "AmmountText", 3);
			// The trend's cells are named "{door 1-4}_{round 0-9}" under its Parent.
			var trend = Prefab(pool, "Trend", "BullfightTrend").GetComponent<BullfightTrend>();
			for (int row = 1; row <= 4; row++)
				for (int col = 0; col < 10; col++)
				{
					var cell = new GameObject(row + "_" + col);
					Player.StandIn(cell);
					cell.transform.SetParent(trend.Parent, false);
				}
			var bullFactory = factory.GetComponent<BullFightFactory>();
			var rank = Prefab(bullFactory.RankPool, "BullFightRank", "BullFightRank").GetComponent<BullFightRank>();
			GameStart.Size(rank, "RankTabs", 3);
			rank.ListBox.ItemPrefab = Player.LoadPrefab("BullFightRankItem");

			LotteryScene.Overlay();
			return GameStart.Roots(
				GameStart.Root("Main Camera", typeof(Camera)),
				root, factory, speaker, LotteryScene.Factory(),
				GameStart.Root("CoinFlyManager", typeof(CoinFlyManager)),
				GameStart.Root("DialogFactory", typeof(SpawnPool), typeof(DialogFactory)),
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)));
		}

		/// <summary>A pool's prefab of that name carrying the src class that the code reads from it.</summary>
		static Transform Prefab(SpawnPool pool, string name, string className)
		{
			var go = GameStart.MakePrefab(className);
			go.name = name;
			pool.prefabs[name] = go.transform;
			return go.transform;
		}
	}
}
