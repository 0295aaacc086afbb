// The SlotMachine (miniShake) scene as the start builds it: SlotMachineControl with its eight bet areas, the
// 28-light marquee and the five chips, the slot-machine factory and the sound controller.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class SlotMachineScene
	{
		public static List<GameObject> Build()
		{
			var root = GameStart.Root("SlotMachineControl", typeof(SlotMachineControl));
			var control = root.GetComponent<SlotMachineControl>();
			GameStart.Size(control, "BetButtons", 8);
			for (int i = 0; i < control.BetButtons.Count; i++)
				control.BetButtons[i].BetType = i;
			GameStart.Size(control.MarqueeControler, "MarqueeItems", 28);
			GameStart.Size(control.HistoryControl, "HistoryImages", 10);
			GameStart.Size(control.SelfSeat, "ChipButtons", 5);
			control.LoudSpeakerInstance = CenterWarScene.Horn(root);
			// The rank lists BullFightRankItem rows; the banker queue and the standing players BankListItem rows.
			Player.LoadPrefab("SlotMachineRankList").GetComponent<SlotMachineRankList>().ListBox.ItemPrefab = Player.LoadPrefab("BullFightRankItem");
			Player.LoadPrefab("SlotBankerQueue").GetComponent<SlotBankerQueue>().ListBox.ItemPrefab = Player.LoadPrefab("BankListItem");
			Player.LoadPrefab("SlotNoSeatPlayer").GetComponent<SlotNoSeatPlayer>().ListBox.ItemPrefab = Player.LoadPrefab("BankListItem");
			return GameStart.Roots(root,
				GameStart.Root("SlotMachineFactory", typeof(SpawnPool), typeof(SlotMachineFactory)),
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)));
		}
	}
}
