/*
 * A selectable price tile in an EnhancedUI list. The IsSelected setter swaps the background sprite
 * and outline color and writes the state back into the S_DailyPayItem, and SetData reads that
 * state again.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRechargePriceItem : EnhancedUI.ListItemBase
{
    public Text PriceText;
    public Image BackgroundImage;
    public Sprite NormalSprite;
    public Sprite HighLightSprite;
    public Outline TextOutLine;
    public Color NormalOutLineColor;
    public Color HighLightOutLineColor;
    private bool _isSelected = false;
    public S_DailyPayItem ItemData;   
    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            _isSelected = value;
            BackgroundImage.sprite = value ? HighLightSprite : NormalSprite;
            TextOutLine.effectColor = value ? HighLightOutLineColor : NormalOutLineColor;
            // Storing the flag in the data lets SetData restore the highlight when this tile is
            // given the same data again.
            ItemData.isSelected = value;
        }
    }

    public override void SetData(object objectData)
    {
        // objectData must be an S_DailyPayItem; any other type leaves ItemData null, and the next
        // line then throws.
        ItemData = objectData as S_DailyPayItem;
        PriceText.text = ItemData.name;
        if (ItemData.isSelected)
        {
            IsSelected = true;
            // ItemSelected is called whenever the tile becomes selected, whether from its data or
            // from a click.
            ItemSelected();
        }
        else
        {
            IsSelected = false;
        }
    }

    public void OnClicked()
    {
        IsSelected = true;
        ItemSelected();
    }
}
