/*
 * Lucky draw dialog that creates one reward item from a prefab for each reward of the selected
 * tier, and switches between an enough panel and a not-enough panel. OnCreate requests the info
 * and shows a loading indicator. onGetLuckDraw hides the indicator, deserializes _pageInfo and
 * calls RefreshPage, which sets the panels for the kill count and selects the tab that fits the
 * pool. SelectTab swaps tab sprites and restarts the ReLoadData coroutine, and tab clicks are
 * ignored while that coroutine runs. A draw reply for this player plays LuckyDrawAnimation and
 * despawns the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class LuckyDraw : DialogBase
{
    public Sprite NormalTabSprite;
    public Sprite HighLightTabSprite;
    public Sprite ShowAnimationSprite;
    public Sprite ShowDetailSprite;
    public Image ButtonContentImage;
    public Slider NotEnoughSlider;
    public Slider EnoughSlider;
    public GameObject NotEnoughPanel;
    public GameObject EnoughPanel;
    public Transform ItemsContainer;
    public GameObject ItemPrefab;
    public List<Image> TabBackImage;
    public List<Sprite> TabSprites;
    public Text NotEnoughProgressText;
    public Text EnoughProgressText;
    public Text GoldPoolText;
    public Image NextImage;
    public GameObject AnimationPrefab;
    public GameObject FishDetailButton;
    public GameObject WordImage;
    public Sprite ContineWordSprite;
    public Sprite MaxWordSprite;

    private bool _isLoading;
    private Coroutine _reloadRoutine;
    private S_LuckDrawInfo _pageInfo;

    protected override void OnCreate()
    {
        GetLuckyDrawInfo();
        Loading.Show(false);
    }

    protected override void OnDispose()
    {
        Clear();
    }

    /// <summary>
    /// Destroy defers removal to the end of the frame, so childCount stays the same during the loop
    /// and every child is visited.
    /// </summary>
    private void Clear()
    {
        for (var i = 0; i < ItemsContainer.childCount; i++)
        {
            var item = ItemsContainer.GetChild(i);
            Destroy(item.gameObject);
        }
    }

    /// <summary>
    /// -1 means no tab is highlighted yet, so the first SelectTab skips restoring a previous tab's
    /// sprite.
    /// </summary>
    private int _selectedTabIndex = -1;

    private void SelectTab(int tabIndex)
    {
        if (_selectedTabIndex >= 0)
        {
            TabBackImage[_selectedTabIndex].sprite = NormalTabSprite;
        }
        TabBackImage[tabIndex].sprite = HighLightTabSprite;
        _selectedTabIndex = tabIndex;
        if (_reloadRoutine != null)
        {
            StopCoroutine(_reloadRoutine);
        }
        _reloadRoutine = StartCoroutine(ReLoadData());
        // The detail button is hidden only when the kill count is enough and the viewed tab is not
        // the fitting tier.
        if(_selectedTabIndex != CurrentFitIndex && IsEnough)
        {
            FishDetailButton.SetActive(false);
        }
        else
        {
            FishDetailButton.SetActive(true);
        }
    }

    public void OnCloseButtonClicked()
    {
        Dispose();
        DialogFactory.Instance.DeSpwan(transform);
    }

    public void Close()
    {
        OnCloseButtonClicked();
    }

    public void OnTabItemClick(int index)
    {
        if (_isLoading)
            return;
        SelectTab(index);
    }

    /// <summary>
    /// With enough kill count this requests a draw for the 1-based fitting tier; otherwise it
    /// closes the dialog and shows the instructions.
    /// </summary>
    public void ShowBounsFishDetail()
    {
        if(IsEnough)
        {
            UseLuckDraw(CurrentFitIndex + 1);
        }
        else
        {
            OnCloseButtonClicked();
            GameControler.Instance.ShowSpeciesInstructions(DialogFactory.PrefabTypeEnum.LuckyDraw);
        }
    }

    protected override void onUseLuckDraw(JsonObject json)
    {
        Debug.Log("Luckydraw" + json.ToString());
        var uid = Convert.ToInt32(json["uid"].ToString());
        var index = Convert.ToInt32(json["index"].ToString());
        var money = Convert.ToInt64(json["money"].ToString());
        var diamon = Convert.ToInt64(json["jewel"].ToString());
        if (uid == Global.Instance.UID)
        {
            DisplayAnimation(index,money,diamon);
        }
    }

    /// <summary>
    /// Clears the container and then adds one item per reward after each 0.07-second wait, so even
    /// the first item appears after a delay.
    /// </summary>
    private IEnumerator ReLoadData()
    {
        _isLoading = true;
        Clear();
        foreach (var item in _pageInfo.list[_selectedTabIndex].rewardInfo)
        {
            yield return new WaitForSeconds(0.07f);
            var instance = Instantiate(ItemPrefab,Vector3.zero,Quaternion.identity);
            if(instance != null)
            {
                instance.transform.SetParent(ItemsContainer);
                // Scale is reset after reparenting because SetParent keeps world scale by default,
                // which can change local scale.
                instance.transform.localScale = Vector3.one;
                instance.GetComponent<LuckyDrawItem>().Refresh(item);
            }
        }
        _isLoading = false;
    }
    protected override void onGetLuckDraw(JsonObject json)
    {
        Debug.Log(json.ToString());
        Loading.Hidden();
        _pageInfo = JsonConvert.DeserializeObject<S_LuckDrawInfo>(json.ToString());
        RefreshPage();
    }

    private void RefreshPage()
    {
        if (_pageInfo == null)
        {
            return;
        }
        //菜单设置
        if (IsEnough)
        {
            EnoughPanel.gameObject.SetActive(true);
            NotEnoughPanel.gameObject.SetActive(false);
            // The target is the next tier, capped at index 5, e.g. a pool fitting tier 0 shows
            // pool/list[1].minGold.
            var index = Mathf.Min(CurrentFitIndex + 1, 5);
            NextImage.sprite = TabSprites[index];
            EnoughProgressText.text = string.Format("{0}/{1}", _pageInfo.pool, _pageInfo.list[index].minGold);
            EnoughSlider.value = (float)_pageInfo.pool / _pageInfo.list[index].minGold;
            ButtonContentImage.sprite = ShowAnimationSprite;
            WordImage.GetComponent<Image>().sprite = EnoughSlider.value < 1 ? ContineWordSprite : MaxWordSprite;
        }
        else
        {
            NotEnoughPanel.gameObject.SetActive(true);
            EnoughPanel.gameObject.SetActive(false);
            NotEnoughProgressText.text = string.Format("{0}/{1}", _pageInfo.count, MinCount);
            NotEnoughSlider.value = (float)_pageInfo.count / MinCount;
            ButtonContentImage.sprite = ShowDetailSprite;
        }
        GoldPoolText.text = _pageInfo.pool.ToString();
        // Selecting the fitting tab also starts the item reveal.
        SelectTab(CurrentFitIndex);
    }

    private int MinCount { get { return _pageInfo.list[0].minCount; } }
    private bool IsEnough { get { return _pageInfo.count >= MinCount; } }

    private int CurrentFitIndex
    {
        get
        {
            // When no tier contains the pool, even when the pool is below the first minGold, the
            // loop ends with l at the last index, e.g. a pool of 5 against tiers starting at 10
            // gives list.Count - 1.
            var l = 0;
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

    public void DisplayAnimation(int luckyIndex, long money, long diamon)
    {
        // Uses the rewards of the fitting tier rather than those of the viewed tab, then despawns
        // the dialog.
        var instance = Instantiate(AnimationPrefab);
        instance.GetComponent<LuckyDrawAnimation>().Refresh(_pageInfo.list[CurrentFitIndex].rewardInfo, luckyIndex,money,diamon);
        DialogFactory.Instance.DeSpwan(transform);
    }
}
