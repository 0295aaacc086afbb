/*
 * Quick-pay offer: SetData shows the pay amount and the gold received, and the buy button turns
 * the stored offer into a trade item for PayForProduct, doing nothing if no offer was set.
 */
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

public class BankruptcyQuickPay : OfficialDialog {

    private S_BorkenSafePayInfo _info;
    public Text BottomGoldNumber;
    public Text PayNumber;

    public void SetData(S_BorkenSafePayInfo info)
    {
        _info = info;
        PayNumber.text = info.payAmount.ToString();
        BottomGoldNumber.text = info.goodAmount.ToString();
    }

    protected override void OnDispose()
    {
    }

    public void OnBuyButtonClicked()
    {
        if (_info != null)
        {
            S_TradeItem item = new S_TradeItem();
            item.id = _info.tradeId;
            item.type = _info.payType;
            item.count = _info.goodAmount;
            item.pay = _info.payAmount;
            PayForProduct(item, false, null);
        }
    }


}
