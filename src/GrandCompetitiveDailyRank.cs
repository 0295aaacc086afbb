/*
 * Daily ranking dialog for past days. Each button is labelled with a past date, and choosing one
 * highlights it and requests that day's list. onGetFishRankList filters that list and passes it to
 * the EnhancedScroller with fixed 90-unit rows.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;

public class GrandCompetitiveDailyRank : DialogBase
{
    public List<Image> Buttons;
    public List<Text> DateTexts;
    public Color NormalColor;
    public Color SelectedColor;
    public EnhancedScroller ListBox;
    public Sprite SelectedSprite;
    public Sprite NormalSprite;

    private const float ItemHeight = 90;

    private int _selectedDay = -1;

    public int SelectedDay
    {
        get { return _selectedDay; }
        set
        {
            // Acts only on a change, so clicking the day that is already selected sends no
            // request.
            if (_selectedDay != value)
            {
                _selectedDay = value;
                foreach (Image button in Buttons)
                {
                    button.sprite = NormalSprite;
                }

                foreach (Text dateText in DateTexts)
                {
                    dateText.color = NormalColor;
                }
                // The value indexes both Buttons and DateTexts, which must be the same length.
                Buttons[value].sprite = SelectedSprite;
                DateTexts[value].color = SelectedColor;
                GetDailyRankList(value);
            }
        }
    }

    public void OnButtonClicked(int id)
    {
        SelectedDay = id;
    }

    protected override void onGetFishRankList(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        List<S_GrandCompetitiveDailyRankItem> list = JsonConvert.DeserializeObject<List<S_GrandCompetitiveDailyRankItem>>(json["rankList"].ToString());
        List<S_GrandCompetitiveDailyRankItem> result = new List<S_GrandCompetitiveDailyRankItem>();
        int index = 0;
        foreach (S_GrandCompetitiveDailyRankItem item in list)
        {
            // Entries whose nickname is the literal string "null" are dropped and the rest
            // renumbered; e.g. A, "null", B become A at 0 and B at 1.
            if (item.nickName == "null")
            {
                continue;
            }
            item.index = index++;
            result.Add(item);
        }
        ListBox.Refresh(Utility.ToObjects(result), ItemHeight);
    }

    protected override void OnCreate()
    {
        for (var i = 0; i < Buttons.Count; i++)
        {
            // Button i shows the date i+1 days back, so button 0 is yesterday, formatted as
            // month.day.
            DateTexts[i].text = DateTime.Now.AddDays(-(i + 1)).ToString("MM.dd");
        }

        SelectedDay = 0;
    }

    protected override void OnDispose()
    {
        ListBox.Reset();
        // Reset to -1 so that SelectedDay = 0 in the next OnCreate counts as a change and reloads.
        _selectedDay = -1;
    }
}
