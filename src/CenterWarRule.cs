/*
 * A dialog that downloads the center-war rules each time it is created and shows them. After a
 * download error the text keeps its previous value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class CenterWarRule : DialogBase
{
    public Text RuleText;

    protected override void OnCreate()
    {
        StartCoroutine(FetchRule());
    }


    IEnumerator FetchRule()
    {
        WWW www = new WWW(ConfigManager.GameConfig.CenterWarRulePath);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            RuleText.text = www.text;
        }
    }

    protected override void OnDispose()
    {
    }
}
