using System;
using Payment;
using UnityEngine;

/// <summary>
/// Base of the dialogs that sell something for money (shop, quick pays, gift packs). A purchase
/// asks for the pay method (the PayWay dialog; AiPay directly when the version check's payFlag
/// set Global.IsSwitch2AiPay), then creates an order with the payment service and asks the player
/// to pay it. A paid order is reported to the game server (onPlayerAuthOrder), which grants the
/// goods; an unpaid one shows
/// Word.PayUnCompleted and grants nothing. The pending order is kept in Global (PlayerPrefs
/// PayOrderID, PayGoodID, PayGoodPrice) while the payment runs.
/// </summary>
public abstract class OfficialDialog : DialogBase
{
    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
    }

    /// <summary>
    /// isGift marks a gift pack; parent, when it is a Transform, is a dialog hidden for the
    /// purchase and shown again once the purchase is over.
    /// </summary>
    public void PayForProduct(S_TradeItem item, bool isGift = false, object parent = null)
    {
        if (item == null)
        {
            return;
        }
        if (Global.Instance.IsSwitch2AiPay)
        {
            Pay(item, PayWay.PayWayEnum.AiPay, parent);
            return;
        }
        // The player picks the pay method first; closing the picker (Invalide) makes no order. The
        // picker opens in the factory that holds this dialog: the dialog factory, or a side game's
        // own factory, which spawns a dialog from its pool and creates it.
        PayWay picker;
        if (DialogFactory.Instance != null && transform.parent == DialogFactory.Instance.transform)
        {
            picker = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.PayWay).GetComponent<PayWay>();
        }
        else
        {
            picker = transform.parent.GetComponent<PathologicalGames.SpawnPool>().Spawn("PayWay").GetComponent<PayWay>();
            picker.Create();
        }
        picker.SelectedPayWay = way => Pay(item, way, parent);
    }

    void Pay(S_TradeItem item, PayWay.PayWayEnum way, object parent)
    {
        Transform parentTransform = parent as Transform;
        if (way == PayWay.PayWayEnum.Invalide)
        {
            if (parentTransform != null)
            {
                parentTransform.gameObject.SetActive(true);
            }
            return;
        }
        PayOrder order = PaymentService.CreateOrder(item.id, item.pay, (int)way);
        Global.Instance.PayGoodID = item.id;
        Global.Instance.PayGoodPrice = item.pay;
        Global.Instance.PayOrderID = order.OrderID;
        Global.Instance.IsPayProcessClose = false;

        PayResult result = PaymentService.Pay(order);

        Global.Instance.PayOrderID = string.Empty;
        Global.Instance.IsPayProcessClose = true;
        if (result.IsPaid)
        {
            HasPay = true;
            PlayerAuthOrder(order.OrderID, item.id, item.pay);
        }
        else
        {
            Debug.Log(string.Format("order {0} of good {1} is not paid", order.OrderID, item.id));
            MessageBox.ShowDialog(Word.PayUnCompleted, MessageBox.StyleEnum.OK, null);
        }

        if (parentTransform != null)
        {
            parentTransform.gameObject.SetActive(true);
        }
    }

    public void PayForGift(S_TradeItem item, bool isGift, Transform parent)
    {
        PayForProduct(item, isGift, parent);
    }

    /// <summary>
    /// The diamond quick pay sells the product of GameConfig.IAPDiamonQuickProductID, written
    /// "jewel_{tradeId}_{price}_{count}".
    /// </summary>
    public void PayForDiamonQuickly()
    {
        string[] parts = ConfigManager.GameConfig.IAPDiamonQuickProductID.Split('_');
        S_TradeItem item = new S_TradeItem();
        item.type = 0;
        item.id = Convert.ToInt32(parts[1]);
        item.pay = Convert.ToSingle(parts[2]);
        item.count = Convert.ToInt32(parts[3]);
        PayForProduct(item, false, null);
    }
}
