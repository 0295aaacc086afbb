using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One daily gift offer of DailyRecharge: name, contents, bought count and its pay button.
/// </summary>
public class DailyGiftItem : MonoBehaviour
{
    public Text NameText;
    public Text ContentText;
    public Text PriceText;
    public Text CountText;
    public Image Background;
    public Sprite EvenSprite;
    public Sprite OddSprite;
    public Button PayButton;

    private S_DailyPayItem _data;

    /// <summary>
    /// The pay button buys the first trade of the offer; it is disabled when the offer cannot be
    /// bought. isEven picks the alternating background.
    /// </summary>
    public void SetData(S_DailyPayItem data, Action<S_TradeItem> onBuy, bool isEven)
    {
        _data = data;
        NameText.text = data.name;
        ContentText.text = data.content;
        CountText.text = string.Format("{0}/{1}", data.misc, data.count);
        Background.sprite = isEven ? EvenSprite : OddSprite;
        S_LimitedRechargeTradeInfo trade = data.tradeList != null && data.tradeList.Count > 0 ? data.tradeList[0] : null;
        PriceText.text = trade == null ? string.Empty : trade.pay.ToString();
        PayButton.interactable = data.canBuy && trade != null;
        PayButton.onClick.RemoveAllListeners();
        PayButton.onClick.AddListener(() =>
        {
            if (onBuy != null && _data.canBuy && trade != null)
            {
                S_TradeItem item = new S_TradeItem();
                item.id = trade.id;
                item.pay = trade.pay;
                item.count = (int)trade.count;
                item.type = trade.type;
                item.first = trade.first;
                item.free = trade.free;
                item.content = trade.content;
                onBuy(item);
            }
        });
    }
}
