// What the lobby (MainPage scene) indexes on entry, sized as the scene would hold it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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
			GameStart.Child(main.TomorrowGiftButton, "RedDot");
			// The casino page holds one entrance a side game of the server's list, named after it; the mask bits are the
			// four low ones (the server's 15), each entrance with the animator and button it turns off when hidden.
			var casino = Player.LoadPrefab("CasinoEntrance").GetComponent<CasinoEntrance>();
			if (casino.CasinoEntranceItems.Count == 0)
			{
				var games = (S_EntranceEnum[])Enum.GetValues(typeof(S_EntranceEnum));
				GameStart.Size(casino, "CasinoEntranceItems", games.Length);
				for (int i = 0; i < games.Length; i++)
				{
					var item = casino.CasinoEntranceItems[i];
					item.gameObject.name = games[i].ToString();
					item.ID = (int)games[i];
					item.Mask = i % 4;
					item.gameObject.AddComponent<Animator>();
					item.gameObject.AddComponent<Button>();
				}
			}
		}
	}
}
