/*
 * Result dialog shown after a PVP match. Awake resizes the panel and hides unused rows based on
 * the player count in Global.Instance.SelectedPVPConfig. SetData fills the rows in the received
 * order, finds the current player's place and shows a win or lose image. Closing returns to the
 * main page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PVPBalance : DialogBase
{
    public List<PVPBalanceItem> RankItems;
    public Text RankText;
    public Image StateImage;
    public Sprite WinSprite;
    public Sprite LoseSprite;

    /// <summary>
    /// Panel heights for 2, 4 and 3 players; any other count uses HeightForFull and every row.
    /// </summary>
    private const float HeightForPlayer2 = 400f;
    private const float HeightForPlayer4 = 500f;
    private const float HeightForPlayer3 = 450f;
    private const float HeightForFull = 620f;

    protected override void OnCreate()
    {

    }

    protected override void OnDispose()
    {

    }

    void Awake()
    {
        float width = GetComponent<RectTransform>().sizeDelta.x;
        int length = RankItems.Count;
        // Without a selected config, the size and the rows are left as they are.
        if (Global.Instance.SelectedPVPConfig != null)
        {
            Debug.Log(string.Format("PVPBalance PlayerCount {0}", Global.Instance.SelectedPVPConfig.count));
            if (Global.Instance.SelectedPVPConfig.count == 2)
            {
                GetComponent<RectTransform>().sizeDelta = new Vector2(width, HeightForPlayer2);
                length = 2;
            }
            else if (Global.Instance.SelectedPVPConfig.count == 3)
            {
                GetComponent<RectTransform>().sizeDelta = new Vector2(width, HeightForPlayer3);
                length = 3;
            }
            else if (Global.Instance.SelectedPVPConfig.count == 4)
            {
                GetComponent<RectTransform>().sizeDelta = new Vector2(width, HeightForPlayer4);
                length = 4;
            }
            else
            {
                GetComponent<RectTransform>().sizeDelta = new Vector2(width, HeightForFull);
                length = RankItems.Count;
            }

            // For 3 players with 5 rows, rows 3 and 4 are hidden.
            for (int i = length; i < RankItems.Count; i++)
            {
                RankItems[i].gameObject.SetActive(false);
            }
        }
    }

    public void SetData(List<S_PVPBalanceItem> data)
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.PVPBalance);

        // Stays true until the current player is found with a gold reward above zero, so true
        // means a loss.
        bool isMe = true;
        int rank = 0;
        for (int i = 0; i < RankItems.Count; i++)
        {
            // Rows beyond the data are left unfilled, and data beyond the rows is not shown.
            if (i >= data.Count) break;
            // Rank is the player's 1-based position in the data; it stays 0 if the player is not
            // among the shown rows.
            if (data[i].uid == Global.Instance.PlayerInfo.uid)
                rank = i + 1;

            if (data[i].reward != null && data[i].reward.gold > 0 && data[i].uid == Global.Instance.PlayerInfo.uid)
            {
                isMe = false;
                // The won gold is kept in Global.Instance.PVPBalanceReward.
                Global.Instance.PVPBalanceReward = data[i].reward.gold;
            }

            RankItems[i].SetData(data[i]);

        }

        StateImage.sprite = isMe ? LoseSprite : WinSprite;
        RankText.text = rank.ToString();
    }

    public void OnCloseButtonClicked()
    {
        SceneControler.Go2MainPage();
    }
}
