/*
 * Exit dialog that shows either recommended-game icons or a plain exit prompt. OnCreate builds a
 * map from game type to icon sprite and calls OnCommendExitGame. The onCommendExit override reads
 * the server's recommendGames list and picks which panel to show. Clicking an icon, or confirming
 * leave, sets GameControler.JumpFlag and quits.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine.UI;
using SimpleJson;
using System.Linq;
using System;

public class ExitCommend : DialogBase
{
    public GameObject AdviceObject;
    public GameObject ExitObject;
    public List<int> IconKey;
    public List<Sprite> AdviceIconSprite;
    public List<Image> AdviceImage;

    /// <summary>
    /// Maps game type to icon, built from IconKey and AdviceIconSprite paired by index.
    /// </summary>
    private Dictionary<int, Sprite> AdviceDic = new Dictionary<int, Sprite>();
    protected override void OnCreate()
    {
        for (int i = 0; i < IconKey.Count; i++)
        {
            // Dictionary.Add throws on a key already present, so IconKey must hold no duplicates.
            // AdviceIconSprite needs at least as many entries as IconKey.
            AdviceDic.Add(IconKey[i], AdviceIconSprite[i]);
        }
        OnCommendExitGame();
    }

    protected override void OnDispose()
    {

    }
    protected override void onCommendExit(JsonObject json)
    {
        CommendExit info = JsonConvert.DeserializeObject<CommendExit>(json.ToString());
        // When the reply reports an error, neither panel is changed.
        if (!info.error)
        {
            // The advice panel is used only when at least one recommended type has an icon;
            // otherwise the plain exit prompt shows.
            if (info.recommendGames.Count == 0 || !CheckOpenCondtion(info.recommendGames))
            {
                AdviceObject.SetActive(false);
                ExitObject.SetActive(true);
            }
            else
            {
                AdviceObject.SetActive(true);
                ExitObject.SetActive(false);
                // Slot i shows recommendGames[i] if that type has an icon. Slots past the list, or
                // with unknown types, are hidden. For [5, 99, 7] with 99 unknown, slots 0 and 2
                // show and slot 1 is hidden.
                for (int i = 0; i < AdviceImage.Count; i++)
                {
                    if (i < info.recommendGames.Count)
                    {
                        int type = info.recommendGames[i];
                        if (AdviceDic.ContainsKey(type))
                        {
                            AdviceImage[i].gameObject.SetActive(true);
                            AdviceImage[i].sprite = AdviceDic[type];
                            AdviceImage[i].SetNativeSize();
                            AdviceImage[i].GetComponent<Button>().onClick.AddListener(() =>
                            {
                                // type is declared inside the loop, so each listener keeps its own
                                // game type for the jump flag.
                                GameControler.Instance.JumpFlag = (NewActivity.GoButtonMeaning)type;
                                GameControler.Instance.Quit(true);
                            });
                        }
                        else
                        {
                            AdviceImage[i].gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        AdviceImage[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true as soon as any type in the list has an icon.
    /// </summary>
    private bool CheckOpenCondtion(List<int> games)
    {
        foreach (int game in games)
        {         
            if ( AdviceDic.ContainsKey(game))
            {
                return true;
            }
        }
        return false;
    }
    public void OnContinueOrCloseClick(bool isLeave)
    {
        // Leaving uses the InVisiable jump flag; either choice closes the dialog.
        if (isLeave)
        {
            GameControler.Instance.JumpFlag = NewActivity.GoButtonMeaning.InVisiable;
            GameControler.Instance.Quit(true);
        }
        Close();
    }

}
