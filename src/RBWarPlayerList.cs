using System.Collections.Generic;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The red-black war list of players without a seat.
/// </summary>
public class RBWarPlayerList : MonoBehaviour {
	public EnhancedScroller ListBox;
	public Text AcountText;

	public float ITEM_HEIGHT = 80f;

	/// <summary>
	/// Rows come from roles; the count text shows userCount, which may be larger.
	/// </summary>
	public void SetData(List<S_BullFightRoleInfo> roles, int userCount) {
		ListBox.Refresh(roles.ToObjects(), ITEM_HEIGHT);
		AcountText.text = string.Format(Word.BULL_NOSEAT_PLAYER_COUNT, userCount);
	}

	public void OnCloseButtonClicked() {
		ListBox.Reset();
		AcountText.text = string.Empty;
		RBWarFactory.Instance.DeSpwan(transform);
	}
}
