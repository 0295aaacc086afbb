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
			var main = GameStart.Root("Main Camera", typeof(Camera), typeof(MainPageControler));
			var dialogs = GameStart.Root("DialogFactory", typeof(SpawnPool), typeof(DialogFactory));
			ArenaPrefabs.Lobby(main == null ? null : main.GetComponent<MainPageControler>(), dialogs == null ? null : dialogs.GetComponent<SpawnPool>());
			return GameStart.Roots(main, dialogs,
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)),
				GameStart.Root("PayOrderChecker", typeof(PayOrderChecker)),
				GameStart.Root("GlobalNewsController", typeof(GlobalNewsController)));
		}
	}
}
