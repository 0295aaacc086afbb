// What the lobby (MainPage scene) indexes on entry, sized as the scene would hold it.
using System.Collections.Generic;
using UnityEngine;

namespace Start
{
	public static class LobbyEntry
	{
		public static void Prepare(List<GameObject> roots)
		{
			var main = roots.Count > 0 ? roots[0].GetComponent<MainPageControler>() : null;
			if (main == null)
				return;
			// The three room cards of the cover flow, named by the room each enters (ClickItem passes the name),
			// each with its FishEffect, shown on the center card.
			var flow = main.ConverFlowControl;
			GameStart.Size(flow, "OrigianlItems", 3);
			for (int i = 0; i < 3; i++)
			{
				flow.OrigianlItems[i].name = (i + 1).ToString();
				var effect = new GameObject("FishEffect");
				Player.StandIn(effect);
				effect.transform.SetParent(flow.OrigianlItems[i], false);
			}
			flow.Items = new List<Transform>(flow.OrigianlItems);
			// The tomorrow gift's button shows a red dot once the gift can be claimed.
			var dot = new GameObject("RedDot");
			Player.StandIn(dot);
			dot.transform.SetParent(main.TomorrowGiftButton, false);
		}
	}
}
