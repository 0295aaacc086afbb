/*
 * Rule dialog with three tabs. OnCreate downloads the rule JSON from the configured URL. When the
 * download has no error, the rules are parsed and tab 0 is selected. SelectedIndex then puts the
 * chosen rule text in ContentText and marks its button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Newtonsoft.Json;
using System.Collections.Generic;

public class GrandCompetitiveRule : DialogBase 
{
	public Text ContentText;
	public List<Image> ButtonImages;

	public Sprite SelectedSprite;
	public Sprite NormalSprite;
	private S_GrandCompetitiveRule _rules;
	public ScrollRect rect;

	/// <summary>
	/// -1 means no tab is selected, so the first assignment of 0 counts as a change; OnDispose sets
	/// it back to -1 for the next opening.
	/// </summary>
	private int _selectedIndex = -1;

	public void OnCloseButtonClicked() 
	{
		DialogFactory.Instance.DeSpwan(transform);
	}

	protected override void OnCreate ()
	{
		StartCoroutine(GetRuleData());
		ContentText.text = string.Empty;
	}

	protected override void OnDispose ()
	{
		_rules = null;
		_selectedIndex = -1;
		ContentText.text = string.Empty;
	}

	public int SelectedIndex
	{
		get
		{
			return _selectedIndex;
		}
		set
		{
			if (_selectedIndex != value)
			{
				_selectedIndex = value;

				// Before the rules arrive, only the buttons change and the text stays empty.
				if (_rules!=null)
				{
					switch (value)
					{
					case 0:
						ContentText.text = _rules.JoinInRule;
						break;
					case 1:
						ContentText.text = _rules.PlayRule;
						break;
					case 2:
						ContentText.text = _rules.RewardRule;
						break;
					default:
						break;
					}
				}

				foreach(var item in ButtonImages)
				{
					item.sprite = NormalSprite;
				}

				// The index must be within ButtonImages, or this line throws.
				ButtonImages[value].sprite = SelectedSprite;
			}
		}
	}

	public IEnumerator GetRuleData()
	{
        WWW www = new WWW(ConfigManager.GameConfig.GrandCompetitiveRuleURL);

		yield return www;

		if (string.IsNullOrEmpty(www.error))
		{
			_rules = JsonConvert.DeserializeObject<S_GrandCompetitiveRule>(www.text);

			SelectedIndex = 0;
		}
	}

	public void OnRuleButtonClicked(int index)
	{
		SelectedIndex = index;
		// A vertical scrollbar value of 1 is the top, so each tab opens at its start.
		rect.verticalScrollbar.value = 1f;
	}


}
