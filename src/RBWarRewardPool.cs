using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The red-black war reward pool label.
/// </summary>
public class RBWarRewardPool : MonoBehaviour {
	public Text NumberText;

	private long _number;
	public long Number {
		set {
			_number = value;
			NumberText.text = value.ToString();
		}
	}
}
