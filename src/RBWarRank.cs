using System;
using System.Collections.Generic;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The red-black war rank dialog.
/// One ranking page per type; a tab click asks the server for that type and the reply refills
/// this same dialog. Closing calls the close handler so the controller spawns a new one next time.
/// </summary>
public class RBWarRank : MonoBehaviour {
	public EnhancedScroller ListBox;
	public List<BullFightRankTab> RankTabs = new List<BullFightRankTab>();
	public Text EmptyText;

	public float ITEM_HEIGHT = 80f;

	private Action _closeHandler;

	public void SetData(List<S_RBWarRoleInfo> roles, int type, Action closeHandler) {
		_closeHandler = closeHandler;
		for (int i = 0; i < RankTabs.Count; i++) {
			RankTabs[i].IsSelected = i == type;
		}
		ListBox.Reset();
		ListBox.Refresh(roles.ToObjects(), ITEM_HEIGHT);
		EmptyText.text = roles.Count == 0 ? Word.BullFightNoRank : string.Empty;
	}

	public void OnRankTabClicked(int type) {
		RBWarControler.Instance.GetBlackRankList(type);
	}

	public void OnCloseButtonClicked() {
		ListBox.Reset();
		RBWarFactory.Instance.DeSpwan(transform);
		if (_closeHandler != null) {
			_closeHandler();
			_closeHandler = null;
		}
	}
}
