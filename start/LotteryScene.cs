// The Lottery scene as the start builds it: the Lottery page (six targets and their numbers) and its dialog factory.
// The same sizes serve the overlay prefab "Lottery" that the side games open over their tables.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class LotteryScene
	{
		public static List<GameObject> Build()
		{
			var root = GameStart.Root("Lottery", typeof(Lottery));
			Sized(root.GetComponent<Lottery>());
			return GameStart.Roots(
				GameStart.Root("Main Camera", typeof(Camera)),
				root,
				Factory(),
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)));
		}

		/// <summary>The lists the page indexes: six targets (0-5) and the multiplier shown on each.</summary>
		public static Lottery Sized(Lottery lottery)
		{
			if (lottery.Targets.Count == 0)
			{
				GameStart.Size(lottery, "Targets", 6);
				GameStart.Size(lottery, "DisplayNumbers", 6);
			}
			return lottery;
		}

		/// <summary>The overlay prefab (Resources "Lottery"), sized once.</summary>
		public static void Overlay()
		{
			Sized(Player.LoadPrefab("Lottery").GetComponent<Lottery>());
		}

		/// <summary>LotteryDialog with its pool (the rank list's rows are LotteryRankItem); null when one is already alive.</summary>
		public static GameObject Factory()
		{
			Player.LoadPrefab("LotteryRankList").GetComponent<LotteryRankList>().ListBox.ItemPrefab = Player.LoadPrefab("LotteryRankItem");
			return GameStart.Root("LotteryDialog", typeof(SpawnPool), typeof(LotteryDialog));
		}
	}
}
