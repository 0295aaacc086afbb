/*
 * Fills one shop entry from an S_TradeItem and, when the entry is clicked, hands that same item
 * back to the handler given with it. SetData must run before OnClicked so that the stored item and
 * handler are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Good : MonoBehaviour
{
    public Text GoldPriceText;
    public Text RMBPriceText;
    public Text Tag;
    public Image Icon;
    public GameObject FirstPayFlag;

    private S_TradeItem _itemData;
    private GenericDelegate<S_TradeItem> _handler;

    public void SetData(S_TradeItem itemData, Sprite sprite, string extra, GenericDelegate<S_TradeItem> handler)
    {
        _itemData = itemData;
        _handler = handler;
        // Counts above 10000 are shown in units of ten thousand with the gold label. For example,
        // 25000 becomes 2.5 formatted through Word.WanCount. Counts up to 10000 show the raw
        // number with the diamond label.
        if (_itemData.count > 10000)
        {
            float count = _itemData.count / 10000.0f;
            GoldPriceText.text = string.Format(Word.WanCount, count) + Word.GoldName;
        }
        else
        {

            GoldPriceText.text = _itemData.count.ToString() + Word.DiamonName;
        }
        RMBPriceText.text = string.Format(Word.RMBPrice, _itemData.pay);
        Icon.sprite = sprite;
        Icon.SetNativeSize();
        Tag.text = itemData.content;
        // The first-pay flag is visible only when first is positive.
        FirstPayFlag.SetActive(itemData.first > 0 ? true : false);
    }

    public void OnClicked()
    {
        // With no handler set, a click does nothing.
        if (_handler != null)
        {
            _handler(_itemData);
        }
    }


}
