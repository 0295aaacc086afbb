// The overlays a fishing table opens over itself (jobs G12-G14): the prefabs Resources "Lottery", "Dialog/CenterWar"
// and "FruitMachine", each carrying its side game's controller, sized as its scene, and the factory it spawns from
// (the Lottery's, LotteryDialog, is one of the table scene's roots).
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class TableOverlays
	{
		/// <summary>Readies the three prefabs; returns the Lottery's dialog factory (a root of the table's scene).</summary>
		public static List<GameObject> Prepare()
		{
			LotteryScene.Overlay();
			var war = Player.LoadPrefab("Dialog/CenterWar");
			if (war.GetComponent<CenterWarControler>() == null)
			{
				var control = war.AddComponent<CenterWarControler>();
				Player.Populate(control);
				CenterWarScene.Sized(control);
				GameStart.Child(war.transform, "CenterWarFactory", typeof(CenterWarFactory));
			}
			var fruit = Player.LoadPrefab("FruitMachine");
			var canvas = fruit.GetComponent<FruitMachine>().FruitMachineCanves.gameObject;
			if (canvas.GetComponent<FruitMachineController>() == null)
			{
				var control = canvas.AddComponent<FruitMachineController>();
				Player.Populate(control);
				FruitMachineScene.Sized(control, fruit);
				GameStart.Child(fruit.transform, "FriutMachineFactory", typeof(SpawnPool), typeof(FriutMachineFactory));
			}
			return GameStart.Roots(LotteryScene.Factory());
		}
	}
}
