/*
 * Builds the daily recharge offer carousel from a server list. OnCreate shows the loading
 * indicator and requests the list. The onGetDailyUpdatePay override creates one gift panel and one
 * page dot per entry and sets up the scroll control, and OnDispose destroys them. A gift item's
 * buy callback passes the trade item to the inherited PayForProduct.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using SimpleJson;

public class DailyRecharge : OfficialDialog
{
    public ActivitySliderControl ScrollControl;
    public GameObject GoodPanlPrefab;
    public GameObject DotPrefab;
    public Transform PayPanlCaontainer;
    public Transform DotContainer;

    /// <summary>
    /// Holds every spawned gift item so their pay button listeners can be removed on dispose.
    /// </summary>
    private List<DailyGiftItem> GiftItems = new List<DailyGiftItem>();

    protected override void OnCreate()
    {
        base.OnCreate();
        IsShowCrazyLoading = true;
        GetDailyUpdatePay();      
    }

    protected override void onGetDailyUpdatePay(JsonObject json)
    {
        Debug.Log(json.ToString());
        List<S_DailyPayItem> info=JsonConvert.DeserializeObject<List<S_DailyPayItem>>(json["sendList"].ToString());
        if (info != null)
        {
            for (int i = 0; i < info.Count; i++)
            {
                GameObject go = Instantiate(GoodPanlPrefab, PayPanlCaontainer);
                // The flag alternates per panel: indices 0, 2 and 4 get true, and 1 and 3 get
                // false.
                bool flag = i % 2 == 0;
                DailyGiftItem item = go.GetComponent<DailyGiftItem>();
                item.SetData(info[i], OnBuyButtonClick, flag);
                GiftItems.Add(item);
            }

            Debug.Log(ScrollControl.Dots.Count);
            // Dots are created in the same number as panels, one page indicator per offer.
            for (int i = 0; i < info.Count; i++)
            {
                GameObject dot = Instantiate(DotPrefab, DotContainer);
                ScrollControl.Dots.Add(dot.GetComponent<Image>());
            }
            ScrollControl.InitScroll(info.Count, 1);
            // The loading indicator is hidden only when the list deserialized; a null list leaves
            // it shown.
            IsShowCrazyLoading = false;
        }
    }

    public void OnBuyButtonClick(S_TradeItem item)
    {
        if (item != null)
        {
            PayForProduct(item, false, null);
        }       
    }

    protected override void OnDispose()
    {
        ScrollControl.Dots.Clear();
        // Unity's Destroy takes effect at the end of the frame, so childCount stays fixed during
        // the loop. The same index is used in DotContainer, which must hold at least as many
        // children as the pay panel container.
        for (int i = 0; i < PayPanlCaontainer.childCount;i++ )
        {
            Destroy(PayPanlCaontainer.GetChild(i).gameObject);
            Destroy(DotContainer.GetChild(i).gameObject);
        }
        foreach (var item in GiftItems) 
        {
            item.PayButton.onClick.RemoveAllListeners();
        }
        GiftItems.Clear();
    }
}
