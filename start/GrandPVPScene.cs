// The GrandPVP scene as the start builds it: the fishing table run by GameControler (IsGrandPVP from the room type),
// with the ranked round's bullet shop (a row a pack) and its balance dialog.
using System.Collections.Generic;
using UnityEngine;

namespace Start
{
	public static class GrandPVPScene
	{
		public static List<GameObject> Build()
		{
			var roots = GameScene.BuildTable(typeof(GameControler));
			// The seats show the ranked round on the scene's one progress bar.
			var c = roots[roots.Count - 1].GetComponent<GameControler>();
			foreach (var board in c.InfoBoards)
				board.GrandProgress = c.GrandProgres;
			PVPGameScene.Prefab<GrandCompetitiveShop>(roots, ("ShopItems", 2));
			PVPGameScene.Prefab<GrandCompetitiveBalance>(roots);
			return roots;
		}
	}
}
