/*
 * Trend label whose write-only Face property maps a hand-type key to a Word string and a style.
 * Every key except "none" first gets the special sprite and text colour. The switch then sets the
 * text, and two keys override that style.
 */
using UnityEngine;
using UnityEngine.UI;

public class RBTrendFace : MonoBehaviour {
    public Image FaceBackground;
    public Text FaceText;
    public Color NormalTextColor;
    public Color SpecialTextColor;
    public Sprite NormalSprite;
    public Sprite SpecialSprite;
    public Sprite TransParentSprite;

    public string Face
    {
        set
        {
            // For example, "pairs" gets SpecialSprite, while "none" gets NormalSprite.
            FaceBackground.sprite = value == "none" ? NormalSprite : SpecialSprite;
            FaceText.color = value == "none" ? NormalTextColor : SpecialTextColor;   
            switch (value)
            {
                case "AAA":
                    FaceText.text = Word.RBWAR_AAA;
                    break;
                case "flower":
                    FaceText.text = Word.RBWAR_flower;
                    break;
                case "flush":
                    FaceText.text = Word.RBWar_flush;
                    break;
                case "leopard":
                    FaceText.text = Word.RBWar_leopard;
                    break;
                case "none":
                    FaceText.text = Word.RBWar_none;
                    break;
                case "pairs":
                    FaceText.text = Word.RBWar_pairs;
                    break;
                case "special":
                    FaceText.text = Word.RBWar_special;
                    break;
                case "straight":
                    FaceText.text = Word.RBWar_straight;
                    break;
                // "invisiable" hides the face completely, with a transparent background and empty
                // text.
                case "invisiable":
                    FaceBackground.sprite = TransParentSprite;
                    FaceText.text = string.Empty;
                    break;
                // "pairss" shows the same text as "pairs" but restores the normal style that was
                // replaced above.
                case "pairss":
                    FaceText.text = Word.RBWar_pairs;
                    FaceBackground.sprite = NormalSprite;
                    FaceText.color = NormalTextColor;
                    break;
                // An unknown key gets the special style but keeps the previous text.
                default:
                    break;
            }
        }
    }
}
