/*
 * Rule dialog that, when created, downloads the rule text from the configured path with a WWW
 * coroutine and shows it; the close button closes the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompetitiveRule : DialogBase
{
    public Text RuleText;

    protected override void OnCreate()
    {
        StartCoroutine(LoadRuleStream());
    }

    private IEnumerator LoadRuleStream()
    {
        WWW www = new WWW(ConfigManager.GameConfig.KSCompetitiveRulePath);
        yield return www;

        // On a download error, the label is left unchanged.
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }

        Debug.Log(www.text);
        RuleText.text = www.text.ToString();
    }

    protected override void OnDispose()
    {
    }

    public void OnCloseButtonClicked()
    {
        Close();
    }
}
