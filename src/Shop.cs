/*
 * Shop dialog with bar tabs for gold, diamond, convert and VIP. Setting BarType updates the bar
 * buttons, hides and disposes the sub-panels, and clears the goods grid. It then either requests
 * gold or diamond goods, or creates the convert or VIP panel. The trade-config reply builds one
 * Good per trade item and routes its clicks to PayForProduct. OnCreate chooses the first bar from
 * Global.Instance.Context.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class Shop : OfficialDialog
{
    public List<GameObject> TradeItems = new List<GameObject>();
    public Transform GridLayout;
    public GameObject GoodPrefab;
    public List<Sprite> DiamondSprites;
    public List<Sprite> GoldSprites;

    private bool _isGoodShopSelected;

    public List<ToggleButton> BarButtons;

    public GameObject ShopPanl;
    public GameObject ConvertPanl;
    public GameObject VIPPanl;

    public Transform Panl;

    private float StartTime;
    public GameObject WaveEffect;
    public Vector3 EffectPosition;
    public GameObject WareEffectPrefab;
    private Global.ShopBarType _barType;
    public float LimitTime = 0.33f;

    /// <summary>
    /// Keeps the loading indicator on for at most LimitTime seconds (0.33 by default). While the
    /// indicator is on, StartTime grows each frame; once it reaches the limit, the indicator is
    /// turned off and the timer resets.
    /// </summary>
    private void Update()
    {
        if (StartTime < LimitTime && IsShowCrazyLoading)
        {
            StartTime += Time.deltaTime;
        }
        else
        {
            StartTime = 0.0f;
            IsShowCrazyLoading = false;
        }
    }

    public Global.ShopBarType BarType
    {
        get
        {
            return _barType;
        }
        set
        {
            Loading.Show(false);
            _barType = value;
            foreach (ToggleButton button in BarButtons)
            {
                // Button i is checked when its list index equals the enum's integer value, so
                // BarButtons must follow the order of ShopBarType.
                button.IsChecked = (int)_barType == BarButtons.IndexOf(button);
            }
            ShopPanl.SetActive(false);
            ConvertPanl.SetActive(false);
            VIPPanl.SetActive(false);
            // The convert and VIP panels are disposed on every switch, even if they were not
            // showing, so each visit to them starts with a new Create.
            ConvertPanl.GetComponent<DialogBase>().Dispose();
            VIPPanl.GetComponent<DialogBase>().Dispose();
            ClearLayout();
            switch (_barType)
            {
                case Global.ShopBarType.GOLD:
                    ShopPanl.SetActive(true);
                    GetGoldGoods();
                    break;
                case Global.ShopBarType.DIAMOND:
                    ShopPanl.SetActive(true);
                    GetDiamodGoods();
                    break;
                case Global.ShopBarType.CONVERT:
                    ConvertPanl.SetActive(true);
                    ConvertPanl.GetComponent<DialogBase>().Create();
                    break;
                case Global.ShopBarType.VIP:
                    VIPPanl.SetActive(true);
                    VIPPanl.GetComponent<DialogBase>().Create();
                    break;
            }
        }
    }

    public void OnShopBarClick(int type)
    {
        if ((int)BarType == type)
        {
            return;
        }
        BarType = (Global.ShopBarType)type;
    }

    protected override void OnCreate()
    {
        base.OnCreate();
        // The field is overwritten with the spawned instance, and OnDispose destroys that
        // instance.
        WareEffectPrefab = Instantiate(WaveEffect, Vector3.zero, Quaternion.identity, transform);
        WareEffectPrefab.transform.localPosition = EffectPosition;
        // Sizes the panel to the enclosing canvas so that it covers the whole screen area of that
        // canvas.
        Panl.GetComponent<RectTransform>().sizeDelta = VisualTreeHelper.FindParent<Canvas>(transform).GetComponent<RectTransform>().sizeDelta;
        BarType = (Global.ShopBarType)Global.Instance.Context;
        IsShowCrazyLoading = true;
        // Outside the main page, the third bar button is hidden.
        if (SceneControler.CurrentPage != SceneControler.PageEnum.MainPage)
        {
            BarButtons[2].gameObject.SetActive(false);
        }
    }

    protected override void OnDispose()
    {
        ClearLayout();
        if (WareEffectPrefab != null)
        {
            Destroy(WareEffectPrefab);
        }
    }

    protected override void onGetTradeConf(SimpleJson.JsonObject json)
    {
        Loading.Hidden();

        Debug.Log(json);
        S_TradeConfig tradeConfig = JsonConvert.DeserializeObject<S_TradeConfig>(json.ToString());

        if (tradeConfig != null && tradeConfig.tradeList != null)
        {
            for (int i = 0; i < tradeConfig.tradeList.Count; i++)
            {
                GameObject itemInstance = Instantiate(GoodPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                itemInstance.transform.SetParent(GridLayout,false);
                S_TradeItem item = tradeConfig.tradeList[i];
                // Sprite i is taken from the gold or diamond list by its position in the trade
                // list, so each sprite list needs at least as many entries as the trade list.
                Sprite sprite = item.type == 1 ? GoldSprites[i] : DiamondSprites[i];
                itemInstance.GetComponent<Good>().SetData(item,sprite,tradeConfig.tradeStoreText, OnClickGoodItem);
                TradeItems.Add(itemInstance);
            }
        }
    }

    public void ClearLayout()
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink during the
        // loop and every child is reached.
        for (int i = 0; i < GridLayout.childCount; i++)
        {
            Destroy(GridLayout.GetChild(i).gameObject);
        }
        TradeItems.Clear();
    }

    private void OnClickGoodItem(S_TradeItem itemData)
    {
        PayForProduct(itemData);
    }
}
