/*
 * Sets the quick-entry button's sprite from icon lists assigned in the inspector, chosen by the
 * page number in Global.Instance.QuickStartIndex. Start builds the page-to-icons lookup, then
 * applies the sprite at once, or waits for MainPageControler's QuickEntryDelegate while
 * TableConfig is still null.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuickEntry : MonoBehaviour
{
    public SpriteRenderer QuickEntryIcon;

    Dictionary<SceneControler.PageEnum, List<Sprite>> EntryDic;
    public EntryIcon[] entryIcons;

    [System.Serializable]
    public struct EntryIcon
    {
        public SceneControler.PageEnum page;
        public List<Sprite> icons;
    }

    void Start()
    {
        EntryDic = new Dictionary<SceneControler.PageEnum, List<Sprite>>();
        for (int i = 0; i < entryIcons.Length; i++)
        {
            // When two entries share a page, the first one's list is kept and later ones are
            // ignored.
            if (!EntryDic.ContainsKey(entryIcons[i].page))
            {
                EntryDic.Add(entryIcons[i].page, entryIcons[i].icons);
            }
        }

        if (Global.Instance.TableConfig == null)
        {
            // Removing before adding keeps InitEntryIcon from being registered twice if Start runs
            // again.
            MainPageControler.Instance.QuickEntryDelegate -= new GenericDelegate(InitEntryIcon);
            MainPageControler.Instance.QuickEntryDelegate += new GenericDelegate(InitEntryIcon);
            return;
        }
        else
            InitEntryIcon();
    }

    public void InitEntryIcon()
    {
        // Unknown pages and index 2 fall back to the GamePage list, indexed by the enterable room
        // count minus one (a count of 3 gives the third sprite).
        if (!EntryDic.ContainsKey((SceneControler.PageEnum)Global.Instance.QuickStartIndex) || Global.Instance.QuickStartIndex == 2)
        {
            QuickEntryIcon.sprite = EntryDic[SceneControler.PageEnum.GamePage][MainPageControler.Instance.GetCanEnterRoom() - 1];
        }
        else
        {
            QuickEntryIcon.sprite = EntryDic[(SceneControler.PageEnum)Global.Instance.QuickStartIndex][0];
        }
    }
}
