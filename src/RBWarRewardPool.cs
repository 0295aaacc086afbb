// Missing own class, written from its callers: the red-black war reward pool label.
using UnityEngine;
using UnityEngine.UI;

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
