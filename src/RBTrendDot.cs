/*
 * Trend marker whose write-only DotType property swaps the sprite: black, red, or a transparent
 * sprite for an invisible slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class RBTrendDot : MonoBehaviour {
    public Image DotImage;
    public Sprite RedSprite;
    public Sprite BlackSprite;
    public Sprite TransParentSprite;
    
    public DotTypeEnum DotType {
        set {
            switch (value) {
                case DotTypeEnum.Black:
                    DotImage.sprite = BlackSprite;
                    break;
                case DotTypeEnum.Red:
                    DotImage.sprite = RedSprite;
                    break;
                case DotTypeEnum.InVisiable:
                    DotImage.sprite = TransParentSprite;
                    break;
                // A value outside the enum leaves the current sprite unchanged.
                default:
                    break;
            }
        }
    }

    public enum DotTypeEnum {
        Black,
        Red,
        InVisiable
    }
}
