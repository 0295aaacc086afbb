/*
 * One ranking row. The data is cast to S_WaterSlotRankItemInfo and anything else is ignored; the
 * row shows the date as month and day, the nickname, the card field and the formatted reward.
 */
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

public class WaterSlotRankItem : ListItemBase
{
    public Text DateTimeText;
    public Text NickNameText;
    public Text RewardText;
	public Text ScoreText;

    public override void SetData(object objectData)
    {
        S_WaterSlotRankItemInfo info = objectData as S_WaterSlotRankItemInfo;
        if (info != null)
        {
            DateTimeText.text = Utility.ConvertIntDateTime(info.time).ToString("MM月dd日");
            NickNameText.text = info.nickname;
            RewardText.text = info.card;
            ScoreText.text = Utility.ConvertNumber2String(info.reward);
        }
    }
}
