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
		// Rows are built from the roles list, while the count text uses userCount, which may
		// differ from the number of rows.
		ListBox.Refresh (roles.ToObjects(),ConfigManager.GameConfig.BullFightItemHgiht);
		AcountText.text = string.Format(Word.BULL_NOSEAT_PLAYER_COUNT, userCount);
	}

	public void OnCloseButtonClicked()
	{
		// The scroller and count text are cleared before the dialog goes back to the pool.
		ListBox.Reset ();
		AcountText.text = string.Empty;
		BullFightFactory.Instance.DeSpwan (transform);
	}
}
