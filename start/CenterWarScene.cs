// The CenterWar scene as the start builds it: CenterWarControler with its five chips, the fight animation, the
// horn banner, the settlement dialog's WinText, the factory with its two pools and the sound controller.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static class CenterWarScene
	{
		public static List<GameObject> Build()
		{
			var root = GameStart.Root("CenterWarControler", typeof(CenterWarControler));
			Sized(root.GetComponent<CenterWarControler>());
			return GameStart.Roots(root,
				GameStart.Root("CenterWarFactory", typeof(CenterWarFactory)),
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)));
		}

		/// <summary>What the controller indexes and spawns (the scene's root, or the table's overlay "Dialog/CenterWar").</summary>
		public static void Sized(CenterWarControler control)
		{
			var root = control.gameObject;
			GameStart.Size(control, "MultiButtons", CenterWarControler.TypeMultiMap.Count);
			GameStart.Size(control, "ChipButtons", CenterWarControler.TypeMultiMap.Count);
			GameStart.Size(control.ForceRankControl, "NickNameTexts", 3);
			GameStart.Size(control.ForceRankControl, "PercentTexts", 3);
			control.LoudSpeakerInstance = Horn(root);
			control.GameFightPrefab = Player.LoadPrefab("GameFightAnimation");
			Player.LoadPrefab("CenterWarRank").GetComponent<CenterWarRank>().ListBox.ItemPrefab = Player.LoadPrefab("CenterWarRankItem");
			Player.LoadPrefab("CenterWarOnLinePlayers").GetComponent<CenterWarOnLinePlayers>().ListBox.ItemPrefab = Player.LoadPrefab("CenterWarOnLinePlayerItem");
			Player.LoadPrefab("RewardRecord").GetComponent<RewardRecord>().ListBox.ItemPrefab = Player.LoadPrefab("RewardRecordItem");
			// The settlement dialog shows the winner in its child WinText.
			var balance = Player.LoadPrefab("CenterWarBalance");
			if (balance.transform.Find("WinText") == null)
			{
				var winText = new GameObject("WinText");
				winText.AddComponent<Text>();
				winText.transform.SetParent(balance.transform, false);
			}
		}

		/// <summary>The horn banner under a controller (the scene holds one; the stand-in leaves singletons out).</summary>
		public static LoudSpeaker Horn(GameObject root)
		{
			var horn = new GameObject("LoudSpeakerInstance");
			Player.StandIn(horn);
			horn.transform.SetParent(root.transform, false);
			var speaker = horn.AddComponent<LoudSpeaker>();
			Player.Populate(speaker);
			return speaker;
		}
	}
}
