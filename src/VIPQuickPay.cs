/*
 * A VIP quick-pay dialog whose button closes it, sets the shop tab to gold, and opens the shop
 * through the first dialog factory that applies: the lottery factory when the lottery is active,
 * then the bull-fight, lottery, dice, slot-machine, RB war and center war factories, or the
 * general dialog factory if none of these has an instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class VIPQuickPay : OfficialDialog {

    #region Unity Variable

    #endregion

    #region varible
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

    protected override void OnDispose()
    {

    }
    #endregion

    #region Unity OnclickEvent
    public void OnVIPPayButtonClicked()
    {
        // Closing first means the shop opens in place of this dialog rather than on top of it.
        Close();
        Global.Instance.Context = Global.ShopBarType.GOLD;
        // The order of these checks decides which factory owns the shop when more than one
        // instance exists.
        if (Lottery.IsActive)
        {
             LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.Shop);
        }
        else if (BullFightFactory.Instance != null)
        {
            BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.Shop);
        }
        else if (LotteryDialog.Instance != null)
        {
            LotteryDialog.Instance.Spwan(LotteryDialog.PrefabTypeEnum.Shop);
        }
        else if (DiceFactory.Instance != null)
        {
            DiceFactory.Instance.Spwan(DiceFactory.PrefabTypeEnum.Shop);
        }
        else if (SlotMachineFactory.Instance != null)
        {
            SlotMachineFactory.Instance.Spwan(SlotMachineFactory.PrefabTypeEnum.Shop);
        }
        else if (RBWarFactory.Instance != null)
        {
            RBWarFactory.Instance.Spwan(RBWarFactory.PrefabTypeEnum.Shop);
        }
        else if (CenterWarFactory.Instance != null)
        {
            CenterWarFactory.Instance.Spwan(CenterWarFactory.PrefabTypeEnum.Shop);
        }
        else
        {
            DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Shop);
        }

    }
    #endregion

    #region private
    #endregion
}
