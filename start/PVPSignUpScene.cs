// The PVPSignUp scene as the start builds it: SignUp (queue, private room) and the dialog factory.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class PVPSignUpScene
	{
		public static List<GameObject> Build()
		{
			var signUp = GameStart.Root("SignUp", typeof(SignUp));
			if (signUp != null)
			{
				// One reward row a place (first to third).
				GameStart.Size(signUp.GetComponent<SignUp>(), "RewardObjects", 3);
				GameStart.Size(signUp.GetComponent<SignUp>(), "RewardTexts", 3);
			}
			var dialogs = GameStart.Root("DialogFactory", typeof(SpawnPool), typeof(DialogFactory));
			if (dialogs != null)
				ArenaPrefabs.SignUp(dialogs.GetComponent<SpawnPool>());
			return GameStart.Roots(signUp, dialogs,
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)));
		}
	}
}
