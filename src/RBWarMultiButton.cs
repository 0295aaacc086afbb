using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bet-size button of the red-black war (and bull-fight) self seat; its sprite and clickability
/// follow CurrentState.
/// </summary>
public class RBWarMultiButton : MonoBehaviour {
	public enum StateEnum {
		Normal,
		Selected,
		Disable
	}

	public Image ButtonImage;
	public Button ButtonControl;
	public Sprite NormalSprite;
	public Sprite SelectedSprite;
	public Sprite DisableSprite;

	private StateEnum _currentState;
	public StateEnum CurrentState {
		get {
			return _currentState;
		}
		set {
			_currentState = value;
			switch (value) {
			case StateEnum.Normal:
				ButtonImage.sprite = NormalSprite;
				break;
			case StateEnum.Selected:
				ButtonImage.sprite = SelectedSprite;
				break;
			case StateEnum.Disable:
				ButtonImage.sprite = DisableSprite;
				break;
			}
			ButtonControl.interactable = value != StateEnum.Disable;
		}
	}

	/// <summary>
	/// Hands the click to the self seat of whichever table is open.
	/// </summary>
	public void OnClick() {
		SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
		if (RBWarControler.Instance != null) {
			RBWarControler.Instance.SelfSeat.OnMultiSelectedChanged(this);
		} else if (BullFight.Instance != null) {
			BullFight.Instance.Self.OnMultiSelectedChanged(this);
		}
	}
}
