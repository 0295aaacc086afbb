/*
 * Shows one VIP description line; Config only writes ConfigText.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipConfigItem : MonoBehaviour
{
    public Text ConfigText;

	public string Config {
		set {
			ConfigText.text = value;
		}
	}
}
