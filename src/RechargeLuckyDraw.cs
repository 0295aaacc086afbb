/*
 * Recharge lucky-draw dialog. On creation it requests the draw info, and the server callback
 * stores it in _pageInfo and selects the tier that matches the current pool. Selecting a tab
 * restyles the tabs. RefreshPage then fills the name, progress slider and start button from that
 * tier, and restarts a coroutine that reveals the tier's reward items one by one. _pageInfo must
 * be set before any tab is selected, because RefreshPage, CurrentFitIndex and the draw button all
 * read it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RechargeLuckyDraw : DialogBase
{
    public List<RechargeLuckDrawTabItem> TabItems;
    public List<RechargeLuckyDrawItem> DrawItems;

    public Text TypeNameText;
    public Slider ProgressSlider;
    public Text ProgressText;

    public Button StartButton;

    private S_LuckDrawInfo _pageInfo;

    private bool _isLoading;

    private Coroutine _reloadCoroutine;

    private int _selectedTabIndex;
    /// <summary>
    /// Setting the index clears every tab's highlight before marking the chosen tab, so only one
    /// tab looks selected, and then refreshes the page. The value must be a valid index into
    /// TabItems.
    /// </summary>
    public int SelectedTabIndex
    {
        get
        {
            return _selectedTabIndex;
        }
        set
        {
            //设置单选效果
            foreach (RechargeLuckDrawTabItem item in TabItems)
            {
                item.IsSelected = false;
            }
            TabItems[value].IsSelected = true;
            _selectedTabIndex = value;

            RefreshPage();
        }
    }

    protected override void OnCreate()
    {
        // The loading indicator stays on until onGetPaidLuckDraw receives the draw info and turns
        // it off.
        IsShowCrazyLoading = true;
        GetRechargeLuckyDrawInfo();
    }
    /// <summary>
    /// 服务器接口回调
    /// </summary>
    /// <param name="json"></param>
    protected override void onGetPaidLuckDraw(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        _pageInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<S_LuckDrawInfo>(json.ToString());
        //展示当前档的数据
        SelectedTabIndex = CurrentFitIndex;
        IsShowCrazyLoading = false;
    }

    protected override void OnDispose()
    {
        foreach (RechargeLuckyDrawItem item in DrawItems)
        {
            item.gameObject.SetActive(false);
        }

        // Returns the view to an empty state: reward items hidden, texts and slider cleared, start
        // button disabled and no tab highlighted.
        _pageInfo = null;
        TypeNameText.text = string.Empty;
        ProgressSlider.value = 0.0f;
        ProgressText.text = string.Empty;
        StartButton.interactable = false;

        foreach (RechargeLuckDrawTabItem item in TabItems)
        {
            item.IsSelected = false;
        }
    }

    public void OnCloseButtonClicked()
    {
        Close();
    }

    public void OnRechargeButtonClicked()
    {
        // This dialog is closed first. The shop then opens with the gold bar preselected through
        // Global.Instance.Context, which Shop reads in its OnCreate.
        DialogFactory.Instance.DeSpwan(transform);
        Global.Instance.Context = Global.ShopBarType.GOLD;
        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Shop);
    }

    public void OnLuckyDrawButtonClicked()
    {
        Transform luckyDraw = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.RechargeLuckyDrawAnimation);
        // The draw uses the tier that fits the pool, not the tab being viewed. The animation
        // receives a one-based tier number (fit index 2 is sent as 3) together with that tier's
        // reward list.
        luckyDraw.GetComponent<RechargeLuckyDrawAnimation>().SetData(CurrentFitIndex + 1, _pageInfo.list[CurrentFitIndex].rewardInfo);
        DialogFactory.Instance.DeSpwan(transform);
    }

    public void OnTabButtonClicked(int id)
    {
        SelectedTabIndex = id;
    }

    /// <summary>
    /// 刷新页面
    /// </summary>
    private void RefreshPage()
    {
        TypeNameText.text = _pageInfo.list[_selectedTabIndex].name;
        ProgressSlider.minValue = 0.0f;
        // The slider runs from 0 to the tier's minGold. A pool of 300 against a minGold of 1000
        // shows "300/1000" and a bar 30% full.
        ProgressSlider.maxValue = _pageInfo.list[_selectedTabIndex].minGold;
        ProgressSlider.value = _pageInfo.pool;

        ProgressText.text = string.Format("{0}/{1}", _pageInfo.pool, _pageInfo.list[_selectedTabIndex].minGold);

        // Start is enabled only while the viewed tab is the tier that fits the pool and the pool
        // has reached that tier's minGold.
        StartButton.interactable = ((_selectedTabIndex == CurrentFitIndex) && !(_pageInfo.pool < _pageInfo.list[_selectedTabIndex].minGold));

        // Each refresh stops the previous reload coroutine before starting a new one, so fast
        // tab switches do not overlap reloads.
        if (_reloadCoroutine != null)
        {
            StopCoroutine(_reloadCoroutine);
        }
        _reloadCoroutine = StartCoroutine(ReLoadData());
    }
    /// <summary>
    /// 重新加载道具
    /// </summary>
    /// <returns></returns>
    private IEnumerator ReLoadData()
    {
        // _isLoading is set here and cleared only when the reveal loop runs to its end.
        _isLoading = true;
        //转换过程先隐藏道具物体
        foreach (RechargeLuckyDrawItem item in DrawItems)
        {
            item.gameObject.SetActive(false);
        }
        //展示档位所对应的数据
        List<S_LuckyDrawRewardItem> rewardInfo = _pageInfo.list[_selectedTabIndex].rewardInfo;
        // Items appear one every 0.07 seconds, so eight rewards take about 0.56 seconds. DrawItems
        // must hold at least as many entries as the reward list.
        for (int i = 0; i < rewardInfo.Count; i++)
        {
            DrawItems[i].SetData(rewardInfo[i]);
            DrawItems[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.07f);
        }

        _isLoading = false;
    }

    /// <summary>
    /// 获取当前pool适合的档位id
    /// </summary>
    private int CurrentFitIndex
    {
        // Scans the tiers in order and returns the first one whose minGold..maxGold range contains
        // the pool. A pool at or below the first tier's minGold picks 0, and when no tier matches,
        // the last index is returned. With tiers 0 (100-499) and 1 (500-999): a pool of 700 gives
        // 1, 50 gives 0, and 2000 gives 1.
        get
        {
            int id = 0;
            for (int i = 0; i < _pageInfo.list.Count; i++)
            {
                id = i;
                if (i == 0 && _pageInfo.pool <= _pageInfo.list[i].minGold)
                {
                    break;
                }

                if (_pageInfo.pool >= _pageInfo.list[i].minGold
                    && _pageInfo.pool <= _pageInfo.list[i].maxGold)
                {
                    break;
                }
            }
            return id;
        }
    }
}
