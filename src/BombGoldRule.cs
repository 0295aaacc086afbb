/*
 * Rule dialog that, on creation, shows the loading overlay and downloads a JSON document from the
 * configured rule path, keeping its "gold" and "bomb" texts. The index set through
 * SetSeletedItemIndex decides which text goes into Content when the response arrives, so it must
 * be set before the download finishes.
 */
using Newtonsoft.Json;
using SimpleJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class BombGoldRule : DialogBase
{

    public GameObject GoldFingerObject;

    public GameObject BombParkObject;

    public Text Content;
    public ScrollRect scrollRect;

    private string GoldFingerRule = string.Empty;

    private string BombParkRule = string.Empty;

    /// <summary>
    /// 0 selects the gold text; any other value selects the bomb text.
    /// </summary>
    private int index = 0;

    protected override void OnCreate()
    {
        this.IsShowCrazyLoading = true;
        StartCoroutine(LoadBombGoldRuleNew());
    }

    protected override void OnDispose()
    {
    }

    public void SetSeletedItemIndex(int _index)
    {
        index = _index;
    }

    private IEnumerator LoadBombGoldRuleNew()
    {
        UnityWebRequest request = UnityWebRequest.Get(ConfigManager.GameConfig.BombGoldRulePath);
        yield return request.Send();
        if (request.error != null)
        {
            yield break;
        }

        if (request.responseCode == 200)
        {
            var json = JsonConvert.DeserializeObject<JsonObject>(request.downloadHandler.text);
            GoldFingerRule = json["gold"].ToString();
            BombParkRule = json["bomb"].ToString();
            // index is read only here, so a later SetSeletedItemIndex call does not change the
            // text already shown.
            Content.text = index == 0 ? GoldFingerRule : BombParkRule;
            this.IsShowCrazyLoading = false;
        }
    }
}
