/*
 * Shows a scrolling list of role entries and a count line built from CountFormat. Closing resets
 * the list and the text and then calls DeSpwan; subclasses can override DeSpwan and CountFormat to
 * use another factory or format.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using EnhancedUI;


public class NoSeatPlayers : MonoBehaviour
{
	public EnhancedScroller ListBox;
	public Text AcountText;

	public void SetData(List<S_BullFightRoleInfo> roles, int userCount)
	{
		ListBox.Refresh (roles.ToObjects(),ConfigManager.GameConfig.BullFightItemHgiht);
		AcountText.text = string.Format(CountFormat, userCount);
	}

	protected virtual string CountFormat
	{
		get { return Word.BULL_NOSEAT_PLAYER_COUNT; }
	}

	public void OnCloseButtonClicked()
	{
		ListBox.Reset ();
		AcountText.text = string.Empty;
		DeSpwan ();
	}

	protected virtual void DeSpwan()
	{
		BullFightFactory.Instance.DeSpwan (transform);
	}
}
