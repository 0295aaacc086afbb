using UnityEngine;

/// <summary>
/// The red-black war menu button that folds out rank, rules and more.
/// </summary>
public class RBWarExpandButton : MonoBehaviour {
	public GameObject ExpandPanel;

	private bool _isExpand;
	public bool IsExpand {
		set {
			_isExpand = value;
			ExpandPanel.SetActive(value);
		}
	}

	public void OnClick() {
		IsExpand = !_isExpand;
	}
}
