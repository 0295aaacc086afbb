/*
 * A quick-pay dialog for a gold package: SetData stores a payment offer and shows its gold and
 * price, and the pay button turns that stored offer into an S_TradeItem for the inherited
 * PayForProduct. SetData must run before the button is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldQuickPay : OfficialDialog
{
    #region Unity Variable
    public Text BottomGoldText;
    public Text PayText;
    #endregion
    #region varible
    private S_BorkenSafePayInfo _info;
    #endregion

    #region 事件
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// info must not be null, since its amounts are read right away.
    /// </summary>
    public void SetData(S_BorkenSafePayInfo info)
    {
        _info = info;

        BottomGoldText.text = info.goodAmount.ToString();
        PayText.text = info.payAmount.ToString();
    }
    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {

    }

    #endregion

    #region Unity OnclickEvent

    /// <summary>
    /// Does nothing until SetData has stored an offer. The trade's count is the gold amount and its
    /// pay is the price.
    /// </summary>
    public void OnQuickPayButtonClick()
    {
        if (_info != null)
        {

            S_TradeItem info = new S_TradeItem();
            info.id = _info.tradeId;
            info.type = _info.payType;
            info.count = _info.goodAmount;
            info.pay = _info.payAmount;
            PayForProduct(info,false,null);
        }
    }
    #endregion

    #region private
    #endregion
}
