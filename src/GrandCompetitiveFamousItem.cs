/*
 * Binds one ranking entry to a list row: the nickname, the score formatted through
 * Word.GrandCompetitiveFamousScore, the reward text in DateText, and the avatar image loaded
 * asynchronously.
 */
using UnityEngine;
using EnhancedUI;
using UnityEngine.UI;

public class GrandCompetitiveFamousItem : ListItemBase {

    public Image Avatar;
    public Text NickNameText;
    public Text ScoreText;
    public Text DateText;

    private S_GrandCompetitiveDailyRankItem _itemData;

    public override void SetData(object objectData)
    {
        _itemData = objectData as S_GrandCompetitiveDailyRankItem;

        if (_itemData != null)
        {
            NickNameText.text = _itemData.nickName;
            ScoreText.text = string.Format(Word.GrandCompetitiveFamousScore, _itemData.score);
            DateText.text = _itemData.rewardContent;

            // The lambda reads _itemData when it runs, so once this row is bound to another entry
            // the old avatar URL no longer matches.
            AsyncImageDownload.CreateSingleton().SetAsyncImage(_itemData.avatar, Avatar, (url) => url == _itemData.avatar, false);
        }
    }

}
