/*
 * Shows one gift row with its sprite, owned count and price, and an amount field that the plus and
 * minus buttons keep between 1 and the owned count. The sell button passes the amount to the
 * dialog through Pawn.Instance.
 */
using UnityEngine;
using EnhancedUI;
using UnityEngine.UI;
using System;

public class PawnItem : ListItemBase
{

    public Image GiftImage;
    public Text CountText;
    public Text PriceText;
    public InputField AccountInput;
    private S_PawnItem _itemData = null;

    public override void SetData(System.Object objectData)
    {
        base.SetData(objectData);
        _itemData = objectData as S_PawnItem;

        // The sprite is loaded from Resources under the Gift folder by gift id.
        GiftImage.sprite = Resources.Load<Sprite>(string.Format("Gift/{0}", _itemData.id));
        CountText.text = _itemData.count.ToString();
        PriceText.text = _itemData.price.ToString();
        // Every fill resets the amount to 1.
        AccountInput.text = "1";
    }

    public void OnPawnClick()
    {
        Pawn.Instance.PawnGift(_itemData, System.Convert.ToInt32(AccountInput.text));

    }

    public void OnIncreaseButtonClicked() {
        int selectedValue = System.Convert.ToInt32(AccountInput.text);
        selectedValue++;
        // Clamped after stepping, so with count 5 an amount of 5 stays 5 on increase and an amount
        // of 1 stays 1 on decrease.
        selectedValue = Mathf.Clamp(selectedValue, 1, _itemData.count);
        AccountInput.text = selectedValue.ToString();
    }

    public void OnDecreaseButtonClicked() {
        int selectedValue = System.Convert.ToInt32(AccountInput.text);
        selectedValue--;
        selectedValue = Mathf.Clamp(selectedValue, 1, _itemData.count);
        AccountInput.text = selectedValue.ToString();
    }
}
