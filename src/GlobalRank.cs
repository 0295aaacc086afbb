/*
 * Drives a tabbed leaderboard dialog: picking a tab clears the shown data, highlights that tab,
 * and asks the base dialog for the matching ranking, whose callback fills an EnhancedScroller list
 * and the player's own rank row. The weekly list arrives in another shape and is first mapped into
 * S_RankListItem. A separate callback sets which tabs are visible. Selection of a row is tracked
 * both on the row view and on its data object, because rows are bound through SetData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using EnhancedUI;
public class GlobalRank : DialogBase
{
    #region Unity Variable
    public EnhancedScroller ListBox;
    public List<RankTab> RankTabs;
    public List<Sprite> TitleSprites;
    public List<Sprite> TabSprites;
    public List<Sprite> VIPSprite;
    public Image TabImage;

    public Text SelfRankText;
    public Text SelfVIPText;
    public Text SelfOtherText;
    public Image SelfAvatar;
    public Text SelfNickName;

    public Sprite DefaultHeader;
    #endregion
    #region varible
    /// <summary>
    /// The row view last reported as selected, paired with its data object in the next field; both
    /// are cleared whenever the tab changes.
    /// </summary>
    private GlobalRankItem _SelectedRankItem;
    private S_RankListItem _SelectedRankItemData;
    /// <summary>
    /// -1 means no tab is shown yet, so the first assignment of 0 in OnCreate counts as a change
    /// and triggers a fetch.
    /// </summary>
    private int _selectedIndex = -1;
    /// <summary>
    /// Tab 4 has no request of its own and reuses the ranking request for index 3.
    /// </summary>
    private int UITimeTabIndex = 4;
    private int UIGrandCompetitiveIndex = 3;

    private List<int> _rankOpenList = new List<int>();

    public Sprite ParentSprite;

    #endregion
    #region 属性
    /// <summary>
    /// Setting the same value does nothing; any other value must be a valid index into RankTabs and
    /// TabSprites.
    /// </summary>
    public int SelectedIndex
    {
        get { return _selectedIndex; }
        set
        {
            if (_selectedIndex != value)
            {
                // Clear before switching, so rows from the old tab are not shown while the new
                // request is pending.
                CleanCurrentTab();
                _selectedIndex = value;
                
                foreach (var item in RankTabs)
                {
                    item.IsSelected = false;
                }
                RankTabs[_selectedIndex].IsSelected = true;

                TabImage.sprite = TabSprites[value];
                TabImage.SetNativeSize();

                // Tab 3 loads the weekly list, tab 4 loads ranking 3, and any other tab loads the
                // ranking with its own index. For example, index 4 calls GetRankList(3).
                if (_selectedIndex == UIGrandCompetitiveIndex)
                {
                    GetWeekRankList();
                }
                else if (_selectedIndex == UITimeTabIndex)
                {
                    GetRankList(UIGrandCompetitiveIndex);
                }
                else
                {
                    GetRankList(_selectedIndex);
                }

            }
        }
    }

    /// <summary>
    /// Setting this shows tab i only when the list contains i; for example, [0,1,3] hides tabs 2
    /// and 4. A null list leaves the tabs as they were.
    /// </summary>
    private List<int> RankOpenList
    {
        get { return _rankOpenList; }
        set
        {
            _rankOpenList = value;

            if (_rankOpenList != null)
            {
                for (int i = 0; i < RankTabs.Count; i++)
                {
                    RankTabs[i].gameObject.SetActive(_rankOpenList.Contains(i));
                }
            }
        }
    }
    #endregion

    #region 事件
    public void OnClickRankTab(int index)
    {

        SelectedIndex = index;
    }
    /// <summary>
    /// The loading indicator stays up until onGetRankList turns it off.
    /// </summary>
    protected override void OnCreate()
    {

        IsShowCrazyLoading = true;
        ListBox.itemSelected = ItemSelectedChanged;
        SelectedIndex = 0;

         
    }

    /// <summary>
    /// Callback from the scroller when a row reports selection. It clears the old selection on both
    /// the view and the data, then records the new pair.
    /// </summary>
    private void ItemSelectedChanged(EnhancedUI.ListItemBase item)
    {
        // 回调时，先把item转为GlobalRankItem，判断是否正确
        var currentItem = item as GlobalRankItem;
        if (currentItem == null)
        {
            return;
        }
        if (currentItem.ItemData == null)
        {
            return;
        }
        // 如果当前选中的相等，则不更新
        if (_SelectedRankItemData == currentItem.ItemData)
        {
            return;
        }
        // 把当前的选中改变为未选中
        if (_SelectedRankItem != null && _SelectedRankItem != currentItem)
        {
            _SelectedRankItem.IsSelected = false;
        }

        if (_SelectedRankItemData != null)
        {
            _SelectedRankItemData.IsSelected = false;
        }
        // 记录下当前选中的
        if (currentItem != null)
        {
            _SelectedRankItem = currentItem;
            _SelectedRankItemData = currentItem.ItemData;

            ShowDetail(_SelectedRankItemData);
        }
    }


    public void ShowDetail(S_RankListItem info)
    {
        if (info != null)
        {
            // 根据条件选择默认头像还是玩家头像
            string url = string.Empty;
            // If the avatar bit at AvatarOffset in MiniMask is clear, the configured default
            // header URL is chosen; otherwise the player's own avatar URL is used.
            if ((Global.Instance.MiniMask & (1 << ConfigManager.GameConfig.AvatarOffset)) == 0)
            {
                url = ConfigManager.GameConfig.DefaultHeaderURL;
            }
            else
            {
                url = info.avatar;
            }

        }
    }

    /// <summary>
    /// Returns true only when a row is selected, it has data, and that data's avatar equals url.
    /// </summary>
    private bool CheckUrl(string url)
    {
        if (_SelectedRankItem == null)
        {
            return false;
        }
        if (_SelectedRankItem.ItemData == null)
        {
            return false;
        }

        return _SelectedRankItem.ItemData.avatar == url;
    }

    /// <summary>
    /// Resetting to -1 makes the next OnCreate's SelectedIndex = 0 a real change, so the list is
    /// fetched again on reopen.
    /// </summary>
    protected override void OnDispose()
    {
        _selectedIndex = -1;
        _SelectedRankItem = null;
        _SelectedRankItemData = null;


    }

    #endregion

    #region Netry
    protected override void onGetRankList(SimpleJson.JsonObject json)
    {

        // The rows come from the "rankList" field, while the self-rank fields are read from the
        // whole response object.
        var rankList = JsonConvert.DeserializeObject<List<S_RankListItem>>(json["rankList"].ToString());
        var self = JsonConvert.DeserializeObject<S_SelfRank>(json.ToString());
        RefreshData(rankList, self);
        Debug.Log(json.ToString());
        IsShowCrazyLoading = false;
    }


    /// <summary>
    /// Each row's Index is set to its zero-based position, and row 0 is flagged selected before
    /// binding. A null list leaves the scroller empty and skips the self row.
    /// </summary>
    private void RefreshData(List<S_RankListItem> rankList, S_SelfRank selfInfo)
    {
        ListBox.Reset();
        if (rankList == null)
        {
            return;
        }
        //设置排名,第一个为默认选中
        for (int i = 0; i < rankList.Count; i++)
        {
            rankList[i].Index = i;
            if (i == 0)
            {
                rankList[i].IsSelected = true;
            }
        }
        ListBox.Refresh(rankList.ToObjects<S_RankListItem>(), 76);
        if (selfInfo != null)
        {
            // A rank of 0 is shown as "500+". VIP level and nickname come from the local player
            // info, not from selfInfo.
            SelfRankText.text = selfInfo.rank == 0 ? "500+" : selfInfo.rank.ToString();
            SelfVIPText.text = Global.Instance.PlayerInfo.vip_level.ToString();
            SelfOtherText.text = selfInfo.scoreString;
            SelfNickName.text = Global.Instance.PlayerInfo.nickname;
            AsyncImageDownload.Instance.SetAsyncImage(Global.Instance.PlayerInfo.avatar, SelfAvatar, null, true);
        }
    }

  



    /// <summary>
    /// Weekly entries carry rewardContent instead of a score, so it is shown in the score column. A
    /// null self info leaves the own-rank row as CleanCurrentTab left it.
    /// </summary>
    protected override void onGetWeekRankList(SimpleJson.JsonObject json)
    {
      
        Debug.Log(json.ToString());
        List<S_GrandCompetitiveDailyRankItem> secondCompetitiveList = JsonConvert.DeserializeObject<List<S_GrandCompetitiveDailyRankItem>>(json["rankList"].ToString());

        List<S_RankListItem> infoList = new List<S_RankListItem>();
        for (int i = 0; i < secondCompetitiveList.Count;i++ )
        {
            S_RankListItem item = new S_RankListItem { 
                uid = secondCompetitiveList[i].uid,
                nickName = secondCompetitiveList[i].nickName,
                scoreString = secondCompetitiveList[i].rewardContent,
                vip = secondCompetitiveList[i].vip,
                avatar = secondCompetitiveList[i].avatar,
                Index = i
            };
            infoList.Add(item);
        }
        RefreshData(infoList, null);
        Debug.Log(json.ToString());
    }

  

    public void CleanCurrentTab()
    {
        _SelectedRankItem = null;
        _SelectedRankItemData = null;
        ListBox.Reset();
        SelfRankText.text = string.Empty;
        SelfVIPText.text = string.Empty;
        SelfOtherText.text = string.Empty;
        // The avatar is reset to ParentSprite rather than cleared.
        SelfAvatar.sprite = ParentSprite;
    }

    /// <summary>
    /// The list of tab indices open on the server decides which tabs are visible through the
    /// RankOpenList setter.
    /// </summary>
    protected override void GetGlobalRankListCallBack(SimpleJson.JsonObject json)
    {
        RankOpenList = JsonConvert.DeserializeObject<List<int>>(json["rankOpenList"].ToString());
    }


    #endregion
}
