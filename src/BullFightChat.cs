/*
 * Runs a bull-fight chat panel. ShowHistory fills the history text with rich-text lines and then
 * starts SetMiniGamePhrase, which downloads the preset phrases into the dropdown. Sending passes
 * the dropdown's current caption to BullFight.Instance.Talk and then closes the panel. Closing
 * despawns the panel and clears the options, so the next ShowHistory adds a fresh set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Networking;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

public class BullFightChat : MonoBehaviour
{
    public Text ChatHistory;
    public Dropdown DropdownList;

    public BullFightChat()
    {
    }

    public void OnSendButtonClicked()
    {
        BullFight.Instance.Talk(this.DropdownList.captionText.text);
        this.OnCloseButtonClicked();
    }

    private IEnumerator SetMiniGamePhrase()
    {
        UnityWebRequest request = UnityWebRequest.Get(ConfigManager.GameConfig.MiniGamePhraseURL);
        yield return request.SendWebRequest();
        // 0xc8 is HTTP 200. On any other code, the dropdown is filled from the phrases already
        // held in Global.Instance.MiniGamePhrase.
        if (request.responseCode == 0xc8L)
        {
            PhraseConfig config = JsonConvert.DeserializeObject<PhraseConfig>(request.downloadHandler.text);
            Global.Instance.MiniGamePhrase = config.phrase;
        }
        List<Dropdown.OptionData> datas = new List<Dropdown.OptionData>();
        for (int i = 0; i < Global.Instance.MiniGamePhrase.Count; i++)
        {
            datas.Add(new Dropdown.OptionData(Global.Instance.MiniGamePhrase[i]));
        }
        this.DropdownList.AddOptions(datas);
    }

    public void OnCloseButtonClicked()
    {
        BullFightFactory.Instance.DeSpwan(base.transform);
        this.DropdownList.ClearOptions();
    }

    public void ShowHistory(List<S_BullFightChat> history)
    {
        string finaltext = string.Empty;
        // Reverses a copy, so the caller's list keeps its order.
        List<S_BullFightChat> tempHistory = new List<S_BullFightChat>(history);
        tempHistory.Reverse();
        foreach (S_BullFightChat chat in tempHistory)
        {
            finaltext = finaltext + string.Format("<color=red>[V{0}]</color><color=blue>{1}:</color>{2}\n", chat.player.vip,chat.player.nickName, chat.massage);
        }
        this.ChatHistory.text = finaltext;
        // The phrase download starts only from here, so the dropdown fills after the history text
        // is already set.
        base.StartCoroutine(this.SetMiniGamePhrase());
    }
}
