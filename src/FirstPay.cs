/*
 * First-purchase offer dialog. OnCreate shows loading and requests the discount info. The
 * onGetDiscountPay override stores the info and fills the gold and diamond texts. OnBuyButtonClick
 * turns the info into an S_TradeItem for the inherited PayForProduct.
 */
using UnityEngine;
using SimpleJson;
using Newtonsoft.Json;
using UnityEngine.UI;

public class FirstPay : OfficialDialog 
{
    private S_DiscountPayInfo _info;
    public Text GoldAttachment;
    public Text DiamondAttachment;
    protected override void OnCreate()
    {
        IsShowCrazyLoading = true;
        base.OnCreate();
        GetDiscountPay();        
    }

    protected override void onGetDiscountPay(JsonObject json)
    {
        _info = JsonConvert.DeserializeObject<S_DiscountPayInfo>(json.ToString());
        if (_info != null)
        {
            GoldAttachment.text = string.Format(Word.GoodGold,_info.goldAmount);
            DiamondAttachment.text = string.Format(Word.GoodDiamond,_info.jewelAmount);
        }
        // Loading is hidden even when the reply deserializes to null.
        IsShowCrazyLoading = false;
        Debug.Log(json.ToString());
    }

    protected override void OnDispose()
    {
        _info = null;
    }

    public void OnBuyButtonClick()
    {        
        // Needs the discount reply to have arrived. _info is null before the reply and after
        // OnDispose, and reading it then throws.
        S_TradeItem item = new S_TradeItem();
        item.id = _info.tradeId;
        item.type = _info.payType;
        item.count = _info.goldAmount;
        item.pay = _info.payAmount;
        PayForProduct(item, false, null);
    }
}
