/*
 * Shows a lucky pay entry by writing its name into the price text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperLuckydrawRechargeItem : MonoBehaviour
{
    public Text PriceText;

    public void SetData(S_LuckyPayItem item)
    {
        PriceText.text = item.name;
    }
}
