/*
 * Lucky draw dialog that shows reward tiers as tabs, progress toward a draw, and the gold pool.
 * OnCreate requests the draw info, and onGetLuckDraw deserializes the reply into _pageInfo and
 * selects the tab whose gold range fits the pool. RefreshPage then fills the texts and restarts a
 * coroutine that reveals the tab's reward items one at a time. The start button either requests a
 * draw for the fitting tier and reports it, or, when the kill count is short, closes and shows the
 * instructions. A draw reply for this player plays the result animation and despawns the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class GameLuckDraw : DialogBase
{
    public List<RechargeLuckDrawTabItem> TabItems;
    public List<RechargeLuckyDrawItem> DrawItems;
    public Text TypeNameText;
    public Slider ProgressSlider;
    public Text ProgressText;
    public Button StartButton;
    public Text ButtonText;
    public Text GoldPoolText;
    public Text NoteText;
    public GameObject AnimationPrefab;
    public GameObject GoldIcon;

    /// <summary>
    /// Holds the server draw data; it is null before the first reply and after OnDispose, and
    /// RefreshPage does nothing while it is null.
    /// </summary>
    private S_LuckDrawInfo _pageInfo;
    /// <summary>
    /// Set to true for the duration of ReLoadData.
    /// </summary>
    private bool _isLoading;
    private Coroutine _reloadRoutine;

    /// <summary>
    /// Lowest pool at which the start button can be enabled in the enough-count mode.
    /// </summary>
    private const int MIN_START_POOL = 6;

    protected override void OnCreate()
    {
        GetLuckyDrawInfo();
    }

    /// <summary>
    /// Setting SelectedTabIndex already calls RefreshPage, so the page is refreshed twice here; the
    /// second call stops the first reveal coroutine and starts a new one.
    /// </summary>
    protected override void onGetLuckDraw(JsonObject json)
    {
        Debug.Log(json.ToString());
        _pageInfo = JsonConvert.DeserializeObject<S_LuckDrawInfo>(json.ToString());
        SelectedTabIndex = CurrentFitIndex;
        RefreshPage();
    }

    private int _selectedTabIndex;

    /// <summary>
    /// The setter clears every tab's selection and then selects TabItems[value], so value must be a
    /// valid TabItems index. Before any reply arrives the refresh does nothing, and a tab click
    /// only moves the highlight.
    /// </summary>
    public int SelectedTabIndex
    {
        get { return _selectedTabIndex; }
        set
        {
            foreach (var item in TabItems)
            {
                item.IsSelected = false;
            }
            TabItems[value].IsSelected = true;
            _selectedTabIndex = value;
            RefreshPage();
        }
    }

    /// <summary>
    /// Hides all items and resets texts, slider and button, so a reopened dialog stays blank until
    /// new data arrives.
    /// </summary>
    protected override void OnDispose()
    {
        foreach (var item in DrawItems)
        {
            item.gameObject.SetActive(false);
        }
        _pageInfo = null;
        TypeNameText.text =  string.Empty;
        ProgressSlider.value = 0;
        ProgressText.text = string.Empty;
        StartButton.interactable = false;
        foreach (var item in TabItems)
        {
            item.IsSelected = false;
        }
    }

    public void OnCloseButtonClicked()
    {
        Close();
    }

    public void OnTabButtonClicked(int id)
    {
        SelectedTabIndex = id;
    }

    /// <summary>
    /// The two display modes depend on IsEnough, which compares the kill count with the first
    /// tier's minCount.
    /// </summary>
    private void RefreshPage()
    {
        if(_pageInfo == null)
        {
            return;
        }
        //菜单设置
        if(IsEnough)
        {
            // Progress targets the next tier, capped at index 5: with the pool fitting tier 2,
            // index is 3 and the text reads pool/list[3].minGold. This needs the list to hold at
            // least index + 1 tiers.
            var index = Mathf.Min(CurrentFitIndex + 1,5);
            TypeNameText.text = Word.LuckyDrawTypeNames[index];
            ProgressText.text = string.Format("{0}/{1}", _pageInfo.pool, _pageInfo.list[index].minGold);
            // The slider value can pass 1 once the pool exceeds the target, and the note then
            // switches to the max wording.
            ProgressSlider.value = (float)_pageInfo.pool / _pageInfo.list[index].minGold;
            ButtonText.text = Word.LuckyDrawClickToDraw;
            NoteText.text = ProgressSlider.value < 1 ? Word.LuckyDrawContineWord : Word.LuckyDrawMaxWord;
            // Drawing is enabled only while the viewed tab is the tier that fits the pool and the
            // pool is at least MIN_START_POOL.
            StartButton.interactable = _selectedTabIndex == CurrentFitIndex && _pageInfo.pool >= MIN_START_POOL;
            GoldIcon.SetActive(true);
        }
        else
        {
            // Kill-count mode: count 3 with minCount 10 shows "3/10" and a slider of 0.3, and the
            // button stays enabled because here it leads to the instructions.
            ProgressText.text = string.Format("{0}/{1}", _pageInfo.count,MinCount);
            ProgressSlider.value = (float)_pageInfo.count / MinCount;
            ButtonText.text = Word.CheckbonusFish;
            NoteText.text = Word.LickyDrawNotEnough;
            StartButton.interactable = true;
            TypeNameText.text = Word.LuckDrawKillCount;
            GoldIcon.SetActive(false);
        }
        GoldPoolText.text = _pageInfo.pool.ToString();
        //物件设置
        if (_reloadRoutine != null)
        {
            // Stopping the running reveal before starting a new one keeps two coroutines from
            // filling the same items.
            StopCoroutine(_reloadRoutine);
        }
        _reloadRoutine = StartCoroutine(ReLoadData());
    }

    /// <summary>
    /// Hides every item and then shows one per reward of the selected tab, 0.07 seconds apart.
    /// DrawItems must have at least as many entries as that tab's rewardInfo.
    /// </summary>
    private IEnumerator ReLoadData()
    {
        _isLoading = true;
        foreach (var item in DrawItems)
        {
            item.gameObject.SetActive(false);
        }
        var infoList = _pageInfo.list[_selectedTabIndex].rewardInfo;
        for (var i = 0; i < infoList.Count; i++)
        {
            DrawItems[i].SetData(infoList[i]);
            DrawItems[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.07f);
        }
        _isLoading = false;
    }

    /// <summary>
    /// First tier whose [minGold, maxGold] contains the pool. A pool below the first tier's minGold
    /// gives the first tier; otherwise, if none contains it, the last tier index is returned.
    /// </summary>
    private int CurrentFitIndex
    {
        get
        {
            var l = 0;
            if (_pageInfo.pool < _pageInfo.list[0].minGold)
            {
                return l;
            }
            // Example with tiers [10, 99] and [100, 499]: a pool of 250 fails at i = 0 and matches
            // at i = 1, giving 1. A pool of 9000 matches nothing, so l is left at the last index.
            for (var i = 0; i < _pageInfo.list.Count; i++)
            {
                l = i;
                if (_pageInfo.pool >= _pageInfo.list[i].minGold
                    && _pageInfo.pool <= _pageInfo.list[i].maxGold)
                {
                    break;
                }
            }
            return l;
        }
    }

    /// <summary>
    /// Tier numbers sent to the server and to reporting are 1-based, so fitting tab 0 is sent as 1.
    /// </summary>
    public void OnStartButtonClicked()
    {
        if (IsEnough)
        {
            UseLuckDraw(CurrentFitIndex + 1);
            OnReporterUserBehavior(CurrentFitIndex + 1);
        }
        else
        {
            OnCloseButtonClicked();
            GameControler.Instance.ShowSpeciesInstructions(DialogFactory.PrefabTypeEnum.GameLuckyDraw);
        }
    }

    public void OnReporterUserBehavior(int index)
    {
        // Reporting only happens when the context is a GameContext. The event starts as
        // Fishing1Luckydraw1 and is replaced by a room- and tier-specific one for room types 1 to
        // 3 and indices 1 to 6; any other room type or index keeps that starting value.
        var ctx = Global.Instance.Context as GameContext;
        if (ctx != null)
        {
            var eventType = GameConfig.EventType.Fishing1Luckydraw1;
            if (ctx.RoomType == 1)
            {
                switch (index)
                {
                    case 1:
                        eventType = GameConfig.EventType.Fishing1Luckydraw1;
                        break;
                    case 2:
                        eventType = GameConfig.EventType.Fishing1Luckydraw2;
                        break;
                    case 3:
                        eventType = GameConfig.EventType.Fishing1Luckydraw3;
                        break;
                    case 4:
                        eventType = GameConfig.EventType.Fishing1Luckydraw4;
                        break;
                    case 5:
                        eventType = GameConfig.EventType.Fishing1Luckydraw5;
                        break;
                    case 6:
                        eventType = GameConfig.EventType.Fishing1Luckydraw6;
                        break;
                }
            }
            else if (ctx.RoomType == 2)
            {
                switch (index)
                {
                    case 1:
                        eventType = GameConfig.EventType.Fishing3Luckydraw1;
                        break;
                    case 2:
                        eventType = GameConfig.EventType.Fishing2Luckydraw2;
                        break;
                    case 3:
                        eventType = GameConfig.EventType.Fishing2Luckydraw3;
                        break;
                    case 4:
                        eventType = GameConfig.EventType.Fishing2Luckydraw4;
                        break;
                    case 5:
                        eventType = GameConfig.EventType.Fishing2Luckydraw5;
                        break;
                    case 6:
                        eventType = GameConfig.EventType.Fishing2Luckydraw6;
                        break;
                }
            }
            else if (ctx.RoomType == 3)
            {
                switch (index)
                {
                    case 1:
                        eventType = GameConfig.EventType.Fishing3Luckydraw1;
                        break;
                    case 2:
                        eventType = GameConfig.EventType.Fishing3Luckydraw2;
                        break;
                    case 3:
                        eventType = GameConfig.EventType.Fishing3Luckydraw3;
                        break;
                    case 4:
                        eventType = GameConfig.EventType.Fishing3Luckydraw4;
                        break;
                    case 5:
                        eventType = GameConfig.EventType.Fishing3Luckydraw5;
                        break;
                    case 6:
                        eventType = GameConfig.EventType.Fishing3Luckydraw6;
                        break;
                }
            }
            Utility.ReportPlayerBehavior((int)eventType, Global.Instance.UID,
                                            Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy,
                                            Global.Instance.PlayerInfo.level);
        }
    }

    /// <summary>
    /// The fields are read as strings and converted, so a non-numeric value makes Convert throw.
    /// Replies for any other uid are ignored.
    /// </summary>
    protected override void onUseLuckDraw(JsonObject json)
    {
        Debug.Log("Luckydraw" + json.ToString());
        var uid = Convert.ToInt32(json["uid"].ToString());
        var index = Convert.ToInt32(json["index"].ToString());
        var money = Convert.ToInt64(json["money"].ToString());
        var diamon = Convert.ToInt64(json["jewel"].ToString());
        if (uid == Global.Instance.UID)
        {
            DisplayAnimation(index, money, diamon);
        }
    }

    /// <summary>
    /// The kill-count threshold is taken from the first tier only.
    /// </summary>
    private int MinCount { get { return _pageInfo.list[0].minCount; } }
    private bool IsEnough { get { return _pageInfo.count >= MinCount; } }
    /// <summary>
    /// The animation gets the rewards of the tier that currently fits the pool, not those of the
    /// viewed tab, and the dialog is despawned right after the animation object is created.
    /// </summary>
    public void DisplayAnimation(int luckyIndex,long money,long diamon)
    {
        var instance = Instantiate(AnimationPrefab);
        instance.GetComponent<LuckyDrawAnimation>().Refresh(_pageInfo.list[CurrentFitIndex].rewardInfo, luckyIndex,money,diamon);
        DialogFactory.Instance.DeSpwan(transform);
    }
}
