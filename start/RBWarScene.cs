// The RBWar (red-black war) scene as the start builds it: RBWarControler with eight seats and the spectators' chair
// (8), three doors (black, red, lucky), six chips, the trend strip, the horn banner, the factory with its effect
// pool, the dialog factory (the horn's sender) and the sound controller.
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class RBWarScene
	{
		public static List<GameObject> Build()
		{
			var root = GameStart.Root("RBWarControler", typeof(RBWarControler));
			var control = root.GetComponent<RBWarControler>();
			GameStart.Size(control, "PlayerSeats", 9);
			GameStart.Size(control, "Doors", 3);
			GameStart.Size(control.SelfSeat, "MultiButtons", RBWarSelfSeat.Multis.Count);
			GameStart.Size(control.TrendControl, "Dots", 15);
			GameStart.Size(control.TrendControl, "Faces", 7);
			var fly = control.CoinFly;
			GameStart.Size(fly, "Area", 3);
			GameStart.Size(fly, "Polygons", 3);
			// Chips land at random inside each area's polygon (a unit square at the area): areas and chips fit it.
			fly.AreaSize = Enumerable.Repeat(new Vector2(0.8f, 0.8f), 3).ToList();
			fly.ChipSize = Enumerable.Repeat(new Vector2(0.1f, 0.1f), RBWarSelfSeat.Multis.Count).ToList();
			var horn = new GameObject("LoudSpeakerInstance");
			Player.StandIn(horn);
			horn.transform.SetParent(root.transform, false);
			control.LoudSpeakerInstance = horn.AddComponent<RBWarLoudSpeaker>();
			Player.Populate(control.LoudSpeakerInstance);
			control.OpenCardPrefab = Player.LoadPrefab("RBWarOpenCard");
			Player.LoadPrefab("RBWarPlayerList").GetComponent<RBWarPlayerList>().ListBox.ItemPrefab = Player.LoadPrefab("BankListItem");
			Player.LoadPrefab("RBWarRank").GetComponent<RBWarRank>().ListBox.ItemPrefab = Player.LoadPrefab("BankListItem");
			control.SpecialRewardPrefab = Player.LoadPrefab("Parts/LotteryWinAnimation");
			// The trend detail dialog fills 20 dots, 18 faces and a grid of 18 columns of 6.
			var detail = Player.LoadPrefab("RBWarTrendDetail").GetComponent<RBWarTrendDetail>();
			if (detail.Dots.Count == 0)
			{
				GameStart.Size(detail, "Dots", 20);
				GameStart.Size(detail, "Faces", 18);
				GameStart.Size(detail, "Grid", 108);
			}
			return GameStart.Roots(root,
				GameStart.Root("RBWarFactory", typeof(SpawnPool), typeof(RBWarFactory)),
				GameStart.Root("DialogFactory", typeof(SpawnPool), typeof(DialogFactory)),
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)));
		}
	}
}
