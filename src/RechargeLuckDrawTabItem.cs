/*
 * Switches a tab's sprite, text colour and shadow colour between a normal look and a selected look
 * whenever IsSelected is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RechargeLuckDrawTabItem : MonoBehaviour
{
    public Image TabImage;
    public Sprite NormalSpite;
    public Sprite SelectedSprite;

    public Text DisplayText;
    public Shadow DisplayOutline;

    public Color SelectedOutlineColor;
    public Color NormalOutlineColor;

    public Color NormalTextColor;
    public Color SelectedTextColor;

    //只进行UI控制，不参与任何逻辑
    private bool _isSelected;
    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }
        // Every assignment reapplies all three visuals, even when the value is unchanged, so the
        // look always matches the last value set.
        set
        {
            _isSelected = value;

            TabImage.sprite = value ? SelectedSprite : NormalSpite;
            DisplayText.color = value ? SelectedTextColor : NormalTextColor;
            DisplayOutline.effectColor = value ? SelectedOutlineColor : NormalOutlineColor;
        }
    }
}
