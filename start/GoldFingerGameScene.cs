// The GoldFingerGame scene as the start builds it: the fishing table run by GoldFingerGameControler, with its weekly
// rank list's row template.
using System.Collections.Generic;
using UnityEngine;

namespace Start
{
	public static class GoldFingerGameScene
	{
		public static List<GameObject> Build()
		{
			var roots = GameScene.BuildTable(typeof(GoldFingerGameControler));
			var c = roots[roots.Count - 1].GetComponent<GoldFingerGameControler>();
			c.WeeklyRank.ListBox.ItemPrefab = GameStart.MakePrefab("GFWeeklyRankItem");
			return roots;
		}
	}
}
