/*
 * Shows the bull-fight rules text. The text is downloaded once and held in a static string shared
 * by all instances, and Show is a coroutine the caller must start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BullFightRule : MonoBehaviour
{
	private static string RuleString = null;

	public Text RuleText;

	public void OnCloseButtonClicked()
	{
		BullFightFactory.Instance.DeSpwan (transform);
	}

	public IEnumerator Show()
	{
		if (RuleString == null) {

			WWW www = new WWW (ConfigManager.GameConfig.BullFightRuleURL);
			yield return www;

			// After a failed download RuleString stays null, so the text is set to null and the
			// next Show tries again.
			if (string.IsNullOrEmpty (www.error)) {
				RuleString = www.text;
				Debug.Log (RuleString);
			}

		}
		RuleText.text = RuleString;
	}

}
