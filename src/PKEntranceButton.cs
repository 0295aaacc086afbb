/*
 * Toggles one room button between normal and selected looks: text color, text outline and
 * background sprite. PKEntrance clears every button and then sets the one that was clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PKEntranceButton : MonoBehaviour
{
    #region 控件
    public Text ContentText;
    public Color SelectedColor;
    public Image BackgroundImage;
    public Sprite NormalSprite;
    public Sprite SelectedSprite;
    #endregion

    private Color NormalColor = Color.white;

    private bool _isSelected;

    public bool IsSelected {
        get {
            return _isSelected;
        }
        set {
            _isSelected = value;
            // A selected button uses SelectedColor with no outline. An unselected one uses white
            // text with the outline on. ContentText needs an Outline component.
            ContentText.color = value ? SelectedColor : NormalColor;
            ContentText.GetComponent<Outline>().enabled = value ? false : true;
            BackgroundImage.sprite = value ? SelectedSprite : NormalSprite;
        }
    }

}
