// The FruitMachine scene as the start builds it: FruitMachineController with its eight bet symbols (digit texts),
// the 24-light marquee, the history strip of six slots (icon, New), the money counters, the factory with its effect
// pool and the sound controller.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static class FruitMachineScene
	{
		public static List<GameObject> Build()
		{
			var root = GameStart.Root("FruitMachineController", typeof(FruitMachineController));
			Sized(root.GetComponent<FruitMachineController>(), root);
			return GameStart.Roots(root,
				GameStart.Root("FriutMachineFactory", typeof(SpawnPool), typeof(FriutMachineFactory)),
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)));
		}

		/// <summary>What the controller indexes (the scene's root, or the canvas of the table's overlay "FruitMachine").</summary>
		public static void Sized(FruitMachineController control, GameObject parent)
		{
			var root = control.gameObject;
			control._Parent = parent;
			control.LoudSpeakerInstance = CenterWarScene.Horn(root);
			GameStart.Size(control, "BetItems", 8);
			foreach (var item in control.BetItems)
				GameStart.Size(item, "NumberTexts", 3);
			GameStart.Size(control.SelfMoney, "NumberTexts", 10);
			GameStart.Size(control.RewardMoney, "NumberTexts", 10);
			GameStart.Size(control.marqueeControl, "MarqueeItems", 24);
			Player.LoadPrefab("FruitHistory").GetComponent<FruitHistory>().ListBox.ItemPrefab = Player.LoadPrefab("FruitHistoryItem");
			// The grand-slam intro reads each light's index from its name.
			for (int i = 0; i < 24; i++)
				control.marqueeControl.MarqueeItems[i].gameObject.name = i.ToString();
			for (int i = 0; i < 6; i++)
			{
				var slot = GameStart.Child(control.History, "History" + i, typeof(Image));
				GameStart.Child(slot.transform, "icon", typeof(Image));
				GameStart.Child(slot.transform, "New");
			}
		}
	}
}
