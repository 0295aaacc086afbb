/*
 * Shows the chat panel. ShowHistory renders the messages newest first into one rich-text label,
 * then starts a coroutine that fills the dropdown with preset phrases. Sending passes the dropdown
 * caption to SlotMachineControl.Chat as a phrase and closes the panel. Closing returns the panel
 * to SlotMachineFactory and empties the dropdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class SlotMachineChat : MonoBehaviour {
    public Text ChatHistory;
    public Dropdown DropdownList;

    public void OnSendButtonClicked(){
        if((SlotMachineControl.Instance != null)) {
            SlotMachineControl.Instance.Chat(DropdownList.captionText.text,true);
        }
        OnCloseButtonClicked();
    }

    public void OnCloseButtonClicked() {
        SlotMachineFactory.Instance.DeSpwan(transform);
        // Options are cleared on close because AddOptions appends, so the next ShowHistory fills
        // an empty list.
        DropdownList.ClearOptions();
    }

    IEnumerator SetMiniGamePhrase() {
        UnityWebRequest request = UnityWebRequest.Get(ConfigManager.GameConfig.MiniGamePhraseURL);
        yield return request.SendWebRequest();
        // Any other status keeps the phrases Global.Instance already holds, and the dropdown is
        // still filled from that earlier list.
        if(request.responseCode == 200) {
            PhraseConfig config  = JsonConvert.DeserializeObject<PhraseConfig>(request.downloadHandler.text) as PhraseConfig;
            Global.Instance.MiniGamePhrase = config.phrase;
        }
        List<Dropdown.OptionData> data = new List<Dropdown.OptionData>();
        for(int i = 0; i < Global.Instance.MiniGamePhrase.Count;i++) {
            data.Add(new Dropdown.OptionData(Global.Instance.MiniGamePhrase[i]));
        }
        DropdownList.AddOptions(data);
    }

    public void ShowHistory(List<S_BullFightChat> history) {
        string content = string.Empty;
        // Reversing a copy leaves the caller's list in its original order.
        var history2 = new List<S_BullFightChat>(history);
        history2.Reverse();
        foreach (var item in history2)
        {
            content += string.Format("\n<color=red>[V{0}]</color><color=green>{1}:</color>{2}", item.player.vip, item.player.nickName, item.massage);

        }
        ChatHistory.text = content;

        StartCoroutine(SetMiniGamePhrase());
    }
}
