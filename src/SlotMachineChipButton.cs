/*
 * Swaps a chip's sprite and click handling to match its state. Normal shows the normal sprite and
 * accepts clicks, while Selected and Disable show their own sprites and turn the Button component
 * off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotMachineChipButton : MonoBehaviour {
    public enum StateEnum {
        Normal,
        Selected,
        Disable
    }

    public Sprite NormalSprite;
    public Sprite SelectedSprite;
    public Sprite DisableSprite;

    StateEnum _CurrentState;
    public StateEnum CurrentState {
        get {
            return _CurrentState;
        }
        set {
            _CurrentState = value;
            switch(value) {
                case StateEnum.Normal:
                    GetComponent<Image>().sprite = NormalSprite;
                    GetComponent<Button>().enabled = true;
                    break;
                case StateEnum.Disable:
                    GetComponent<Image>().sprite = DisableSprite;
                    // A disabled chip stops taking clicks until it returns to another state.
                    GetComponent<Button>().enabled = false;
                    break;
                case StateEnum.Selected:
                    GetComponent<Image>().sprite = SelectedSprite;
                    // A selected chip also stops taking clicks, so it cannot be clicked again
                    // until its state changes.
                    GetComponent<Button>().enabled = false;
                    break;
                default:
                    break;
            }
        }
    }
}
