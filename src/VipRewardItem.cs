/*
 * Fills one VIP reward icon and count. Id 0 counts as empty and only clears the text, and ids 215
 * to 219 load gift sprites 1 to 5. Other ids load prop sprites, and telephone fare gets its own
 * amount format.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipRewardItem : MonoBehaviour
{
	public Image RenderImage;
	public Text CounterText;
	public void SetData(S_BagItem item)
	{
        // 如果为空则跳过
		if (item.id == default(int))
		{
			CounterText.text = string.Empty;
			return;
		}
		Sprite propsSprite = null;
        if (item.id >= 215 && item.id <= 219)
		{
			propsSprite = ResourcesManager.LoadGiftSprite(item.id - 214);
		} else
		{
			propsSprite = ResourcesManager.LoadPropsSprite(item.id);
		} 
        if(propsSprite != null)
		{
			this.RenderImage.gameObject.SetActive(true);
			this.RenderImage.sprite = propsSprite;
		}
		if(item.id == ConfigManager.GameConfig.TelephoneFare)
		{
			CounterText.text = Utility.ConvertTelephoneFare2String(item.count);
		} else if(CounterText != null)
		{
			this.CounterText.text = item.count.ToString ();
		}
	}
}
