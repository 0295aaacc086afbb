/*
 * Panel for joining or leaving the banker queue. SetData fills the scroller with the queued roles,
 * stores the player's total money and shows either the join controls or the leave button. The
 * slider then picks the amount to bring, which the join button sends to BullFight.Instance.
 */
using UnityEngine.UI;
using EnhancedUI;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 上庄队列
/// </summary>
public class BankerQueue : MonoBehaviour {

    public Text MoneyText;//带入金额

    private long _selfMoney;//自身全部金额
    /// <summary>
    /// Set only by OnSliderValueChanged and not reset by SetData.
    /// </summary>
    private long _bringMoney;

    public GameObject LeaveBankerButton;//下庄按钮
    public GameObject BankerParts;
    List<S_BullFightRoleInfo> _roles;

    public EnhancedScroller ListBox;
    #region public method
    public void OnCloseButtonClicked()
    {
        BullFightFactory.Instance.DeSpwan(transform);
    }

    /// <summary>
    /// 上庄按钮点击
    /// </summary>
    public void On2BeBankerButtonClicked()
    {
        //通知上庄
        BullFight.Instance.Want2BeBanker(this._bringMoney);
        Utility.ReportPlayerBehaviorNew(33, Global.Instance.PlayerInfo);
    }

    #endregion
    public void SetData(List<S_BullFightRoleInfo> roles,long money,bool isInQueue)
    {
        this.ListBox.Refresh(Utility.ToObjects(roles), ConfigManager.GameConfig.BullFightItemHgiht);
        _selfMoney = money;

        BankerParts.SetActive(isInQueue == false);
        LeaveBankerButton.SetActive(isInQueue);

        if (!isInQueue)
        {
            Utility.ReportPlayerBehaviorNew(32, Global.Instance.PlayerInfo);
        }
    }

    public void OnSliderValueChanged(float value)
    {
        
        // The slider value scales total money: with _selfMoney 10000 and value 0.25, _bringMoney
        // is 2500, and the cast drops any fraction.
        this._bringMoney = (long)(_selfMoney * value);
        MoneyText.text = BullFightUtility.ConvertNumber2String(_bringMoney);
    }

    public void LeaveBanker()
    {
        BullFight.Instance.LeaveBankerQueue();
    }
}
