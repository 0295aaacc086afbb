// The lobby's bag, mail, ranking, activity, task and sign-in dialogs as the prefab stand-in must hold them: the row
// template of each list, the tab pages, and the list sizes and settings the code indexes.
using System;
using UnityEngine;

namespace Start
{
	public static class LobbyOneDialogs
	{
		/// <summary>Shapes the dialog prefabs once a run (the prefab stand-in keeps them until the engine resets).</summary>
		public static void Prepare()
		{
			var mail = Player.LoadPrefab("Mail").GetComponent<Mail>();
			if (mail.Scroller.ItemPrefab == Player.LoadPrefab("MailHeader"))
				return;
			mail.Scroller.ItemPrefab = Player.LoadPrefab("MailHeader");
			// The rows are the headers the dialog looks up by id.
			mail.TitleContainer = mail.Scroller.listItemContainer;

			// The reward dialogs (a noble reward, the newbie gift) list their loot, an Attachment a prize.
			foreach (var reward in new[] { "LevelUpReward", "NewRoleGift" })
				Player.LoadPrefab(reward).GetComponent<LevelUpReward>().AttachmentPrefab = Player.LoadPrefab("Attachment");

			var rank = Player.LoadPrefab("GlobalRank").GetComponent<GlobalRank>();
			rank.ListBox.ItemPrefab = Player.LoadPrefab("GlobalRankItem");
			GameStart.Size(rank, "RankTabs", 5);

			var pawn = Player.LoadPrefab("Pawn").GetComponent<Pawn>();
			pawn.PawnList.ItemPrefab = Player.LoadPrefab("PawnItem");

			// Activity tabs: the activity list (NewActivity), the gift page (no class) and the notices (Activity);
			// both lists show NewActivityItem rows.
			var notice = Player.LoadPrefab("ActivityNotice").GetComponent<ActivityNotice>();
			// No row is selected before a list arrives.
			var activities = GameStart.Child(notice, "ActivityPage", typeof(NewActivity)).GetComponent<NewActivity>();
			activities.Scroller.ItemPrefab = Player.LoadPrefab("NewActivityItem");
			UnityEngine.Object.DestroyImmediate(activities.SelectedItem.gameObject);
			var notices = GameStart.Child(notice, "NoticePage", typeof(Activity)).GetComponent<Activity>();
			notices.Scroller.ItemPrefab = Player.LoadPrefab("NewActivityItem");
			UnityEngine.Object.DestroyImmediate(notices.SelectedItem.gameObject);
			notice.Pages = new[] { activities.gameObject, GameStart.Child(notice, "GiftPage"), notices.gameObject };

			// Task tabs in badge order (daily, weekly, growth), each tab's ID its page type; one chest a milestone.
			// A row looks up its Task through its parents, which carry nothing else.
			var task = Player.LoadPrefab("Task").GetComponent<Task>();
			UnityEngine.Object.DestroyImmediate(task.ListBox.gameObject);
			task.ListBox = new GameObject("ListBox").AddComponent<EnhancedUI.EnhancedScroller>();
			task.ListBox.transform.SetParent(task.transform, false);
			task.ListBox.listItemContainer = new GameObject("listItemContainer").transform;
			task.ListBox.listItemContainer.SetParent(task.ListBox.transform, false);
			task.ListBox.ItemPrefab = Player.LoadPrefab("TaskItem");
			GameStart.Size(task, "TabList", 3);
			task.TabList[0].ID = (int)Task.PageTypeEnum.Daily;
			task.TabList[1].ID = (int)Task.PageTypeEnum.Weekly;
			task.TabList[2].ID = (int)Task.PageTypeEnum.GrowUp;
			GameStart.Size(task, "Tip", 3);
			GameStart.Size(task, "TipText", 3);
			GameStart.Size(task, "GiftBoxes", 3);
			foreach (var box in task.GiftBoxes)
				box.gameObject.AddComponent<RectTransform>();

			// Sign-in: one panel a weekday and one a 3/5/7-day streak; the prize images are UI (RectTransform) objects.
			var signIn = Player.LoadPrefab("WeeklySignIn").GetComponent<WeeklySignIn>();
			GameStart.Size(signIn, "DayRewardItems", 7);
			for (int d = 0; d < 7; d++)
			{
				signIn.DayRewardItems[d].WhichDay = (SignInDayEnum)(1 << d);
				GameStart.Size(signIn.DayRewardItems[d], "RewardProps", 2);
				GameStart.Size(signIn.DayRewardItems[d], "RewardText", 2);
				GameStart.Size(signIn.DayRewardItems[d], "RewardName", 2);
				foreach (var image in signIn.DayRewardItems[d].RewardProps)
					image.gameObject.AddComponent<RectTransform>();
			}
			GameStart.Size(signIn, "ContinueRewardItems", 3);
			int[] days = { 3, 5, 7 };
			for (int i = 0; i < 3; i++)
			{
				signIn.ContinueRewardItems[i].DayNumber = days[i];
				signIn.ContinueRewardItems[i].WhichDay = (ContinueDayEnum)(1 << i);
				signIn.ContinueRewardItems[i].PropImage.gameObject.AddComponent<RectTransform>();
			}
		}
	}
}
