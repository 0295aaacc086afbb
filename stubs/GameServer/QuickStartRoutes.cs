// Game-server stand-in: the lobby's quick start (M3): the jump the client asked for is allowed as it is.
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class QuickStartRoutes
    {
        public static void Register(Router r)
        {
            r.Add("object.playerHandler.onCheckQuickStartGame", (s, q) =>
            {
                var reply = Json.Ok();
                reply["flag"] = (int?)q["type"] ?? 0;
                return reply;
            });
        }
    }
}
