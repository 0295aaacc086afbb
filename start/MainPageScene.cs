// The MainPage (lobby) scene as the start builds it.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class MainPageScene
	{
		public static List<GameObject> Build()
		{
			return GameStart.Roots(
				GameStart.Root("MainPageControler", typeof(MainPageControler)),
				GameStart.Root("DialogFactory", typeof(SpawnPool), typeof(DialogFactory)),
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)),
				GameStart.Root("PayOrderChecker", typeof(PayOrderChecker)),
				GameStart.Root("GlobalNewsController", typeof(GlobalNewsController)));
		}
	}
}
