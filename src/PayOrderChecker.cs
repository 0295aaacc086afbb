using Payment;
using UnityEngine;

/// <summary>
/// On entering the main page, looks for a pay order left pending (PlayerPrefs PayOrderID, e.g.
/// when the game was closed during a payment) and asks the payment service about it: a paid order
/// is reported to the game server, which grants the goods; an unpaid one is dropped.
/// </summary>
public class PayOrderChecker : WorldBehaviour
{
    public static PayOrderChecker Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void Check()
    {
        string orderID = Global.Instance.PayOrderID;
        if (string.IsNullOrEmpty(orderID))
        {
            return;
        }
        PayResult result = PaymentService.Query(orderID);
        if (result.IsPaid)
        {
            PlayerAuthOrder(orderID, Global.Instance.PayGoodID, Global.Instance.PayGoodPrice);
        }
        Global.Instance.PayOrderID = string.Empty;
        Global.Instance.IsPayProcessClose = true;
    }
}
