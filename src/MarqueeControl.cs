/*
 * Animates a chase of lit cells around a ring of 28 MarqueeItems, keeping a tail of up to five
 * lit, and stops on a target cell. Display is a coroutine the caller must start. It also starts
 * PlaySound alongside, which follows its own fixed timeline. IsDark applies to every item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MarqueeControl : MonoBehaviour {

	public List<MarqueeItem> MarqueeItems;
	private const int ItemsCount = 28;
	/// <summary>
	/// Three full laps of 28 are added to every run, so the chase always circles before it stops.
	/// </summary>
	private const int AnimationItemsCount = 84;
	private const float SlotBeginSoundTime = 1.6f;
	private const float SlotEndSoundTime = 1.3f;
	private const float SlotFastSoundTime = 0.3f;

	private const int SlotFastRoundTimes = 3;

	private const float LastItemDelayTime = 0.1f;
	private const int BeginItemCount = 6;
	private const int EndItemCount = 6;
	private const int LightItemCount = 5;
	private const float AMoveTime = 0.26666668f;
	private const float BMoveTime = 0.21666665f;
	private const float MiddleMoveTime = 0.90000004f;
	private int count = 0;

	public bool _isDark;

    private List<MarqueeItem> _lightItemStack = new List<MarqueeItem>();

    public IEnumerator Display(int start, int end) {
        this._lightItemStack.Clear();
		 StartCoroutine (PlaySound ());
		//这里是转的动画数量
		int space = CalculateSpace(start,end) + AnimationItemsCount;
		//第一个格子，在转的最开始需要点亮
        this.AddItem2Stack(this.MarqueeItems [start]);
		// Example: start 5 and end 8 give space 3 + 84 = 87. The loop lights cells up to (5+86)%28
		// = 7, and DisplayEnd receives (5+87)%28 = 8, the end cell.
		for (int i = 1; i < space; i++) {
			//当前拥有高亮的格子index
			int currentIndex = (start + i) % ItemsCount;
			//高亮当前格子
			//将当前格子加入堆栈
            this.AddItem2Stack(this.MarqueeItems [currentIndex]);

			float delay = 0;

			// The first five steps and the last six use fixed delays. The middle steps number
			// space - 12 and share MiddleMoveTime, so they total about 0.9 s, and a whole run
			// lasts about 3.6 s for any distance.
			if (i < BeginItemCount) {
				delay = AMoveTime;
			}
			else if (i >= space - EndItemCount && i < space) {
				delay = BMoveTime;
			} else {
				delay = MiddleMoveTime / (space - BeginItemCount - EndItemCount);
			}
			yield return new WaitForSeconds (delay);
		}
		yield return new WaitForSeconds (LastItemDelayTime);
		this.DisplayEnd((start + space) % ItemsCount);
	}

	public void Test() {
		this.AddItem2Stack(this.MarqueeItems[count++]);
	}

	public int CalculateSpace(int start, int end) {
		
		int currentIndex = start;
		// Steps forward from start until end is reached, so end equal to start returns 28. It
		// returns 0 only when end is not a valid index. Example: start 26 and end 1 return 3.
		for (int i = 1; i <= ItemsCount; i++) {
			currentIndex = (currentIndex + 1) % ItemsCount;
			if (currentIndex == end) {
				return i;
			}
		}
	
		return 0;
	}

	public Vector3 GetItemPosition(int index) {
		return this.MarqueeItems [index].transform.position;
	}

	public void ShowFlahsFrame(int index) {
		StartCoroutine (this.MarqueeItems [index].ShowFlashFrame ());
	}

	public void LightFirstReward(int index) {
		this.MarqueeItems [index].IsHighLight = true;
	}
	private IEnumerator PlaySound()
	{

		SoundControler.Instance.PlaySound (SoundTypeEnum.Slot_Begin);
		yield return new WaitForSeconds (SlotBeginSoundTime);

		for (int i = 0; i < SlotFastRoundTimes; i++) {
			SoundControler.Instance.PlaySound (SoundTypeEnum.Slot_Fast);
			yield return new WaitForSeconds (SlotFastSoundTime);
		}

		SoundControler.Instance.PlaySound (SoundTypeEnum.Slot_Slowdown);

		yield return new WaitForSeconds (SlotEndSoundTime);
		yield return new WaitForSeconds (LastItemDelayTime);
		SoundControler.Instance.PlaySound (SoundTypeEnum.Slot_End);
	}

	public bool IsDark {
		get {
			return this._isDark;
		}
		set {
			this._isDark = value;
			foreach (var item in MarqueeItems) {
				item.IsDark = value;
			}
		}
	}

  /// <summary>
  /// The newest cell goes to the front. Once six cells are held, the oldest is unlit and dropped,
  /// which leaves a five-cell tail.
  /// </summary>
  private void AddItem2Stack(MarqueeItem item)
  {
            item.IsHighLight = true;
            _lightItemStack.Insert(0, item);
            if (this._lightItemStack.Count > LightItemCount)
            {
                this._lightItemStack[this._lightItemStack.Count - 1].IsHighLight = false;
                this._lightItemStack.RemoveAt(this._lightItemStack.Count - 1);
            }
  }
  private void DisplayEnd(int index)
  {
	   foreach (var item in this._lightItemStack) {
			item.IsHighLight = false;
	   }

	   this.MarqueeItems [index].IsHighLight = true;
	   this._lightItemStack.Clear ();
  }
}
