// Game-server stand-in: the side games opened over a fishing table (jobs G12-G14): the table. routes hand the bet to
// the side game's own route and tell the seat its new gold.
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class TableOverlayRoutes
	{
		public static void Register(Router r)
		{
			Hook(r, "table.tableHandler.onPlayerMiniMulti", "object.playerHandler.onPlayerMiniMulti");
			r.Add("table.tableHandler.onPlayerColorMulti", (s, q) => r.Routes["object.playerHandler.onPlayerColorMulti"](s, q));
			r.Add("table.tableHandler.onPlayerColorMultiContinue", (s, q) => r.Routes["object.playerHandler.onPlayerColorMultiContinue"](s, q));
		}

		/// <summary>The side game's route, then the seat's gold on the world channel (the table reads it from onPlayerMiniMulti).</summary>
		static void Hook(Router r, string route, string to)
		{
			r.Add(route, (s, q) =>
			{
				var reply = r.Routes[to](s, q);
				if (reply == null || !(reply.Value<bool?>("error") ?? false))
					s.PushCommand("onPlayerMiniMulti", new JObject { ["uid"] = s.Player.Uid, ["money"] = s.Player.Gold });
				return reply;
			});
		}
	}
}
