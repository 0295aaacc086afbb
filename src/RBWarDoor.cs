using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One red-black war betting area (RBWarControler.Doors).
/// Shows the table total and the player's own stake, flashes and flags the winning side.
/// A click bets the selected size on this door (its index in RBWarControler.Doors).
/// </summary>
public class RBWarDoor : MonoBehaviour {
	public Button DoorButton;
	public Text SelfMultiText;
	public Text TotleMultiText;
	public GameObject WinFlag;
	public GameObject FlashLight;

	private const int FlashTimes = 3;

	public bool Interactable {
		set {
			DoorButton.interactable = value;
		}
	}

	public bool IsWinFlagVisiable {
		set {
			WinFlag.SetActive(value);
		}
	}

	private long _selfMulti;
	public long SelfMulti {
		get {
			return _selfMulti;
		}
		set {
			_selfMulti = value;
			SelfMultiText.text = value > 0 ? Utility.ConvertNumber2String(value) : string.Empty;
		}
	}

	public long TotleMulti {
		set {
			TotleMultiText.text = value > 0 ? Utility.ConvertNumber2String(value) : string.Empty;
		}
	}

	private List<long> _selfMultiOnStage;
	/// <summary>
	/// Chips of each size (RBWarSelfSeat.Multis order) the player bet since the last cache push.
	/// Setting null clears it; the next read starts a fresh all-zero list.
	/// </summary>
	public List<long> SelfMultiOnStage {
		get {
			if (_selfMultiOnStage == null) {
				_selfMultiOnStage = new List<long>();
				for (int i = 0; i < RBWarSelfSeat.Multis.Count; i++) {
					_selfMultiOnStage.Add(0);
				}
			}
			return _selfMultiOnStage;
		}
		set {
			_selfMultiOnStage = value;
		}
	}

	public void Restart() {
		SelfMulti = 0;
		TotleMulti = 0;
		SelfMultiOnStage = null;
		IsWinFlagVisiable = false;
		FlashLight.SetActive(false);
	}

	/// <summary>
	/// Blinks three times, 0.3 s on and 0.3 s off.
	/// </summary>
	public IEnumerator ShowFlash() {
		for (int i = 0; i < FlashTimes; i++) {
			FlashLight.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			FlashLight.SetActive(false);
			yield return new WaitForSeconds(0.3f);
		}
	}

	public void OnClick() {
		RBWarControler.Instance.OnMultiAreaClicked(RBWarControler.Instance.Doors.IndexOf(this));
	}
}
