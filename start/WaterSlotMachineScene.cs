// The WaterSlotMachine scene as the start builds it: the slot (15 cards shown and 15 dealt, 9 line dots), its dialog
// factory (the double-up dice with its 6 history marks), the line pool, the loudspeaker and the sound.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class WaterSlotMachineScene
	{
		public static List<GameObject> Build()
		{
			var root = GameStart.Root("WaterSlotControler", typeof(WaterSlotControler));
			var slot = root.GetComponent<WaterSlotControler>();
			GameStart.Size(slot, "ClientSlotItems", 15);
			GameStart.Size(slot, "ServerSlotItems", 15);
			GameStart.Size(slot.DotControler, "Dots", 9);

			var dialogs = GameStart.Root("WaterSlotDialog", typeof(SpawnPool), typeof(WaterSlotDialog));
			if (dialogs != null)
			{
				var dice = GameStart.MakePrefab("WaterSlotDice");
				dice.name = "WaterDice";
				dialogs.GetComponent<SpawnPool>().prefabs["WaterDice"] = dice.transform;
				var page = dice.GetComponent<WaterSlotDice>();
				GameStart.Size(page, "HistoryImages", 6);
				GameStart.Size(page.DiceAnimation, "ResultDiceFaces", 2);
			}
			Player.LoadPrefab("WaterSlotRank").GetComponent<WaterSlotRank>().ListBox.ItemPrefab = Player.LoadPrefab("WaterSlotRankItem");
			LotteryScene.Overlay();
			return GameStart.Roots(
				GameStart.Root("Main Camera", typeof(Camera)),
				root, dialogs,
				GameStart.Root("WaterSlotFactory", typeof(SpawnPool), typeof(WaterSlotFactory)),
				GameStart.Root("LoudSpeaker", typeof(LoudSpeaker)),
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)));
		}
	}
}
