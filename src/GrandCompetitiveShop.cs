/*
 * SetData lays the purchase options onto ShopItems and enables only the one whose id equals buyId.
 * The buy button asks GameControler for the purchase, and OnBuyPlayerRankChanceCallBack either
 * shows an error or reports success. OnCompleted receives true when the shop is closed and false
 * after a successful purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SimpleJson;
using Newtonsoft.Json;

/// <summary>
/// 大赛场购买子弹商店
/// </summary>
public class GrandCompetitiveShop : DialogBase
{
    public List<GrandCompetitiveShopBullet> ShopItems;

    public GenericDelegate<bool> OnCompleted;

    public Scrollbar Bar;

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
    }

    public void SetData(S_RankFishBalanceInfo info)
    {
        if (info.buyInfoList != null)
        {
            for (int i = 0; i < info.buyInfoList.Count; i++)
            {
                // ShopItems needs at least as many entries as buyInfoList.
                ShopItems[i].SetData(info.buyInfoList[i], info.buyInfoList[i].id == info.buyId);
            }
            // The scrollbar goes to the end when the enabled option is the last one, and to the
            // start otherwise; an empty list throws here.
            if (info.buyId == info.buyInfoList[info.buyInfoList.Count - 1].id)
            {
                Bar.value = 1f;
            }
            else
            {
                Bar.value = 0f;
            }
        }
    }

    public void OnBuyBulletButtonClick()
    {
        // Without an OnCompleted handler, the buy button does nothing.
        if (OnCompleted != null)
        {
            GameControler.Instance.BuyPlayerRankChance();
        }
    }

    public void OnCloseButtonClicked()
    {
        if (OnCompleted != null)
        {
            OnCompleted(true);
        }

        Close();
    }

    public void OnBuyPlayerRankChanceCallBack(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_CallBackPacketHeader data = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (data.error)
        {
            // Codes without their own message show Word.UNKNOWN_ERROR with the code; VIP too low
            // and not enough money get specific texts.
            string text = string.Format(Word.UNKNOWN_ERROR, data.code);
            switch ((ServerErrorCode)data.code)
            {
                case ServerErrorCode.YOU_VIP_LEVEL_TOO_LOW:
                    text = Word.VIP_TOO_LOW;
                    break;
                case ServerErrorCode.NOT_ENOUGH_MONEY:
                    text = Word.NOT_ENOUGH_MONEY;
                    break;
            }
            MessageBox.ShowDialog(text, MessageBox.StyleEnum.OK, delegate(bool isOK)
            {
                // After any error message is confirmed, GameControler.OnReChangeButtonClicked is
                // called.
                GameControler.Instance.OnReChangeButtonClicked();
            });
        }
        else
        {
            if (OnCompleted != null)
            {
                OnCompleted(false);
            }

            Close();
        }
    }
}
