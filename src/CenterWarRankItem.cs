/*
 * Fills one center-war rank row: the background, a rank icon or number, the formatted coin amount,
 * and an optional gold reward badge.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CenterWarRankItem : EnhancedUI.ListItemBase
{
    public Image RankImage;
    public Text RankText;
    public Text UIDText;
    public Text RewardMoneyText;
    public Image BackgroundImage;
    public List<Sprite> RankTypeSprites;
    public List<Sprite> RankBackSprites;

    public Image RankRewardImage;
    public Text RankRewardText;

    public override void SetData(object objectData)
    {
        S_CenterWarRankItem item = objectData as S_CenterWarRankItem;
        // The background index is the rank itself below 3 and is 3 from rank 3 on. For example,
        // rank 1 uses 1 and rank 8 uses 3, so RankBackSprites needs four entries.
        int spriteIndex = item.index >= 3 ? 3 : item.index;
        BackgroundImage.sprite = RankBackSprites[spriteIndex];
        UIDText.text = item.nickname;
        RewardMoneyText.text = Utility.ConvertNumber2String(item.coin);
        // Ranks 1 to 3 show icon index-1 and hide the number; later ranks show the number instead.
        if (item.index <= 3)
        {
            RankImage.gameObject.SetActive(true);
            RankText.gameObject.SetActive(false);
            RankImage.sprite = RankTypeSprites[item.index - 1];
        }
        else
        {
            RankImage.gameObject.SetActive(false);
            RankText.gameObject.SetActive(true);
            RankText.text = item.index.ToString();
        }
        // A gold value of 0 or less hides the badge and blanks its text.
        if (item.gold > 0)
        {
            RankRewardImage.gameObject.SetActive(true);
            string temp = Utility.ConvertNumber2String(item.gold);
            // The 万 and 亿 characters in the converted text are replaced with A and B before
            // display.
            temp = temp.Replace("万", "A");
            temp = temp.Replace("亿", "B");
            RankRewardText.text = temp;
        }
        else
        {
            RankRewardImage.gameObject.SetActive(false);
            RankRewardText.text = string.Empty;
        }
    }
}
