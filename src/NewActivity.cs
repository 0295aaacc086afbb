/*
 * Shows a scrollable activity list in a dialog and, for the selected activity, its picture, its
 * rule text or its go button. OnCreate requests the list and wires the scroller's selection
 * callback. onGetPlayerQuests wraps each server entry, preselects the one whose ID matches the ID
 * given to Show, and fills the scroller. ItemSelectedChanged then drives the right-hand side from
 * the global ActivityConfigInfo, looked up by activity ID. Go either opens the configured web
 * address or closes the parent dialog and jumps to another page by the item's Jump number.
 */
using System.Collections.Generic;
using EnhancedUI;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class NewActivity : DialogBase
{
	/// <summary>
	/// FruitMachine is pinned to 31, and BombGoldFingerEntrance also reaches 31 by counting up from
	/// InVisiable at 0, so the two compare equal. Default shares 0 with InVisiable.
	/// </summary>
	public enum GoButtonMeaning
	{
		InVisiable,
		GoGame,
		GoShop,
		GoBullFight,
		GoLottery,
		GoDice,
		GoWaterSlotMachine,
		GoSlotMachine,
		GoRBWar,
		GoGrandCompetitive,
		GoShareToWechat,
		Activity,
		GlobalRank,
		Bag,
		Mail,
		Friend,
		Task,
		VIP,
		Competitive,
		PrivateRoom,
		PKCompetitive,
		GoGoldFinger,
		BoomHappy,
		RealName,
		UserInfo,
		WeeklySignin,
		DailyRecharge,
		FirstPay,
		LimitedRecharge,
		CenterWar,
		CasinoEntrance,
		BombGoldFingerEntrance,
		//新版水果机
		FruitMachine = 31,


		/// <summary>
		/// These values start at 1000 so they sit apart from the page numbers counted from 0 above.
		/// </summary>
		GoNobleGift = 1000, //贵族礼包
		GoPreferentialRecharge = 1001,//优惠充值
		GoRechargeLuckyDraw = 1002,//充值抽奖
        GoConvertShop = 1003,//兑换商城
		SpuerLuckyRecharge = 1004, //超级幸运充值
		Default = InVisiable,
	}

	public EnhancedScroller Scroller;

	public Image ContentImage;

	[HideInInspector]
	public NewActivityItem SelectedItem;

	public GameObject GoButton;

	public Text GoButtonText;

	public Sprite TransparentSprite;

	public GenericDelegate Jump2OtherPageHandler;

	public GameObject RuleButton;

	public GameObject ContentTextRoot;
	public GameObject ContentImageRoot;
	public Text ContentText;

	public Transform ParentTransform;

	private const float ITEMS_SIZE = 97f;

	private List<ActivityItemAdapter> ActivityList = new List<ActivityItemAdapter>();

	private ActivityItemAdapter SelectedItemData;

	/// <summary>
	/// Stays null unless Show is called; onGetPlayerQuests reads it when the list arrives.
	/// </summary>
	private int? _activityID;

	protected override void OnCreate()
	{
		GetActivityList();
		Loading.Show(false);
		GoButton.SetActive(false);
		Scroller.itemSelected = ItemSelectedChanged;
		Utility.ReportPlayerBehavior(127, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level , (int)Global.Instance.PlayerInfo.energy,Global.Instance.PlayerInfo.level);
	}

	public void Show(int? activityID)
	{
		// Only stores the ID; the selection is applied later when the quest list response comes
		// in.
		_activityID = activityID;
	}

	protected override void OnDispose()
	{
		Scroller.itemSelected = null;
		Scroller.Reset();
		ContentImage.sprite = TransparentSprite;
		Jump2OtherPageHandler = null;
		// Clearing the last shown URL means the next open downloads the picture again instead of
		// being skipped by DisplayContent's repeat check.
		_preDisplayContent = null;
	}

    /// <summary>
    /// Write-only switch: the text panel and the picture panel are never shown together.
    /// </summary>
    bool IsShowContentText
    {
        set {
            ContentTextRoot.SetActive(value);
            ContentImageRoot.SetActive(!value);
        }
    }

	private void ResetBeforeSwitch()
	{
		Scroller.Reset();
	}

	/// <summary>
	/// Runs for every row selection. It clears both the old row and its data flag before marking
	/// the new one, so at most one item reads as selected even after rows are recycled.
	/// </summary>
	private void ItemSelectedChanged(ListItemBase listItemBase)
	{
        IsShowContentText = false;
		if (SelectedItem != null)
		{
			SelectedItem.IsSelected = false;
		}
		if (SelectedItemData != null)
		{
			SelectedItemData.IsSelected = false;
		}
		SelectedItem = (listItemBase as NewActivityItem);
		SelectedItemData = SelectedItem.ItemData;
		if (SelectedItem != null)
		{
			SelectedItem.IsSelected = true;
		}
		// A Jump of 0 or no Jump at all means there is no page to go to, so the button is hidden.
		if (SelectedItem.ItemData.Jump.HasValue && SelectedItem.ItemData.Jump.Value != 0)
		{
			GoButton.SetActive(true);
			if (!string.IsNullOrEmpty(SelectedItem.ItemData.Button_text))
			{
				GoButtonText.text = SelectedItem.ItemData.Button_text;
			}
		}
		else
		{
			GoButton.SetActive(false);
		}
		// A configured web address also shows the go button even when Jump is 0; GetOpenURL gives
		// null, not "none", for an unknown id, and that is no link either.
		string openUrl = GetOpenURL(SelectedItemData.ID);
		if (openUrl != null && !("none").Equals(openUrl))
		{
			GoButton.SetActive(true);
			if (!string.IsNullOrEmpty(SelectedItem.ItemData.Button_text))
			{
				GoButtonText.text = SelectedItem.ItemData.Button_text;
			}
		}

		// The picture is loaded last, after the button state is settled.
		DisplayContent(GetContentURL(SelectedItemData.ID));

		RuleButton.SetActive(SelectedItemData.IsDisplayRule);
	}

	protected override void onGetPlayerQuests(JsonObject json)
	{
		Debug.Log(json.ToString());
		Loading.Hidden();
		// Each response rebuilds the list from scratch, so repeated responses do not add
		// duplicates.
		ActivityList.Clear();
		List<S_ActivityItem> questItems = JsonConvert.DeserializeObject<List<S_ActivityItem>>(json["questList"].ToString());
		if (questItems != null)
		{
			foreach (S_ActivityItem item in questItems)
			{
				ActivityList.Add(new ActivityItemAdapter(item));
			}
		}
		if (ActivityList != null && ActivityList.Count > 0)
		{
			// Falls back to the first entry when no ID matches.
			int selectedIndex = 0;
			for (int i = 0; i < ActivityList.Count; i++)
			{
				int? id = ActivityList[i].ID;
				int idValue = id.GetValueOrDefault();
				int? targetId = _activityID;
				// Matches both value and presence, like lifted == on int?: with IDs 5, 8, 12 and a
				// target of 8 it picks index 1; a null target matches only an entry whose ID is
				// null.
				if (idValue == targetId.GetValueOrDefault() && id.HasValue == targetId.HasValue)
				{
					selectedIndex = i;
					break;
				}
			}
			ActivityList[selectedIndex].IsSelected = true;
			// 97 is the row height, the same as ITEMS_SIZE.
			Scroller.Refresh(ActivityList.ToObjects(), 97f);
			Scroller.JumpToIndex(selectedIndex);
		}
	}

	/// <summary>
	/// A web address takes priority over Jump; an item with both opens the address and never jumps.
	/// </summary>
	public void Go()
	{
		if(SelectedItem != null && SelectedItem.ItemData != null)
		{
			string openUrl = GetOpenURL(SelectedItemData.ID);
			if(openUrl != null && !("none").Equals(openUrl))
			{
				Application.OpenURL(openUrl);
				return;
			}
		}
		if (SelectedItem == null || SelectedItem.ItemData == null || !SelectedItem.ItemData.Jump.HasValue || SelectedItem.ItemData.Jump == 0)
		{
			return;
		}
		// The parent dialog is closed before MainPageControler jumps to the new page.
		ParentTransform.GetComponent<DialogBase>().Close();
		MainPageControler.Instance.Jump(SelectedItem.ItemData.Jump.Value);
		Utility.ReportPlayerBehavior( 128 , Global.Instance.UID , Global.Instance.PlayerInfo.vip_level , (int)Global.Instance.PlayerInfo.energy,Global.Instance.PlayerInfo.level);
	}

	private string _preDisplayContent;

	private void DisplayContent(string content)
	{
		// Reselecting the same activity does not restart the download.
		if(_preDisplayContent == content)
		{
			return;
		}
		_preDisplayContent = content;
		// The transparent sprite blanks the old picture while the new one loads.
		ContentImage.sprite = TransparentSprite;
		AsyncImageDownload.CreateSingleton().SetAsyncImage(content, ContentImage, (string url) => {
			// Reports true only if the URL being loaded is still the current selection's content
			// URL, so a slow download for a previous item can be told apart.
			if(SelectedItemData != null && GetContentURL(SelectedItemData.ID) == content)
			{
				return true;
			}
			return false;
		}, false);
  	}

	/// <summary>
	/// Linear search of the global config; returns null for a null ID, a missing config list or no
	/// matching id.
	/// </summary>
	public string GetContentURL(int? activityID)
	{
		if(activityID == null)
		{
			return null;
		}
		if(Global.Instance.ActivityConfigInfo == null)
		{
			return null;
		}
		foreach(var conf in Global.Instance.ActivityConfigInfo)
		{
			if(conf.id == activityID.GetValueOrDefault() && activityID.HasValue)
			{
				return conf.bigUrl;
			}
		}
		return null;
	}

	public string GetOpenURL(int? activityID){
		if(activityID == null)
		{
			return null;
		}
		if(Global.Instance.ActivityConfigInfo == null)
		{
			return null;
		}
		foreach(var conf in Global.Instance.ActivityConfigInfo)
		{
			if(conf.id == activityID.GetValueOrDefault() && activityID.HasValue)
			{
				// An empty jumpUrl is written back into the shared config entry as "none", so
				// callers compare with "none" rather than with an empty string.
				conf.jumpUrl = string.IsNullOrEmpty(conf.jumpUrl) ? "none" : conf.jumpUrl;
				return conf.jumpUrl;
			}
		}
		return null;
	}

    /// <summary>
    /// Swaps the picture for the selected item's Content text until another item is selected.
    /// </summary>
    public void OnClickRuleButton()
    {
        IsShowContentText = true;
        ContentText.text = SelectedItem.ItemData.Content;
    }
}
