/*
 * Draws one row of the activity list: the title, a highlight for the selected state and a corner
 * flag. SetData receives an ActivityItemAdapter from the scroller, copies its title and restores
 * its selected state; OnClick plays a sound and reports the selection through the base list item.
 * The selected state is kept both on the row and on its data item, so a recycled row can restore
 * it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NewActivityItem : EnhancedUI.ListItemBase
{
	public Image FlagImage;

	public Image BackgroundImage;

	public Sprite HightLightSprite;

	public Sprite NormalSprite;

	public Sprite SurpriseSprite;

	public Sprite PanicBuyingSprite;

	public Sprite RecommendSprite;

	public ActivityItemAdapter ItemData;

	public Color NormalTextColor;

	public Color SelectedTextColor;

	public Outline TextOutline;

	public Text Title;

	private bool _isSelected;

	/// <summary>
	/// Setting this changes the background sprite, title color and outline together and writes the
	/// same value back to ItemData.
	/// </summary>
	public bool IsSelected
	{
		get
		{
			return _isSelected;
		}
		set
		{
			_isSelected = value;
			BackgroundImage.sprite = (value ? HightLightSprite : NormalSprite);
			ItemData.IsSelected = value;
			Title.color = (value ? SelectedTextColor : NormalTextColor);
			TextOutline.enabled = value;
		}
	}

	public override void SetData(object objectData)
	{
		ItemData = (objectData as ActivityItemAdapter);
		if (ItemData != null)
		{
			Title.text = ItemData.Title;
		}
		// A row built for an already selected item re-raises the selection, the same call a click
		// makes.
		IsSelected = ItemData.IsSelected;
		if (IsSelected)
		{
			ItemSelected();
		}
		// Flags 1, 2 and 3 choose the flag sprite; 0 and any other value hide the flag image.
		switch (ItemData.Flags)
		{
		case 0:
			FlagImage.gameObject.SetActive(false);
			break;
		case 1:
			FlagImage.sprite = SurpriseSprite;
			break;
		case 2:
			FlagImage.sprite = PanicBuyingSprite;
			break;
		case 3:
			FlagImage.sprite = RecommendSprite;
			break;
		default:
			FlagImage.gameObject.SetActive(false);
			break;
		}
	}

	public void OnClick()
	{
		SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
		ItemSelected();
	}
}
