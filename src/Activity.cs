/*
 * Shows a list of notices or player quests and the content of the selected entry. Server JSON is
 * wrapped in ActivityItemAdapter objects and handed to the EnhancedScroller, whose selection
 * callback decides which entry's content fills the content pane. Content that is an http URL is
 * downloaded into ContentImage, and anything else is shown as text. The Go button reads the
 * selected entry's Jump value and either opens the shop or starts fishing.
 */
using Newtonsoft.Json;
using SimpleJson;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class Activity : DialogBase
{
    /// <summary>
    /// Values compared against ItemData.Jump in Go; a missing Jump or 0 makes Go do nothing.
    /// </summary>
    private enum GoButtonMeaning
    {
        InVisiable = 0,
        GoGame = 1,//跳转到钓鱼
        GoShop = 2,//跳转到商店
    }

    /// <summary>
    /// Passed as the size argument of every Scroller.Refresh call in this class.
    /// </summary>
    private const float ITEMS_SIZE = 90.0f;
    public EnhancedUI.EnhancedScroller Scroller;
    public Sprite NormalSprite;
    public Sprite SelectedSprite;
    public Sprite SelectedActivityWordSprite;
    public Sprite UnSelectedActivityWordSprite;
    public Sprite SelectedBoardCastWordSprite;
    public Sprite UnSelectedBoardCastWordSprite;
    public Sprite TransParentSprite;
    public Image ContentImage;
    [HideInInspector]
    public NewActivityItem SelectedItem;
    public Text ContentText;
    public GameObject GoButton;
    private List<ActivityItemAdapter> ActivityList = new List<ActivityItemAdapter>();
    private bool _isActivitySelected = false;
    private ActivityItemAdapter SelectedItemData;
    protected override void OnCreate()
    {
        // Requests the notice list and shows the loading overlay, which onGetNotice hides again.
        // The selection callback is hooked here and unhooked in OnDispose.
        GetNotice();

        Loading.Show(false);

        Scroller.itemSelected = ItemSelectedChanged;

    }
    protected override void OnDispose()
    {
        Scroller.itemSelected = null;
        Scroller.Reset();
        ContentText.text = string.Empty;
        ContentImage.sprite = TransParentSprite;
    }

    private void ResetBeforeSwitch()
    {
        Scroller.Reset();
        ContentText.text = string.Empty;
    }
    /// <summary>
    /// 选中Item改变回调
    /// </summary>
    /// <param name="listItemBase"></param>
    private void ItemSelectedChanged(EnhancedUI.ListItemBase listItemBase)
    {
        // Both the previous view and its adapter data are deselected, so the flag does not linger
        // on data that a later Refresh or rebinding would show as selected.
        if (SelectedItem != null)
        {
            SelectedItem.IsSelected = false;
        }

        if (SelectedItemData != null)
        {
            SelectedItemData.IsSelected = false;
        }


        SelectedItem = listItemBase as NewActivityItem;
        SelectedItemData = SelectedItem.ItemData;

        if (SelectedItem != null)
        {
            SelectedItem.IsSelected = true;
        }

        DisplayContent(SelectedItem.ItemData.Content);
    }
    protected override void onGetPlayerQuests(JsonObject json)
    {
        Debug.Log(json.ToString());

        Loading.Hidden();

        ActivityList.Clear();

        List<S_ActivityItem> temp = JsonConvert.DeserializeObject<List<S_ActivityItem>>(json["questList"].ToString());
        if (temp != null)
        {
            foreach (var i in temp)
            {
                ActivityList.Add(new ActivityItemAdapter(i));
            }
        }

        // Marking the first entry selected before Refresh makes it the highlighted row. On an
        // empty list nothing is refreshed, so the scroller keeps its previous rows.
        if (ActivityList != null && ActivityList.Count > 0)
        {
            ActivityList[0].IsSelected = true;
            Scroller.Refresh(Utility.ToObjects(ActivityList), ITEMS_SIZE);
        }
        else
        {
            //do nothing
        }
    }


    /// <summary>
    /// 跳转
    /// </summary>
    public void Go()
    {
        // Returns without action when nothing is selected, or when Jump is missing or 0. A Jump
        // value other than 1 or 2 also falls through both branches and does nothing.
        if (SelectedItem == null || SelectedItem.ItemData == null ||
            (!SelectedItem.ItemData.Jump.HasValue || SelectedItem.ItemData.Jump.Value == (int)GoButtonMeaning.InVisiable)
            )
        {
            return;
        }

        if (SelectedItem.ItemData.Jump.Value == (int)GoButtonMeaning.GoShop)
        {
            // The activity dialog is removed before the shop is spawned. The shop opens on the
            // diamond tab and records Activity as its Parent.
            DialogFactory.Instance.DeSpwan(transform);

            Global.Instance.Context = Global.ShopBarType.DIAMOND;
            Transform trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Shop);
            trans.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.Activity;

        }
        else if (SelectedItem.ItemData.Jump.Value == (int)GoButtonMeaning.GoGame)
        {
            Camera.main.GetComponent<MainPageControler>().Go2FishingClick();
        }
    }


    protected override void onGetNotice(JsonObject json)
    {
        Loading.Hidden();

        ActivityList.Clear();

        List<S_Notice> temp = JsonConvert.DeserializeObject<List<S_Notice>>(json["notice"].ToString());
        foreach (var i in temp)
        {
            ActivityList.Add(new ActivityItemAdapter(i));
        }

        if (ActivityList != null && ActivityList.Count > 0)
        {
            ActivityList[0].IsSelected = true;
            Scroller.Refresh(Utility.ToObjects(ActivityList), ITEMS_SIZE);
        }
        else
        {
            //do nothing
        }
    }

    /// <summary>
    /// 解释内容内容
    /// </summary>
    private void DisplayContent(string content)
    {
        // Both panes are cleared first, so the previous entry's text or image never stays visible.
        ContentText.text = string.Empty;
        ContentImage.sprite = TransParentSprite;

        if (Regex.IsMatch(content, @"^http://([\w-]+\.)+[\w-]+(/[\w-./?%&=]*)?$"))
        {
            // The predicate returns true only while the selected item's content still equals the
            // requested url, so a download that finishes after the selection changed can be told
            // apart.
            AsyncImageDownload.CreateSingleton().SetAsyncImage(content, ContentImage, url =>
            {
                if (SelectedItem != null && SelectedItem.ItemData.Content == url)
                {
                    return true;
                }
                return false;
            }, true);
        }
        else
        {
            ContentText.text = content;
        }
    }
}
