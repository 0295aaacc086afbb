/*
 * Shows discount recharge offers as slides in a slider panel, with one toggle per slide kept in
 * step with the slider. OnCreate shows the loading overlay and requests the offers. The reply
 * hides it and builds a slide and a toggle for each offer in the same order, then starts the
 * slider at the index the server sent. Slider moves turn on the matching toggle, and turning on a
 * toggle moves the slider. Paying builds a trade item from the offer, and OnDispose destroys every
 * slide and toggle.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SimpleJson;
using Newtonsoft.Json;
using System;

using Object = UnityEngine.Object;

public class PreferentialRecharge : OfficialDialog
{
   #region 控件
    public SilderPanel SilderPanelControl;
    public Transform ToggleParent;
    public GameObject ItemPrefab;
    public GameObject TogglePrefab;
    #endregion

    /// <summary>
    /// Index i is the toggle for slide i, since both are created in the same loop.
    /// </summary>
    public List<Toggle> Toggles = new List<Toggle>();

   private void Awake()
   {
       // Hooked in Awake, so slider index changes reach the toggles before any slide exists.
       SilderPanelControl.IndexChangedHandler = OnSilderIndexChanged;
   }

    protected override void OnCreate()
    {
        IsShowCrazyLoading = true;
        base.OnCreate();

        GetDiscountPayArray();//预充值界面获取充值列表
    }

    protected override void OnDispose()
    {
        base.OnDispose();

        // Destroy takes effect only later in the frame, so childCount stays the same and every
        // child is reached by index.
        for (int i = 0; i < ToggleParent.childCount; i++)
        {
            GameObject go = ToggleParent.GetChild(i).gameObject;
            go.GetComponent<Toggle>().onValueChanged.RemoveListener(OnToggleValueChanged);
            Destroy(ToggleParent.GetChild(i).gameObject);
        }

        for (int i = 0; i < SilderPanelControl.transform.childCount; i++)
        {
            Destroy(SilderPanelControl.transform.GetChild(i).gameObject);
        }
        Toggles.Clear();
    }

    protected override void onGetDiscountPayArray(JsonObject json)
    {
        IsShowCrazyLoading = false;
        // Building is deferred through LeanTween instead of being done inside the reply handler.
        LeanTween.delayedCall(gameObject, 0.0f, () =>
        {
            Debug.Log(json.ToString());

            List<S_DiscountPayArrayItem> mList = JsonConvert.DeserializeObject<List<S_DiscountPayArrayItem>>(json["tradeList"].ToString());
            int index = Convert.ToInt32(json["index"].ToString());

            for (int i = 0; i < mList.Count; i++)
            {
                GameObject item = Instantiate(ItemPrefab, SilderPanelControl.transform, false) as GameObject;
                item.GetComponent<PreferentialRechargeItem>().SetData(mList[i], i);

                GameObject go = Instantiate(TogglePrefab, ToggleParent.transform, false) as GameObject;
                Toggle toggle = go.GetComponent<Toggle>();
                toggle.onValueChanged.AddListener(OnToggleValueChanged);
                // All toggles share one ToggleGroup, so turning one on turns the others off.
                toggle.group = ToggleParent.gameObject.GetComponent<ToggleGroup>();
                Toggles.Add(toggle);
            }
            // Starts at the index from the reply instead of at the first slide.
            SilderPanelControl.Init(index);
        }
        );
    }

    public void OnGoRightButton() {
        if (SilderPanelControl != null)
        {
            SilderPanelControl.GoRight();
        }
    }

    public void OnGoLeftButtonClicked() {
        if (SilderPanelControl != null)
        {
            SilderPanelControl.GoLeft();
        }
    }

    private void OnSilderIndexChanged(int index) {
        if (index >= 0 && index < Toggles.Count)
        {
            // Turning the toggle on fires OnToggleValueChanged, which in turn asks the slider to
            // jump to the same index.
            Toggles[index].isOn = true;
        }
    }

    public void OnToggleValueChanged(bool isOn) {
        if (isOn)
        {
            int index = 0;
            // The index is found by searching for the first toggle that is on, because the handler
            // receives only the bool.
            for (int i = 0; i < Toggles.Count; i++)
            {
                if (Toggles[i].isOn)
                {
                    index = i;
                    break;
                }
            }
            SilderPanelControl.Jump2IndexWithAnimation(index);
        }
    }

    public void OnPayButtonClick(S_DiscountPayArrayItem info) {
        if (info != null)
        {
            S_TradeItem item = new S_TradeItem();
            item.id = info.tradeId;
            item.type = info.payType;
            // goldAmount is narrowed to int for the trade item's count.
            item.count = (int)info.goldAmount;
            item.pay = info.payAmount;
            PayForProduct(item,false,null);
        }
    }
}
