/*
 * A banker queue dialog. SetData fills the scroller with the queued players, stores the player's
 * money, and shows either the join controls or the leave button. The slider sets how much money to
 * bring as a fraction of that stored amount, and the join button sends this amount to
 * SlotMachineControl.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EnhancedUI;
public class SlotBankerQueue : DialogBase {
	public Text MoneyText;
	private long _selfMoney = 0;
	private long _bringMoney = 0;
	public GameObject LeaveBankerButton;
	public GameObject BankerParts;
	private List<S_BullFightRoleInfo> _roles;
	public Text DetailText;
	public EnhancedScroller ListBox;
	protected override void OnCreate ()
	{
		
	}

	protected override void OnDispose ()
	{

	}

	private const float ITEM_Hight = 83f;

	public void On2BeBankerButtonClicked() {
		SlotMachineControl.Instance.Want2BeBanker(this._bringMoney);
		Utility.ReportPlayerBehaviorNew (BehaviorType.TouchBeBanker, Global.Instance.PlayerInfo);
	}

	public void SetData(S_SlotBankerQueueInfo bankerInfo,long money,bool isInQueue) {
		this.ListBox.Refresh(Utility.ToObjects<S_BullFightRoleInfo>(bankerInfo.bankerQueue), ITEM_Hight);
		this._selfMoney = money;
		this.BankerParts.SetActive (!isInQueue);
		this.LeaveBankerButton.SetActive (isInQueue);
		this.DetailText.text = string.Format (Word.SlotBankerQueueDetail,
			                              Utility.ConvertNumber2String (bankerInfo.bankerMoney),
			                              Utility.ConvertNumber2String (bankerInfo.offBankerMoney));
		if (!isInQueue) {
			Utility.ReportPlayerBehaviorNew (BehaviorType.ShowBeBankerDialog, Global.Instance.PlayerInfo);
		}
	}

	public void OnSliderValueChanged(float value) {
		// The cast truncates toward zero: selfMoney 1000000 at 0.25 gives 250000. Until the slider
		// moves, the amount stays 0 or keeps its last value, because SetData does not reset it.
		this._bringMoney = (long)(this._selfMoney * value);
		this.MoneyText.text = BullFightUtility.ConvertNumber2String (this._bringMoney);
	}

	public void LeaveBanker() {
		SlotMachineControl.Instance.LeaveBankerQueue();
	}
}
