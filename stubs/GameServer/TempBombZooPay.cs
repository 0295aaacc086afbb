// Game-server stand-in (temporary, until area-bp's BoomParkRoutes has it): the magic gift packs (GF3) as S_GiftBagInfo.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class TempBombZooPay
    {
        public static void Register(Router r)
        {
            r.Add("object.payHandler.onGetBombZooPay", (s, q) =>
            {
                int type = (int?)q["type"] ?? 0;
                var list = new JArray(new[] { 6, 30 }.Select((pay, i) => new JObject
                {
                    ["id"] = type * 10 + i + 1, ["first"] = 0, ["other"] = 0, ["count"] = 0, ["type"] = 1, ["pay"] = pay, ["content"] = "", ["free"] = 0, ["canBuy"] = true,
                    ["loot"] = new JObject { ["gold"] = 0, ["jewel"] = 0, ["items"] = new JArray(new JObject { ["id"] = 233 + i, ["count"] = pay }) },
                }));
                s.PushCommand("onGetBombZooPay", new JObject { ["list"] = list });
                return Json.Ok();
            });
        }
    }
}
