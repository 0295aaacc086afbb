// Game-server stand-in: tasks (M25) with their activity-point chests, the activity list (M24, quest type 3) and the notices.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Player
    {
        /// <summary>The day the daily tasks count for; a new day starts them over.</summary>
        public DateTime QuestDay;
        /// <summary>Items sold and fish caught on QuestDay (daily tasks).</summary>
        public int ItemsSoldToday, FishCaughtToday;
        /// <summary>Claimed task ids and claimed chests ("type:id").</summary>
        public HashSet<int> QuestsClaimed = new HashSet<int>();
        public HashSet<string> StepsClaimed = new HashSet<string>();
    }

    public static class TaskRoutes
    {
        // Task.PageTypeEnum values.
        const int GrowUp = 1, Daily = 2, Weekly = 6;

        class Quest
        {
            public int Id, Type, Require, Alive, Gold, Jewel, Jump;
            public string Title, Content;
            public Func<Player, int> Count;
        }

        static readonly Quest[] Quests =
        {
            new Quest { Id = 201, Type = Daily, Title = "每日签到", Content = "完成今天的签到", Require = 1, Alive = 40, Gold = 1000, Jump = 25, Count = p => SignInRoutes.SignedToday(p) ? 1 : 0 },
            new Quest { Id = 202, Type = Daily, Title = "出售道具", Content = "在背包中出售1个道具", Require = 1, Alive = 30, Gold = 500, Jump = 13, Count = p => p.ItemsSoldToday },
            new Quest { Id = 203, Type = Daily, Title = "捕获100条鱼", Content = "在任意渔场捕获100条鱼", Require = 100, Alive = 30, Gold = 2000, Jump = 1, Count = p => p.FishCaughtToday },
            new Quest { Id = 601, Type = Weekly, Title = "本周签到3天", Content = "本周累计签到3天", Require = 3, Alive = 50, Jewel = 10, Jump = 25, Count = p => SignInRoutes.DaysSigned(p) },
            new Quest { Id = 602, Type = Weekly, Title = "本周签到7天", Content = "本周累计签到7天", Require = 7, Alive = 50, Jewel = 30, Jump = 25, Count = p => SignInRoutes.DaysSigned(p) },
            new Quest { Id = 101, Type = GrowUp, Title = "等级达到5级", Content = "角色等级达到5级", Require = 5, Alive = 0, Gold = 10000, Jump = 1, Count = p => p.Level },
        };

        /// <summary>The activity-point chests of the daily (0) and weekly (1) track: point, gold, jewel.</summary>
        static readonly int[,] Steps = { { 30, 1000, 0 }, { 60, 2000, 5 }, { 100, 5000, 10 } };
        const int StepRequire = 100;

        public static void StartDay(Player p)
        {
            if (p.QuestDay == DateTime.Today)
                return;
            p.QuestDay = DateTime.Today;
            p.ItemsSoldToday = 0;
            p.FishCaughtToday = 0;
            p.QuestsClaimed.RemoveWhere(id => Quests.Any(q => q.Id == id && q.Type == Daily));
            p.StepsClaimed.RemoveWhere(k => k.StartsWith(Daily + ":"));
        }

        static int Status(Player p, Quest q)
        {
            if (p.QuestsClaimed.Contains(q.Id))
                return 2;
            return Math.Min(q.Count(p), q.Require) >= q.Require ? 1 : 0;
        }

        /// <summary>Activity points of a track: the points of its claimed tasks.</summary>
        static int Points(Player p, int type)
        {
            return Quests.Where(q => q.Type == type && p.QuestsClaimed.Contains(q.Id)).Sum(q => q.Alive);
        }

        static JObject Drop(long gold, long jewel)
        {
            return new JObject { ["gold"] = gold, ["jewel"] = jewel, ["items"] = new JArray() };
        }

        static JObject Tips(Player p)
        {
            // Claimable tasks a tab, in the order of the tabs' badges: daily, weekly, growth.
            var counts = new[] { Daily, Weekly, GrowUp }.Select(t => Quests.Count(q => q.Type == t && Status(p, q) == 1)).ToArray();
            return new JObject { ["count"] = counts.Sum(), ["hasRewardQuestList"] = new JArray(counts) };
        }

        static JArray Activities()
        {
            return new JArray
            {
                new JObject { ["quest"] = 1, ["count"] = 0, ["status"] = 0, ["title"] = "每日签到有礼", ["flags"] = 1, ["jump"] = 25, ["rule"] = true, ["lasttime"] = 0, ["content"] = "每天签到领取金币，连续签到还有额外大奖。", ["button_text"] = "去签到" },
                new JObject { ["quest"] = 2, ["count"] = 0, ["status"] = 0, ["title"] = "捕鱼狂欢周", ["flags"] = 3, ["jump"] = 1, ["rule"] = true, ["lasttime"] = 0, ["content"] = "本周捕鱼奖励翻倍。", ["button_text"] = "去捕鱼" },
                new JObject { ["quest"] = 3, ["count"] = 0, ["status"] = 0, ["title"] = "排行榜大奖", ["flags"] = 0, ["jump"] = 12, ["rule"] = false, ["lasttime"] = 0, ["content"] = "每周排行榜前十名获得奖励。", ["button_text"] = "" },
                new JObject { ["quest"] = 4, ["count"] = 0, ["status"] = 0, ["title"] = "充值抽奖", ["flags"] = 0, ["jump"] = 1002, ["rule"] = false, ["lasttime"] = 0, ["content"] = "充值满额即可砸蛋抽奖。", ["button_text"] = "去抽奖" },
            };
        }

        public static void Register(Router r)
        {
            r.Add("quest.questHandler.onGetPlayerQuests", (s, q) =>
            {
                var p = s.Player;
                StartDay(p);
                int type = q.Value<int?>("Type") ?? 0;
                JArray list = type == 3 ? Activities() : new JArray(Quests.Where(x => x.Type == type).Select(x => new JObject
                {
                    ["uid"] = p.Uid, ["quest"] = x.Id, ["count"] = Math.Min(x.Count(p), x.Require), ["alive"] = x.Alive, ["require"] = x.Require,
                    ["reward"] = Drop(x.Gold, x.Jewel), ["status"] = Status(p, x), ["title"] = x.Title, ["flags"] = 0, ["content"] = x.Content,
                    ["jump"] = x.Jump, ["weight"] = 0, ["lasttime"] = 0,
                }));
                s.PushCommand("onGetPlayerQuests", new JObject { ["questList"] = list, ["tips"] = Tips(p) });
                return null;
            });

            r.Add("object.playerHandler.onPlayerOpenQuestPager", (s, q) =>
            {
                var p = s.Player;
                StartDay(p);
                var pages = new JArray();
                foreach (int type in new[] { Daily, Weekly })
                {
                    var config = new JArray();
                    var step = new JArray();
                    for (int i = 0; i < Steps.GetLength(0); i++)
                    {
                        config.Add(new JObject { ["id"] = i, ["Point"] = Steps[i, 0], ["Reward"] = Drop(Steps[i, 1], Steps[i, 2]) });
                        step.Add(p.StepsClaimed.Contains(type + ":" + i) ? 1 : 0);
                    }
                    pages.Add(new JObject { ["count"] = Points(p, type), ["require"] = StepRequire, ["step"] = step, ["config"] = config });
                }
                s.PushCommand("onPlayerOpenQuestPager", new JObject { ["pageList"] = pages });
                return null;
            });

            r.Add("object.playerHandler.onGetPlayerQuestReward", (s, q) =>
            {
                var p = s.Player;
                StartDay(p);
                int id = q.Value<int?>("Id") ?? 0;
                var quest = Quests.FirstOrDefault(x => x.Id == id);
                if (quest == null)
                    return Json.Error(9002);
                int status = Status(p, quest);
                if (status == 2)
                    return Json.Error(9008);
                if (status == 0)
                    return Json.Error(9009);
                p.QuestsClaimed.Add(id);
                p.Gold += quest.Gold;
                p.Jewels += quest.Jewel;
                s.PushCommand("onGetPlayerQuestReward", new JObject
                {
                    ["reward"] = Drop(quest.Gold, quest.Jewel), ["money"] = p.Gold, ["jewel"] = p.Jewels, ["count"] = Tips(p)["count"],
                });
                return null;
            });

            r.Add("object.playerHandler.onPlayerGetQuestStepReward", (s, q) =>
            {
                var p = s.Player;
                StartDay(p);
                int type = q.Value<int?>("type") ?? 0, index = q.Value<int?>("index") ?? -1;
                if ((type != Daily && type != Weekly) || index < 0 || index >= Steps.GetLength(0))
                    return Json.Error(3006);
                if (p.StepsClaimed.Contains(type + ":" + index))
                    return Json.Error(9008);
                if (Points(p, type) < Steps[index, 0])
                    return Json.Error(9009);
                p.StepsClaimed.Add(type + ":" + index);
                p.Gold += Steps[index, 1];
                p.Jewels += Steps[index, 2];
                s.PushCommand("onPlayerGetQuestStepReward", new JObject { ["reward"] = Drop(Steps[index, 1], Steps[index, 2]), ["money"] = p.Gold, ["jewel"] = p.Jewels });
                return null;
            });

            r.Add("manager.noticeHandler.onGetNotice", (s, q) =>
            {
                s.PushCommand("onGetNotice", new JObject
                {
                    ["notice"] = new JArray
                    {
                        new JObject { ["id"] = "1", ["title"] = "停服维护公告", ["flags"] = "0", ["content"] = "本周四凌晨2点至4点停服维护，请提前下线。" },
                        new JObject { ["id"] = "2", ["title"] = "防沉迷提示", ["flags"] = "0", ["content"] = "抵制不良游戏，拒绝盗版游戏。适度游戏益脑，沉迷游戏伤身。" },
                    },
                });
                return null;
            });
        }
    }
}
