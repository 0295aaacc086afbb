// The Login scene (build index 0) as the start builds it: MobileLogin and the dialog factory.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class LoginScene
	{
		static bool deviceStarted;

		public static List<GameObject> Build()
		{
			var login = GameStart.Root("MobileLogin", typeof(MobileLogin));
			// The device's part: once the app runs, the native side sends the device id and the location.
			if (!deviceStarted && login != null)
			{
				deviceStarted = true;
				Player.Post(() => Player.Post(() =>
				{
					login.SendMessage("SetImei", "stand-in-device");
					login.SendMessage("StartCheckVersion", "{\"province\":\"\",\"city\":\"\"}");
				}));
			}
			// The image captcha shows its four digits in four images.
			var captcha = Player.LoadPrefab("ImageAuthenCode").GetComponent<ImageAuthenCode>();
			if (captcha.NumberImages.Count == 0)
				GameStart.Size(captcha, "NumberImages", 4);
			// The saved-accounts list makes its rows from a SwitchItem template.
			var row = Player.LoadPrefab("SwitchAccount").GetComponent<SwitchAccount>().Scroller.ItemPrefab;
			if (row.GetComponents<SwitchItem>().Length == 0)
			{
				Player.Populate(row.AddComponent<SwitchItem>());
				row.SetActive(false);
			}
			return GameStart.Roots(login,
				GameStart.Root("DialogFactory", typeof(SpawnPool), typeof(DialogFactory)),
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)));
		}
	}
}
