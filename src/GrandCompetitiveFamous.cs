/*
 * Shows one of two ranking lists in a tabbed dialog, with IsWeekChampin choosing the tab. Setting
 * it to true or false restyles both tab buttons, clears the scroller and calls GetWeekRankList or
 * GetWeekRankListLog. The matching onGetWeekRankList or onGetWeekRankListLog override then fills
 * the scroller from the "rankList" JSON array. OnDispose sets the flag back to null, so the true
 * set in a later OnCreate differs from the stored value and loads the list again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SimpleJson;
using EnhancedUI;
using Newtonsoft.Json;

public class GrandCompetitiveFamous : DialogBase 
{
    public List<Image> Buttons;
    public List<Text> ButtonTexts;
    public EnhancedScroller ListBox;

    public Sprite NormalSprite;
    public Sprite SelectedSprite;

    public Color NormalColor;
    public Color SelectedColor;

    /// <summary>
    /// Null means no tab is chosen; with null the setter leaves the buttons and the list untouched.
    /// </summary>
    private bool? _isWeekChampion;

    protected override void OnCreate()
    {
        IsWeekChampin = true;
    }

    public bool? IsWeekChampin
    {
        get
        {
            return _isWeekChampion;
        }
        set
        {
            // Assigning the value already held does nothing, so clicking the active tab does not
            // reload it.
            if (_isWeekChampion != value)
            {
                _isWeekChampion = value;

                if (_isWeekChampion != null)
                {
                    Buttons[0].sprite = _isWeekChampion.Value ? SelectedSprite : NormalSprite;
                    ButtonTexts[0].color = _isWeekChampion.Value ? SelectedColor : NormalColor;

                    Buttons[1].sprite = _isWeekChampion.Value ? NormalSprite : SelectedSprite;
                    ButtonTexts[1].color = _isWeekChampion.Value ? NormalColor : SelectedColor;
                    if (_isWeekChampion.Value)
                    {
                        ListBox.Reset();
                        GetWeekRankList();
                    }
                    else
                    {
                        ListBox.Reset();
                        GetWeekRankListLog();

                    }

                }
            }
        }
    }

    /// <summary>
    /// Tab 0 selects the week list; any other number selects the log list.
    /// </summary>
    public void OnTabButtonClicked(int type)
    {
        IsWeekChampin = type == 0 ? true : false;
    }

    protected override void onGetWeekRankList(JsonObject json)
    {
        List<S_GrandCompetitiveDailyRankItem> rankList = JsonConvert.DeserializeObject<List<S_GrandCompetitiveDailyRankItem>>(json["rankList"].ToString());
        if (rankList != null)
        {
            for (int i = 0; i < rankList.Count; i++)
            {
                // Each entry gets its zero-based position in the received order, so the first
                // entry gets 0.
                rankList[i].index = i;
            }
        }

        // 90 is the item size handed to the scroller for every row.
        ListBox.Refresh(rankList.ToObjects(), 90);
    }

    protected override void onGetWeekRankListLog(JsonObject json)
    {
        Debug.Log(json.ToString());
        List<S_GrandCompetitiveDailyRankItem> rankList = JsonConvert.DeserializeObject<List<S_GrandCompetitiveDailyRankItem>>(json["rankList"].ToString());
        if (rankList != null)
        {
            for (int i = 0; i < rankList.Count; i++)
            {
                rankList[i].index = i;
                // Only the log list sets isShowDate, which marks its rows to show a date.
                rankList[i].isShowDate = true;
            }
        }

        ListBox.Refresh(rankList.ToObjects(), 90);
    }

    protected override void OnDispose()
    {
        ListBox.Reset();
        IsWeekChampin = null;
    }
}
