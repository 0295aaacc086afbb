// The GameLoading scene as the start builds it: GameLoading and the fish pool it warms, which the table then uses.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class GameLoadingScene
	{
		public static List<GameObject> Build()
		{
			var fish = GameStart.Root("FishFactory", typeof(SpawnPool), typeof(FishFactory));
			if (fish != null)
				Object.DontDestroyOnLoad(fish);
			GameScene.RegisterFish((fish != null ? fish.GetComponent<FishFactory>() : FishFactory.Instance).GetComponent<SpawnPool>());
			return GameStart.Roots(
				GameStart.Root("GameLoading", typeof(GameLoading)),
				fish,
				GameStart.Root("DialogFactory", typeof(SpawnPool), typeof(DialogFactory)),
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)));
		}
	}
}
