// Game-server stand-in: mail (M20-M22): the list, reading, claiming attachments (one or all) and deleting (one or all).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>False until the mail routes first put the welcome mail in the box.</summary>
        public bool MailStarted;
    }

    public static class MailRoutes
    {
        const int PageSize = 20;
        static int _nextId = 1;

        /// <summary>A mail as S_MailItem reads it; status 0 unread, 1 read, 2 attachment claimed.</summary>
        public static JObject NewMail(Player to, string title, string content, long gold = 0, long jewel = 0, int itemId = 0, int itemCount = 0)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var items = new JArray();
            if (itemId != 0)
                items.Add(new JObject { ["id"] = itemId, ["count"] = itemCount });
            return new JObject
            {
                ["id"] = "mail" + _nextId++, ["sender"] = 0, ["dispatcher"] = "系统", ["receiver"] = to.Uid, ["title"] = title, ["content"] = content,
                ["status"] = 0, ["time"] = now, ["itemId"] = itemId, ["money"] = 0, ["jewel"] = 0, ["clearTime"] = now + 7 * 86400000L,
                ["attachment"] = new JObject { ["items"] = items, ["gold"] = gold, ["jewel"] = jewel },
            };
        }

        /// <summary>The player's mail, newest first; a new player finds a welcome mail with gifts and a notice.</summary>
        public static List<JObject> MailOf(Player p)
        {
            if (!p.MailStarted)
            {
                p.MailStarted = true;
                p.Mail.Add(NewMail(p, "欢迎来到游戏", "送你新手礼包，祝你捕鱼愉快！", gold: 5000, jewel: 10, itemId: 1, itemCount: 3));
                p.Mail.Add(NewMail(p, "系统公告", "本周末全场捕鱼奖励翻倍。"));
            }
            return p.Mail;
        }

        static JObject Find(Player p, JObject q)
        {
            string id = Json.Str(q, "Id");
            return MailOf(p).FirstOrDefault(m => (string)m["id"] == id);
        }

        static bool HasAttachment(JObject mail)
        {
            var a = (JObject)mail["attachment"];
            return (int)mail["status"] != 2 && ((long)a["gold"] != 0 || (long)a["jewel"] != 0 || ((JArray)a["items"]).Count > 0);
        }

        /// <summary>Gives the attachments of the mails to the player, marks them claimed and pushes onGetMailItem.</summary>
        static void Claim(Session s, List<JObject> mails)
        {
            var p = s.Player;
            long gold = 0, jewel = 0;
            var items = new JArray();
            foreach (var mail in mails)
            {
                var a = (JObject)mail["attachment"];
                gold += (long)a["gold"];
                jewel += (long)a["jewel"];
                foreach (JObject item in a["items"])
                {
                    BagRoutes.BagOf(p);
                    BagRoutes.AddItem(p, (int)item["id"], (int)item["count"]);
                    items.Add(item.DeepClone());
                }
                mail["status"] = 2;
            }
            p.Gold += gold;
            p.Jewels += jewel;
            s.PushCommand("onGetMailItem", new JObject
            {
                ["modifyMoney"] = gold, ["modifyJewel"] = jewel, ["modifyItems"] = items, ["money"] = p.Gold, ["jewel"] = p.Jewels,
                ["items"] = BagRoutes.BagJson(p), ["Ids"] = new JArray(mails.Select(m => m["id"])),
            });
        }

        public static void Register(Router r)
        {
            r.Add("mail.mailHandler.onGetMailList", (s, q) =>
            {
                var all = MailOf(s.Player);
                int pages = Math.Max(1, (all.Count + PageSize - 1) / PageSize);
                int page = Math.Min(Math.Max(0, q.Value<int?>("page") ?? 0), pages - 1);
                s.PushCommand("onGetMailList", new JObject
                {
                    ["mailList"] = new JObject
                    {
                        ["pageTotal"] = pages, ["currPage"] = page, ["mails"] = new JArray(all.Skip(page * PageSize).Take(PageSize)),
                    },
                });
                return null;
            });

            r.Add("mail.mailHandler.onReadMailItem", (s, q) =>
            {
                var mail = Find(s.Player, q);
                if (mail == null)
                    return Json.Error(9002);
                if ((int)mail["status"] == 0)
                    mail["status"] = 1;
                var reply = Json.Ok();
                reply["Id"] = mail["id"];
                return reply;
            });

            r.Add("mail.mailHandler.onGetMailItem", (s, q) =>
            {
                var mail = Find(s.Player, q);
                if (mail == null)
                    return Json.Error(9002);
                if (!HasAttachment(mail))
                    return Json.Error(9008);
                Claim(s, new List<JObject> { mail });
                return null;
            });

            r.Add("mail.mailHandler.onGetAllMailItem", (s, q) =>
            {
                var mails = MailOf(s.Player).Where(HasAttachment).ToList();
                if (mails.Count == 0)
                    return Json.Error(9008);
                Claim(s, mails);
                return null;
            });

            r.Add("mail.mailHandler.onDelMail", (s, q) =>
            {
                var mail = Find(s.Player, q);
                if (mail == null)
                    return Json.Error(9002);
                s.Player.Mail.Remove(mail);
                s.PushCommand("onDelMail", new JObject { ["Id"] = mail["id"] });
                return null;
            });

            r.Add("mail.mailHandler.onDelAllMails", (s, q) =>
            {
                MailOf(s.Player).Clear();
                return null;
            });
        }
    }
}
