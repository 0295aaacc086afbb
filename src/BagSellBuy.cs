/*
 * Dialog for selling or buying a chosen quantity of one bag item. SetData fixes the mode and item,
 * and every CurrentCount write refreshes the count labels and the total price, using jewel per
 * unit when buying and gold when selling. The plus and minus buttons step the count by press and
 * hold, and SellOrBuy sends the request. The success handlers update Global and this dialog's
 * stored count, ignoring replies that do not match the mode; errors go through
 * Bag.ShowErrorMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 道具购买客户端界面
/// </summary>
public class BagSellBuy : WorldBehaviour, IDialog
{
    public Text Name;
    public Text Count;
    public Text SinglePrice;
    public Text TotlePrice;
    public Text SellOrBuyCount;

    public Image SellBuyImage;


    public Sprite SellSprite;
    public Sprite BuySprite;

    public Button IncreaseButton;
    public Button DecreaseButton;

    private bool IsBuy;
    /// <summary>
    /// Set only in sell mode, where it caps increases.
    /// </summary>
    private int SellMaxCount;
    private int _currentCount;
    /// <summary>
    /// Total example: selling 3 of an item with gold 50 shows 150. The setter reads IsBuy and
    /// _data, so both must be set before the first write.
    /// </summary>
    private int CurrentCount
    {
        get { return _currentCount; }
        set
        {
            _currentCount = value;
            SellOrBuyCount.text = _currentCount.ToString();
            Count.text = _currentCount.ToString();
            if (IsBuy)
            {
                TotlePrice.text = string.Format(Word.BAG_BUY_TOTLE_PRICE, _currentCount * _data.jewel);
            }
            else
            {
                TotlePrice.text = string.Format(Word.BAG_SELL_TOTLE_PRICE, _currentCount * _data.gold);
            }
        }
    }

    private int ID;
    private S_BagItem _data;

    public void SetData(S_BagItem data, bool isBuy)
    {
        IsBuy = isBuy;
        _data = data;
        SellBuyImage.sprite = isBuy ? BuySprite : SellSprite;
        RegisterEvent();
        EventTriggerListener.Get(IncreaseButton.gameObject).onDown = OnIncreaseButtonDown;
        EventTriggerListener.Get(IncreaseButton.gameObject).onUp = OnIncreaseButtonUp;
        EventTriggerListener.Get(DecreaseButton.gameObject).onDown = OnDecreaseButtonDown;
        EventTriggerListener.Get(DecreaseButton.gameObject).onUp = OnDecreaseButtonUp;
        if (!IsBuy)
        {
            SellMaxCount = data.count;
        }
        // Comes after IsBuy and _data are assigned, because the setter needs both to compute the
        // total.
        CurrentCount = 1;
        if (!IsBuy)
        {
            SinglePrice.text = data.gold.ToString();
        }
        else
        {
            SinglePrice.text = data.jewel.ToString();
        }
        ID = data.id;
        Name.text = data.name;
    }

    /// <summary>
    /// Shared by both buttons, so releasing either one stops whichever hold loop is running.
    /// </summary>
    private bool IsButtonDown = false;

    public void OnIncreaseButtonUp(GameObject obj)
    {
        IsButtonDown = false;
    }

    public void OnIncreaseButtonDown(GameObject obj)
    {
        IsButtonDown = true;
        StartCoroutine(DetectAction(true));
    }

    public void OnDecreaseButtonUp(GameObject obj)
    {
        IsButtonDown = false;
    }

    public void OnDecreaseButtonDown(GameObject obj)
    {
        IsButtonDown = true;
        StartCoroutine(DetectAction(false));
    }

    /// <summary>
    /// Steps once immediately, then after 0.5 s keeps stepping every 0.1 s while the button is
    /// held. Decreases stop at 1, sell increases stop at SellMaxCount, and buy increases have no
    /// cap here.
    /// </summary>
    IEnumerator DetectAction(bool isIncrease)
    {
        if (isIncrease)
        {
            if (IsBuy)
            {
                CurrentCount++;
            }
            else
            {
                CurrentCount = Mathf.Min(SellMaxCount, ++CurrentCount);
            }
        }
        else
        {
            CurrentCount = Mathf.Max(1, --CurrentCount);
        }

        yield return new WaitForSeconds(0.5f);

        while (IsButtonDown)
        {
            if (isIncrease)
            {
                if (IsBuy)
                {
                    CurrentCount++;
                }
                else
                {
                    CurrentCount = Mathf.Min(SellMaxCount, ++CurrentCount);
                }
            }
            else
            {
                CurrentCount = Mathf.Max(1, --CurrentCount);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void OnCloseButtonClicked()
    {
        Dispose();
        DialogFactory.Instance.DeSpwan(transform);
    }

    /// <summary>
    /// Sets the count to the number of this item the dialog currently holds.
    /// </summary>
    public void OnMaxButtonClicked()
    {
        CurrentCount = _data.count;
    }

    #region 购买销毁
    public void SellOrBuy()
    {
        if (IsBuy)
        {
            BuyItems(ID, CurrentCount);
        }
        else
        {
            SellItems(ID, CurrentCount);
        }
    }

    /// <summary>
    /// Ignored in buy mode. After a sale the stored count drops by the sold amount and the
    /// selection is capped to what is left: owning 10 and selling 4 leaves 6 with 4 still chosen,
    /// while selling all leaves 0.
    /// </summary>
    protected override void onSellItems(JsonObject json)
    {
        if (IsBuy)
        {
            return;
        }
        S_SellItem sellitem = JsonConvert.DeserializeObject<S_SellItem>(json.ToString());
        Global.Instance.PlayerInfo.money = sellitem.money;
        Global.Instance.OnPlayerInfoChanged();
        Global.Instance.BagInfo = sellitem.bag;
        Global.Instance.OnBagInfoChanged();
        MessageBox.ShowDialog(string.Format(Word.PropSellResult, sellitem.modify), MessageBox.StyleEnum.OK, null);
        _data.count -= CurrentCount;
        CurrentCount = Mathf.Min(_data.count, CurrentCount);
    }

    /// <summary>
    /// Ignored in sell mode. Only jewel is copied from the reply, and the bought amount is added to
    /// the stored count.
    /// </summary>
    protected override void onBuyItems(JsonObject json)
    {
        if (!IsBuy)
        {
            return;
        }
        S_BuyItem buyitem = JsonConvert.DeserializeObject<S_BuyItem>(json.ToString());

        Global.Instance.PlayerInfo.jewel = buyitem.jewel;
        Global.Instance.OnPlayerInfoChanged();
        Global.Instance.BagInfo = buyitem.bag;
        Global.Instance.OnBagInfoChanged();
        MessageBox.ShowDialog(Word.PropBuyResult, MessageBox.StyleEnum.OK, null);
        _data.count += CurrentCount;
    }

    /// <summary>
    /// Shows a message only for error replies, using the bag's shared code mapping;
    /// OnBuyItemCallBack does the same for buys.
    /// </summary>
    protected override void OnSellItemCallBack(JsonObject json)
    {
        if (Convert.ToBoolean(json["error"]))
        {
            ServerErrorCode code = (ServerErrorCode)Convert.ToInt32(json["code"]);
            Bag.ShowErrorMessage(code, json);
        }
    }

    protected override void OnBuyItemCallBack(JsonObject json)
    {
        if (Convert.ToBoolean(json["error"]))
        {
            ServerErrorCode code = (ServerErrorCode)Convert.ToInt32(json["code"]);
            Bag.ShowErrorMessage(code, json);
        }
    }
    #endregion

    /// <summary>
    /// IDialog close path; it behaves exactly like the close button.
    /// </summary>
    public void Close()
    {
        OnCloseButtonClicked();
    }
}
