/*
 * Quest dialog with daily, weekly and grow-up tabs. Assigning PageType highlights the matching
 * tab, swaps the activity sprite and requests that page's quest list; onGetPlayerQuests then fills
 * the scroller, tab badges and activity area. A separate pager request supplies activity
 * milestones for the daily and weekly pages, and RefreshPager turns them into gift boxes. Both the
 * list reply and the pager reply call RefreshPager, so the activity area is drawn by whichever of
 * the two arrives second. Claiming a quest or milestone reward shows a reward canvas whose
 * callback updates money and jewels, reloads the current page and re-requests the pager.
 */
using EnhancedUI;
using Newtonsoft.Json;
using SimpleJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Task : DialogBase
{
    public PageTypeEnum PageType
    {
        get { return _pageType; }
        set
        {
            // The previous page is recorded so onGetPlayerQuests can reset the scroller only when
            // the page changed. Assigning the same value still re-requests the list, which the
            // reward callbacks rely on to reload.
            _prePageType = _pageType;
            _pageType = value;
            foreach (var item in TabList)
            {
                // Tabs are matched by ID against the enum's integer value, so each TaskTabItem.ID
                // must be 2, 6 or 1 for its page.
                item.IsSeleted = (item.ID == (int)value) ? true : false;
            }
            switch (value)
            {
                case PageTypeEnum.Daily:
                    AliveImage.sprite = DailyAliveSprite;
                    break;
                case PageTypeEnum.Weekly:
                    AliveImage.sprite = WeeklyAliveSprite;
                    break;
                // GrowUp leaves AliveImage showing whichever sprite was set last.
                case PageTypeEnum.GrowUp:

                    break;
                default:
                    break;
            }
            GetTaskInfo((int)value);
        }
    }
    private const float ItemHeight = 106f;
    /// <summary>
    /// The values are not sequential; they are cast to int and passed to GetTaskInfo and
    /// GetQuestStepReward as the page identifier.
    /// </summary>
    public enum PageTypeEnum
    {
        Invalide = 0,
        Daily = 2,
        Weekly = 6,
        GrowUp = 1,
    }
    public EnhancedScroller ListBox;
    public GameObject TopArea;
    public Text ActiveDegreeText;
    public List<TaskGiftBox> GiftBoxes;
    public Image ActiveProgressBar;
    public GameObject TaskBroadCast;
    public Image AliveImage;
    public Sprite DailyAliveSprite;
    public Sprite WeeklyAliveSprite;
    public List<TaskTabItem> TabList;

    private List<S_PlayerOpenQuestPagerItem> _pagerInfo;
    private Transform _crazyLoading;
    public List<GameObject> Tip;
    public List<Text> TipText;
    public List<SpriteRenderer> GiftSpriteRenderers;
    private PageTypeEnum _prePageType;
    public PageTypeEnum _pageType;

    protected override void OnCreate()
    {
        // The loading overlay and the hidden gift sprites stay that way until the first quest list
        // arrives in onGetPlayerQuests.
        IsShowCrazyLoading = true;
        foreach (var item in GiftSpriteRenderers)
        {
            item.gameObject.SetActive(false);
        }
        // Setting the property rather than the field fires the first quest request; the pager
        // request follows.
        PageType = PageTypeEnum.Daily;

        // Gift boxes and quest rows locate this dialog by the name "Task" via
        // VisualTreeHelper.FindParent, so the rename must happen before they are clicked.
        gameObject.name = "Task";
        GetPlayerOpenQuestPager();
        Utility.ReportPlayerBehavior((int)PlayerBehaviorType.TaskContainer, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    protected override void OnDispose()
    {

    }

    public void OnClickTaskTabButton(int type)
    {
        PageType = (PageTypeEnum)type;
    }

    protected override void onGetPlayerQuests(JsonObject json)
    {
        // The scroller is reset only on a page switch, so a reload of the same page keeps its
        // scroll position.
        if (_prePageType != PageType)
        {
            ListBox.Reset();
        }
        // Reward tips are stored globally and broadcast before the tab badges are redrawn from
        // them.
        MainPageControler.Instance.GlobalTip.TaskRewardTips = JsonConvert.DeserializeObject<TaskRewardTips>(json["tips"].ToString());
        MainPageControler.Instance.GlobalTipsDelegate();
        RefreshTaskTabTips();

        List<S_TaskItemInfo> info = JsonConvert.DeserializeObject<List<S_TaskItemInfo>>(json["questList"].ToString());
        ListBox.Refresh(Utility.ToObjects(info), ItemHeight);
        // The pager may already be loaded, so the activity area is redrawn here for the new page.
        RefreshPager(PageType);

        foreach (var item in GiftSpriteRenderers)
        {
            item.gameObject.SetActive(true);
        }
        IsShowCrazyLoading = false;
    }

    void RefreshTaskTabTips()
    {
        if (MainPageControler.Instance.GlobalTip.TaskRewardTips != null)
        {
            for (int i = 0; i < Tip.Count; i++)
            {
                // Tips are indexed by tab position, so hasRewardQuestList needs at least Tip.Count
                // entries and TipText must be as long as Tip.
                int count = MainPageControler.Instance.GlobalTip.TaskRewardTips.hasRewardQuestList[i];
                Tip[i].SetActive(count > 0);
                TipText[i].text = count.ToString();
            }
        }
    }

    public void GetReward(int Id)
    {
        GetPlayerQuestReward(Id);
    }

    public void GetStepReward(int Id)
    {
        GetQuestStepReward((int)PageType, Id);
    }

    protected override void onGetPlayerQuestReward(JsonObject json)
    {
        S_TaskRewardInfo info = JsonConvert.DeserializeObject<S_TaskRewardInfo>(json.ToString());

        List<DropItem> dropItems = new List<DropItem>();
        // Gold and jewels become DropItem entries under the configured drop IDs only when nonzero,
        // followed by any item drops; gold is cast to int.
        if (info.reward.gold != 0)
        {
            dropItems.Add(new DropItem() { id = ConfigManager.GameConfig.GoldDropID, count = (int)info.reward.gold });
        }
        if (info.reward.jewel != 0)
        {
            dropItems.Add(new DropItem() { id = ConfigManager.GameConfig.DiamondDropID, count = info.reward.jewel });
        }
        if (info.reward.items != null)
        {
            dropItems.AddRange(info.reward.items);
        }
        GameObject rewardPrefabs = Resources.Load("UI/RewardCanvas") as GameObject;
        GameObject canvas = GameObject.Instantiate(rewardPrefabs, Vector3.zero, Quaternion.identity) as GameObject;
        // The reply's money and jewel totals are applied only when the reward canvas calls back;
        // reassigning PageType then reloads the current list and the pager is fetched again.
        canvas.GetComponent<RewardCanvas>().SetData(dropItems, delegate
        {
            Global.Instance.PlayerInfo.money = info.money;
            Global.Instance.PlayerInfo.jewel = info.jewel;
            Global.Instance.OnPlayerInfoChanged();
            PageType = PageType;
            GetPlayerOpenQuestPager();
        });
    }

    public void Jump2Page(int jump2)
    {
        // The dialog is despawned before MainPageControler jumps to the quest's target page.
        DialogFactory.Instance.DeSpwan(transform);
        MainPageControler.Instance.Jump(jump2);
        Utility.ReportPlayerBehavior((int)PlayerBehaviorType.TaskJump, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    protected override void onPlayerOpenQuestPager(JsonObject json)
    {
        Debug.Log(json.ToString());
        _pagerInfo = JsonConvert.DeserializeObject<List<S_PlayerOpenQuestPagerItem>>(json["pageList"].ToString());
        RefreshPager(PageType);
    }

    void RefreshPager(PageTypeEnum type)
    {
        // GrowUp needs no pager data; other pages return silently until onPlayerOpenQuestPager has
        // stored _pagerInfo.
        if (_pagerInfo == null && type != PageTypeEnum.GrowUp)
        {
            return;
        }

        if (type == PageTypeEnum.GrowUp)
        {
            TaskBroadCast.SetActive(true);
            TopArea.SetActive(false);
            return;
        }
        TopArea.SetActive(true);
        TaskBroadCast.SetActive(false);
        // Index 0 of the pager list feeds the daily page and index 1 the weekly page.
        S_PlayerOpenQuestPagerItem info = type == PageTypeEnum.Daily ? _pagerInfo[0] : _pagerInfo[1];
        ActiveDegreeText.text = info.count.ToString();
        // Each milestone gets the page's current count, the required total and its claim status
        // from step[i], then drives gift box i, so step and GiftBoxes must be at least as long as
        // config.
        for (int i = 0; i < info.config.Count; i++)
        {
            info.config[i].count = info.count;
            info.config[i].require = info.require;
            info.config[i].Status = info.step[i];
            GiftBoxes[i].SetData(info.config[i]);
        }
        // The float cast avoids integer division: count 45 of require 100 fills 0.45 of the bar.
        ActiveProgressBar.fillAmount = (float)info.count / info.require;
    }

    protected override void onPlayerGetQuestStepReward(JsonObject json)
    {
        Debug.Log(json.ToString());
        // Same drop-list and callback flow as onGetPlayerQuestReward, reading an
        // S_TaskStepRewardInfo instead.
        S_TaskStepRewardInfo info = JsonConvert.DeserializeObject<S_TaskStepRewardInfo>(json.ToString());

        List<DropItem> dropItems = new List<DropItem>();
        if (info.reward.gold != 0)
        {
            dropItems.Add(new DropItem() { id = ConfigManager.GameConfig.GoldDropID, count = (int)info.reward.gold });
        }
        if (info.reward.jewel != 0)
        {
            dropItems.Add(new DropItem() { id = ConfigManager.GameConfig.DiamondDropID, count = info.reward.jewel });
        }
        if (info.reward.items != null)
        {
            dropItems.AddRange(info.reward.items);
        }
        GameObject rewardPrefabs = Resources.Load("UI/RewardCanvas") as GameObject;
        GameObject canvas = GameObject.Instantiate(rewardPrefabs, Vector3.zero, Quaternion.identity) as GameObject;
        canvas.GetComponent<RewardCanvas>().SetData(dropItems, delegate
        {
            Global.Instance.PlayerInfo.money = info.money;
            Global.Instance.PlayerInfo.jewel = info.jewel;
            Global.Instance.OnPlayerInfoChanged();
            PageType = PageType;
            GetPlayerOpenQuestPager();
        });
    }
}
