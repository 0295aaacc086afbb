/// <summary>
/// CenterWar Chat Dialog
/// </summary>
 
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Networking;
using Newtonsoft.Json;

/// <summary>
/// A dialog showing center-war chat history and a dropdown of preset phrases.
/// </summary>
public class CenterWarChat : DialogBase
{
    public Text ChatHistory;
    public Dropdown DropdownList;

    /// <summary>
    /// Phrases load each time the dialog is created, and OnDispose clears them so a reopened dialog
    /// does not stack a second copy.
    /// </summary>
    protected override void OnCreate()
    {
        StartCoroutine(SetMiniGamePhrase());
    }

    protected override void OnDispose()
    {
        DropdownList.ClearOptions();
    }

    public void OnSendButtonClicked()
    {
        // The selected caption is sent with the phrase flag set to true, and then the dialog
        // closes.
        CenterWarControler.Instance.Chat(DropdownList.captionText.text, true);
        Close();
    }

    IEnumerator SetMiniGamePhrase()
    {
        UnityWebRequest request = UnityWebRequest.Get(ConfigManager.GameConfig.MiniGamePhraseURL);
        yield return request.SendWebRequest();
        // On any code other than 200, the dropdown is filled from the phrases already in
        // Global.Instance.MiniGamePhrase.
        if (request.responseCode == 200)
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

    public void ShowHistory(List<S_BullFightChat> history)
    {
        string finaltext = string.Empty;
        // Reverses a copy, leaving the caller's list untouched. Each line wraps the VIP level, the
        // nickname and the message in their own colour tags.
        List<S_BullFightChat> tempHistory = new List<S_BullFightChat>(history);
        tempHistory.Reverse();

        foreach (S_BullFightChat chat in tempHistory)
        {
            finaltext = finaltext + string.Format("<color=#ff292c>[V{0}] </color> <color=#57ce29>{1}:</color> <color=#f2deb6>{2}</color>\n", chat.player.vip, chat.player.nickName, chat.massage);
        }
        this.ChatHistory.text = finaltext;
    }
}
