// The fishing table's dialog prefabs as the start makes them (the lucky draw and its card animation, the species sheets), and the
// black backdrop the table's animations find by name.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static class TableDialogs
	{
		public static void Add(List<GameObject> roots)
		{
			var dialogs = roots.Find(r => r.GetComponent<DialogFactory>() != null);
			if (dialogs == null)
				return;
			var draw = GameStart.MakePrefab("GameLuckDraw");
			draw.name = "GameLuckyDraw";
			var page = draw.GetComponent<GameLuckDraw>();
			GameStart.Size(page, "TabItems", 6);
			GameStart.Size(page, "DrawItems", 6);
			page.AnimationPrefab = Player.LoadPrefab("LuckyDrawAnimation");
			GameStart.Size(page.AnimationPrefab.GetComponent<LuckyDrawAnimation>(), "LuckDrawItems", 6);
			dialogs.GetComponent<SpawnPool>().prefabs[draw.name] = draw.transform;
			// The rooms' fish species sheets (G16) are static dialogs: the src class SpeciesInstructions.
			foreach (var name in new[] { "Low", "Middle", "Heigh" })
			{
				var sheet = GameStart.MakePrefab(name);
				Object.DestroyImmediate(sheet.GetComponent<GameStart.PlaceholderDialog>());
				Player.Populate(sheet.AddComponent<SpeciesInstructions>());
				dialogs.GetComponent<SpawnPool>().prefabs[name] = sheet.transform;
			}
			roots.Add(GameStart.Root("BlackImage", typeof(Image), typeof(GUIRayIgnore)));
		}
	}
}
