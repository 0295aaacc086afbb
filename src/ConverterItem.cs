/*
 * Fills one exchange-list entry from an S_ExchangeConfigItem and, on click, hands that item to the
 * nearest parent Converter's OnClickItem.
 */
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.UI;


public class ConverterItem : MonoBehaviour
{
    public Text FlagText;

    public Image IconImage;

    public Text ConvertButtonText;

    S_ExchangeConfigItem _data;

    public void SetData(S_ExchangeConfigItem data)
    {
        _data = data;

        FlagText.text = string.Format("{0}元话费", _data.count.ToString());

        // Button text is count times 100, e.g. count 5 gives "5元话费" and "500兑换".
        ConvertButtonText.text = string.Format("{0}兑换", _data.count*100);

        // Type 0 picks between two fixed sprites by whether Id is 0, type 1 uses Id as the sprite
        // id, and any other type uses the configured TelephoneFare sprite.
        if(data.type==0) // items
        {
            if(data.Id==0)
            {
                IconImage.sprite = ResourcesManager.LoadPropsSprite(1001);
            }else
            {
                IconImage.sprite = ResourcesManager.LoadPropsSprite(1000);
            }
        }else if(data.type==1)
        {
            IconImage.sprite = ResourcesManager.LoadPropsSprite(data.Id);
        }else //telephone fare
        {
            IconImage.sprite = ResourcesManager.LoadPropsSprite(ConfigManager.GameConfig.TelephoneFare);
        }
    }

    public void OnClick()
    {
        VisualTreeHelper.FindParent<Converter>(transform).GetComponent<Converter>().OnClickItem(_data);
    }
}
