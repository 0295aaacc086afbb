/*
 * Downloads the PVP rule text from the configured path when the dialog opens and shows it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PKRule : DialogBase
{
    #region 控件
    public Text RuleText;
    #endregion

    protected override void OnCreate()
    {
        StartCoroutine(GetRuleText());
    }

    protected override void OnDispose()
    {

    }

    private IEnumerator GetRuleText() {
        WWW www = new WWW(ConfigManager.GameConfig.PKCompetitiveRulePath);
        yield return www;
        // On a download error the error is logged and RuleText keeps its current text.
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error);
            yield break;
        }
        RuleText.text = www.text;
    }
}
