/*
 * Fills one lottery rank row from an S_LotteryRankItem: rank number, nickname and the total
 * formatted by Utility.ConvertNumber2String.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;

public class LotteryRankItem : ListItemBase
{
	public Image RankImage;

	public Text Number;
	public Text NickName;
	public Text Gold;
	public Sprite FirstSprite;
	public Sprite SecondSprite;
    public Sprite ThirdSprite;

	public override void SetData(object objectData)
    {
		// objectData must be an S_LotteryRankItem; any other type gives null here.
		var data = objectData as S_LotteryRankItem;
        Number.text = data.rank.ToString();  

        NickName.text = data.nickname;
        Gold.text = Utility.ConvertNumber2String(data.total);
    }
}
