/*
 * Fills one row of the competition ranking from either a weekly-top entry or a rank entry,
 * choosing the path by the runtime type passed to SetData. Rank entries use their zero-based index
 * to choose backgrounds. The first three get their own sprites and a numeric rank. Later entries
 * share sprite 3 and take their rank text and label from
 * ConfigManager.GameConfig.GrandCompetitiveRankConfig. Dispose clears the texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GrandCompetitiveItem : MonoBehaviour
{
    public Text RankText;
    public Text RewardText;
    public Text NickNameText;
    public Text ScoreText;
    public Image IconImage;
    public List<Sprite> RankBackSprites;
    public List<Sprite> ContentBackSrpites;
    public Image Left_BackgroundImage;
    public Image Right_BackgroundImage;
    public Image RankBackImage;

    public void Dispose()
    {
        // Only RankText is null-checked; the other three texts must be assigned.
        if (RankText != null)
            RankText.text = string.Empty;
        RewardText.text = string.Empty;
        NickNameText.text = string.Empty;
        ScoreText.text = string.Empty;
    }

    public void SetData(object objectData)
    {
        if (objectData is S_GrandCompetitiveWeekTop)
        {
            RereshWeekTop(objectData as S_GrandCompetitiveWeekTop);
        }
        else
        {
            // Anything that is not a weekly-top entry is cast to a rank entry, so another type
            // throws InvalidCastException here. Null passes the cast and is ignored in
            // RefreshRankItem.
            RefreshRankItem((S_GrandCompetitiveRankItem)objectData);
        }
    }
    private void RereshWeekTop(S_GrandCompetitiveWeekTop info)
    {

        if (info == null)
        {
            return;
        }
        AsyncImageDownload.CreateSingleton().SetAsyncImage(info.img, IconImage, null, false);
        RewardText.text = info.rewardContent;
        // A nickname equal to the literal string "null" is replaced by
        // Word.GrandCompetitive_GangGang.
        NickNameText.text = info.nickName=="null"?Word.GrandCompetitive_GangGang: info.nickName;
        ScoreText.text = info.scoreString;

    }

    private void RefreshRankItem(S_GrandCompetitiveRankItem info)
    {
        if (info != null)
        {
            // Indexes 0 to 2 are the top three places; index 0 shows rank "1".
            if (info.index <= 2)
            {
                Left_BackgroundImage.sprite = ContentBackSrpites[info.index];
                Right_BackgroundImage.sprite = ContentBackSrpites[info.index];
                RankBackImage.sprite = RankBackSprites[info.index];
                RankText.text = (info.index + 1).ToString();
                NickNameText.text = info.nickName=="null"? Word.GrandCompetitive_GangGang: info.nickName;
            }
            else
            {
                Left_BackgroundImage.sprite = ContentBackSrpites[3];
                Right_BackgroundImage.sprite = ContentBackSrpites[3];
                RankBackImage.sprite = RankBackSprites[3];
                // For index 3 and up, the rank text is the config entry at the same index, so the
                // config list must be at least as long as the ranking.
                RankText.text = ConfigManager.GameConfig.GrandCompetitiveRankConfig[info.index];
                RankBackImage.gameObject.SetActive(false);
                NickNameText.text = GetRankWord(info.index);
            }
            AsyncImageDownload.CreateSingleton().SetAsyncImage(info.img, IconImage, null, false);

            RewardText.text = info.rewardContent;
            ScoreText.text = info.scoreString;
        }
    }

    private string GetRankWord(int index)
    {
        string word = index < 3 ? Word.GrandCompetitiveRank1_3 : Word.GrandCompetitiveRankAfter_4;

        string text = ConfigManager.GameConfig.GrandCompetitiveRankConfig[index];

        // Past the top three, the text after the first '-' is used, so an entry such as "4-10"
        // gives "10". Such entries need a '-', or the [1] index throws.
        text = index < 3 ? text : text.Split('-')[1];

        return string.Format(word,text);
    }

}
