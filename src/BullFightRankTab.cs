/*
 * A rank tab whose IsSelected setter stores the flag and swaps both the background and the label
 * image between their normal and highlighted sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class BullFightRankTab : MonoBehaviour
{
	public Image BackgroundImage;
	public Image WordImage;

	public Sprite NormalSprite;
	public Sprite HighLightSprite;
	public Sprite WordNormalSprite;
	public Sprite WordHighLightSprite;

	bool _isSelected;

	public bool IsSelected 
	{
		get
		{
			return this._isSelected;
		}
		set 
		{
			this._isSelected = value;
			this.BackgroundImage.sprite = value ? HighLightSprite : NormalSprite;
			this.WordImage.sprite = value ? WordHighLightSprite :WordNormalSprite;
		}
	}
}
