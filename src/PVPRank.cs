/*
 * Shows the live PVP ranking. Awake sizes the panel and hides unused rows for the selected player
 * count. SetData numbers every entry and cuts long lists down to the top four plus two rows around
 * the current player. It then fills the rows and places a round light over the player's row,
 * replaying its flash only when that row changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPRank : MonoBehaviour
{
    public List<PVPRankItem> RankItems;

    private GameObject Light;
    private GameObject Flash;

    public GameObject RoundLightPrefab;

    /// <summary>
    /// Panel heights for 2, 3 and 4 players; other counts use RankHeightFull and every row.
    /// </summary>
    private const float RankHeightForPlayer2 = 200f;
    private const float RankHeightForPlayer3 = 250f;
    private const float RankHeightForPlayer4 = 300f;
    private const float RankHeightFull = 350f;
    private const int PlayerCount2 = 2;
    private const int PlayerCount3 = 3;
    private const int PlayerCount4 = 4;


    void Awake()
    {

        int length = 0;
        if (Global.Instance.SelectedPVPConfig.count == 2)
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, RankHeightForPlayer2);
            length = 2;
        }
        else if (Global.Instance.SelectedPVPConfig.count == 3)
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, RankHeightForPlayer3);
            length = 3;
        }
        else if (Global.Instance.SelectedPVPConfig.count == 4)
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, RankHeightForPlayer4);
            length = 4;
        }
        else
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, RankHeightFull);
            length = RankItems.Count;
        }

        for (int i = length; i < RankItems.Count; i++)
        {
            RankItems[i].gameObject.SetActive(false);
        }
    }

    public void SetData(List<S_PVPRankItem> data)
    {
        data = ProcessRankData(data);

        for (int i = 0; i < RankItems.Count; i++)
        {
            // Rows without data keep their old contents.
            if (i >= data.Count) continue;
            RankItems[i].SetData(data[i]);
            if (data[i].uid == Global.Instance.UID)
            {
                // The light is created once as a child of this panel and then only moved; Flash is
                // its child named "paimingbiangeng".
                if (Light == null)
                {
                    Light = Instantiate(RoundLightPrefab, RankItems[i].transform.position, Quaternion.identity, this.transform) as GameObject;
                    Flash = VisualTreeHelper.FindChild(Light.transform, "paimingbiangeng").gameObject;
                }
                else
                {
                    Light.transform.position = RankItems[i].transform.position;
                }

                // Turning Flash off and on restarts it, so it plays only when the player's shown
                // position changes.
                if (_preIndex != i)
                {
                    Flash.SetActive(false);
                    Flash.SetActive(true);
                }
                _preIndex = i;
            }
        }

    }

    private List<S_PVPRankItem> ProcessRankData(List<S_PVPRankItem> data)
    {
        List<S_PVPRankItem> newRank = new List<S_PVPRankItem>();
        int rank = 0;
        for (int i = 0; i < data.Count; i++)
        {
            // Ranks are written into the caller's entries, so RankText shows the true rank even
            // after the list is shortened.
            data[i].rank = i + 1;
            if (data[i].uid == Global.Instance.UID)
                rank = i + 1;
        }

        // Ranks 1 to 5, and 0 when the player is absent, keep the whole list.
        if (rank < 6)
            return data;

        newRank.AddRange(data.GetRange(0, 4));
        switch (rank)
        {
            // Rank 6 starts at index 5, which is the player followed by the next one, or the one
            // above and the player when the player is last.
            case 6:
            case 7:
                // Rank 7 out of 8 takes indices 6 and 7, which are the player and the one below;
                // rank 7 as the last entry takes indices 5 and 6.
                newRank.AddRange(data.GetRange(rank == data.Count ? rank - 2 : rank - 1, 2));
                break;
            case 8:
                // Rank 8 takes indices 6 and 7, which are the one above and the player. Rank 9 or
                // more matches no case and returns only the top four.
                newRank.AddRange(data.GetRange(rank - 2, 2));
                break;
        }

        return newRank;
    }

    /// <summary>
    /// Display index of the player's row at the last SetData; -1 makes the first placement flash.
    /// </summary>
    private int _preIndex = -1;
}
