/*
 * Chat dialog. ShowHistory prints past messages newest first and starts a download of the phrase
 * list that fills the dropdown. Sending passes the selected phrase to RBWarControler, then the
 * dialog returns itself to the RBWarFactory pool.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class RBWarChatDialog : MonoBehaviour {

    public Text ChatHistory;
    public Dropdown DropdownList;
    

    public void OnSendButtonClicked() {
        if (RBWarControler.Instance != null) {
            // The caption text is the currently selected dropdown phrase.
            RBWarControler.Instance.Chat(DropdownList.captionText.text,true);
        }
        // The dialog closes even when no controller exists, and then nothing is sent.
        OnCloseButtonClicked();               
    }

    IEnumerator SetMiniGamePhrase()
    {
        UnityWebRequest request = UnityWebRequest.Get(ConfigManager.GameConfig.MiniGamePhraseURL);
        yield return request.SendWebRequest();

        // On any other status the phrases already stored in Global are kept, so the dropdown still
        // gets the last loaded list.
        if (request.responseCode == 200)
        {
          PhraseConfig webData= JsonConvert.DeserializeObject<PhraseConfig>(request.downloadHandler.text);
          Global.Instance.MiniGamePhrase = webData.phrase;
        }
        List<Dropdown.OptionData>  Datalist = new List<Dropdown.OptionData>();
        for (int i=0;i<Global.Instance.MiniGamePhrase.Count;i++)
     {
        Datalist.Add(new Dropdown.OptionData(Global.Instance.MiniGamePhrase[i]));
     }
        // AddOptions appends, so the existing options are cleared first.
        DropdownList.ClearOptions();
        DropdownList.AddOptions(Datalist);
    }

    public void OnCloseButtonClicked() {
        RBWarFactory.Instance.DeSpwan(transform);
    }

    public void ShowHistory(List<S_BullFightChat> history) {
        string content = string.Empty;
        // Reverses a copy so the caller's list keeps its order.
        var list = new List<S_BullFightChat>(history);
        list.Reverse();
        foreach (S_BullFightChat o in list) {
            // Rich-text tags colour the VIP level red and the nickname green; the message follows
            // in the default colour.
            content += string.Format("\n<color=red>[V{0}]</color><color=green>{1}:</color>{2}", o.player.vip, o.player.nickName, o.massage);
        }
        ChatHistory.text = content;
        // Each call downloads the phrases again and rebuilds the options.
        StartCoroutine(SetMiniGamePhrase());
    }
}
