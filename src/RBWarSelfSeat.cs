/*
 * The local player's seat, with bet multiplier buttons that line up by index with Multis. Every
 * Money change copies the balance to Global.Instance.PlayerInfo and recomputes which buttons are
 * enabled, disabled and selected. If none ends up selected, it asks RBWarControler for the broken
 * safe pay.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class RBWarSelfSeat : RBWarSeat {
	private const long WAN = 10000;
	public long BetMoney { get; set; }

	public List<RBWarMultiButton> MultiButtons;
	public static readonly List<long> Multis = new List<long> {
		1000,
		WAN,
		100000,
		500000,
		1000000,
		10000000
	};

	private const int InvalidMultiIndex = -1; //默认无效倍数索引

	private int _selectedMultiIndex = InvalidMultiIndex;
	public override long Money
	{
		get{
			return base.Money;
		}set{
			base.Money = value;
			Global.Instance.PlayerInfo.money = value;
			this.UpdateMultiButtonState ();

			// After the refresh, no button is selected only when money is below 1000, the smallest
			// multiplier.
			if(this.CurrentMulti == 0)
			{
				RBWarControler.Instance.GetBrokenSafePay(true,true);//缺钱
			}
		}
	}
	public void OnMultiSelectedChanged(RBWarMultiButton button) {
		var index = MultiButtons.IndexOf (button);

		// An unaffordable click changes nothing, and the refresh then marks the remembered choice
		// Selected again.
		if(this.Money >= Multis[index])
		{
			this._selectedMultiIndex = index;
			button.CurrentState = RBWarMultiButton.StateEnum.Selected;
		}

		this.UpdateMultiButtonState ();
	}

	public void UpdateMultiButtonState() {
		var selectableIndex = InvalidMultiIndex;

		for (int i = 0; i < Multis.Count; i++) {
			
			if (this.CheckIsMultiIndexEnable(i)) {
				this.MultiButtons [i].CurrentState = RBWarMultiButton.StateEnum.Normal;

				// The last affordable index becomes the default. With money 200000, indexes 0 to 2
				// are affordable, so the default is index 2.
				if(!this.CheckIsMultiIndexEnable(i+1))
				{
					selectableIndex = i;
				}
			} else {
				this.MultiButtons [i].CurrentState = RBWarMultiButton.StateEnum.Disable;
			}
		}

		//最高倍数如果能押注，选择次高倍数
		if(selectableIndex == Multis.Count - 1)
		{
			selectableIndex--;
		}

		// A remembered choice wins while it is still affordable; otherwise the default is
		// selected. With money below 1000 both checks fail and nothing is selected.
		if (this.CheckIsMultiIndexEnable(this._selectedMultiIndex))
		{
			this.MultiButtons[this._selectedMultiIndex].CurrentState = RBWarMultiButton.StateEnum.Selected;
		}
		else if(this.CheckIsMultiIndexEnable(selectableIndex))
		{
			this.MultiButtons[selectableIndex].CurrentState = RBWarMultiButton.StateEnum.Selected;
		}
	}

	private bool CheckIsMultiIndexEnable(int index) {
		if (index == InvalidMultiIndex) {
			return false;
		}

		if (index >= Multis.Count) {
			return false;
		}

		if (Multis [index] > this.Money) {
			return false;
		}

		return true;
	}

	public bool IsMoneyEnough
	{
		get
		{
			return this.Money >= Multis [0];
		}
	}

	public long CurrentMulti {
		get {
			for (int i = 0; i < this.MultiButtons.Count; i++) {
				if (this.MultiButtons [i].CurrentState == RBWarMultiButton.StateEnum.Selected) {
					return Multis [i];
				}
			}
			return 0;
		}
	}

	public int CurrentIndex {
		get {
			for (int i = 0; i < this.MultiButtons.Count; i++) {
				if (this.MultiButtons [i].CurrentState == RBWarMultiButton.StateEnum.Selected) {
					return i;
				}
			}
			// Having no selection also returns 0, the same value as the first button.
			return 0;
		}
	}
}
