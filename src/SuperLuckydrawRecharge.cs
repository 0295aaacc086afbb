/*
 * Super lucky-draw recharge dialog. On creation it requests the player's lucky pay list, and the
 * reply fills the recharge items and a history text built from the luck log. A buy button turns
 * the chosen entry into an S_TradeItem and passes it to PayForProduct, unless the entry is marked
 * as not buyable, in which case a message box is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Newtonsoft.Json;

public class SuperLuckydrawRecharge : OfficialDialog
{
    public List<SuperLuckydrawRechargeItem> RechargeItems;
    public Text HistoryText;

    private S_LuckyPayInfo _info;
    protected override void OnCreate()
    {
        IsShowCrazyLoading = true;
        base.OnCreate();
        GetPlayerPayLuck();
    }

    protected override void onGetLuckPayList(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        _info = JsonConvert.DeserializeObject<S_LuckyPayInfo>(json.ToString());

        if (_info != null)
        {
            // Only as many entries as both lists hold are filled; any extra items keep their
            // previous text.
            for (int i = 0; i < _info.tradeList.Count && i < RechargeItems.Count; i++)
            {
                RechargeItems[i].SetData(_info.tradeList[i]);
            }

            IsShowCrazyLoading = false;

            if (_info.luckLog != null)
            {
                string history = string.Empty;

                foreach (S_LuckyPayLogItem itemInfo in _info.luckLog)
                {
                    // Each log entry adds one formatted line with its nickname, pay, coin amount
                    // and rate.
                    history += string.Format(Word.SuperLuckyDrawRechargeLogFormat,
                        itemInfo.nickName,
                        itemInfo.pay,
                        Utility.ConvertNumber2String(itemInfo.coin),
                        itemInfo.rate);
                }

                HistoryText.text = history;
            }
        }
    }

    public void OnBuyButtonClicked(int id)
    {
        if (_info != null && _info.tradeList != null && id < _info.tradeList.Count)
        {
            S_LuckyPayItem item = _info.tradeList[id];

            if (!item.canBuy)
            {
                MessageBox.ShowDialog(Word.SuperLuckydrawRecharge_CanNotBuy, MessageBox.StyleEnum.OK, null);
                return;
            }

            if (item != null)
            {
                S_TradeItem tradeItem = new S_TradeItem();
                tradeItem.id = item.tradeId;
                // The purchase is built as a gold-type trade whose count is the entry's mean
                // value.
                tradeItem.type = ConfigManager.GameConfig.PayGoldType;
                tradeItem.count = item.mean;
                tradeItem.pay = item.pay;

                PayForProduct(tradeItem);
            }
        }
    }

    protected override void OnDispose()
    {
        HistoryText.text = string.Empty;
    }
}
