// The PVPGame scene as the start builds it: the fishing table run by PVPGameControler, with its rank board (a row a
// player) and the round's result dialog.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class PVPGameScene
	{
		public static List<GameObject> Build()
		{
			var roots = GameScene.BuildTable(typeof(PVPGameControler));
			var c = roots[roots.Count - 1].GetComponent<PVPGameControler>();
			GameStart.Size(c.RankControl, "RankItems", 4);
			// The light over the player's own row holds its flash.
			GameStart.Child(c.RankControl.RoundLightPrefab.transform, "paimingbiangeng");
			Prefab<PVPBalance>(roots, ("RankItems", 4));
			return roots;
		}

		/// <summary>A dialog prefab of the scene's dialog factory carrying its class, with these list fields sized.</summary>
		public static T Prefab<T>(List<GameObject> roots, params (string field, int n)[] sizes) where T : Component
		{
			var dialogs = roots.Find(r => r.GetComponent<DialogFactory>() != null);
			return ArenaPrefabs.Prefab<T>(dialogs != null ? dialogs.GetComponent<SpawnPool>() : DialogFactory.Instance.GetComponent<SpawnPool>(), sizes);
		}
	}
}
