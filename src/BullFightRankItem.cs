/*
 * Fills one bull-fight rank row with the nickname, the formatted score, the rank number and a rank
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using System.Collections.Generic;

public class BullFightRankItem : ListItemBase
{
	public Image RankImage;
	public List<Sprite> RankSprite;
	public Text NickNameText;
	public Text GoldText;
	public Text RankText;

	public override void SetData (object objectData)
	{
		S_BullFightRankItem item = objectData as S_BullFightRankItem;
		if (item != null) {
			NickNameText.text = item.nickname;
			GoldText.text = Utility.ConvertNumber2String(item.score);
			// Ranks 1 to 3 get sprites 0 to 2, and every rank from 4 on, such as 9, gets sprite 3,
			// so RankSprite needs four entries.
			int index = item.index <= 4 ? item.index-1:3;
			RankImage.sprite = RankSprite [index];
			RankText.text = item.index.ToString();
		}

	}
}
