// The MainPage (lobby) scene as the start builds it: MainPageControler sits on the main camera, as the code finds it there.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class MainPageScene
	{
		public static List<GameObject> Build()
		{
			var roots = GameStart.Roots(
				GameStart.Root("Main Camera", typeof(Camera), typeof(MainPageControler)),
				GameStart.Root("DialogFactory", typeof(SpawnPool), typeof(DialogFactory)),
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)),
				GameStart.Root("PayOrderChecker", typeof(PayOrderChecker)),
				GameStart.Root("GlobalNewsController", typeof(GlobalNewsController)));
			LobbyEntry.Prepare(roots);
			LobbyOneDialogs.Prepare();
			LobbyTwoPrefabs.Prepare();
			ArenaPrefabs.Lobby(roots);
			return roots;
		}
	}
}
