/*
 * One row of the daily ranking list. SetData takes the row object from the scroller and fills in
 * rank, avatar, name, score, reward and date, picking a background by position.
 */
using System.Collections.Generic;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

public class GrandCompetitiveDailyRankItem : ListItemBase
{
    public Text RankText;
    public Image AvatarImage;
    public Text NickNameText;
    public Text ScoreText;
    public Text RewardText;
    public Image RankBackImage;
    public Image RewardIconImage;
    public List<Sprite> RankBackSprites;
    public Text DateText;

    private S_GrandCompetitiveDailyRankItem _itemData;

    public override void SetData(object objectData)
    {
        _itemData = objectData as S_GrandCompetitiveDailyRankItem;

        if (_itemData != null)
        {
            // Indexes 0 to 2 get their own background and all later rows get the last sprite, so
            // the list needs at least three sprites.
            RankBackImage.sprite = _itemData.index<3 ? RankBackSprites[_itemData.index] : RankBackSprites[RankBackSprites.Count-1];

            // The predicate reads _itemData when it runs, so it compares against whichever row
            // this cell holds at that moment.
            AsyncImageDownload.CreateSingleton().SetAsyncImage(_itemData.avatar, AvatarImage, (url) => url == _itemData.avatar, true);
            
                RankText.text = (_itemData.index+1).ToString();

            NickNameText.text = _itemData.nickName;
            ScoreText.text = string.Format(Word.GrandCompetitiveScore, _itemData.score);
            RewardText.text = _itemData.rewardContent;
            // Rows with a date show it in place of the rank background.
            DateText.gameObject.SetActive(_itemData.isShowDate);
            DateText.text = _itemData.date;
            RankBackImage.gameObject.SetActive(!_itemData.isShowDate);
        }
    }
}
