/*
 * Shows the round's top winner: a placeholder avatar until the download lands, the nickname, and a
 * "+" reward built from the sum of multi and reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class RBWarWinner : MonoBehaviour {
	public Image Avatar;
	public Text NickName;
	public Sprite PlaceHolderSprte;
	public Text RewardText;

	public void SetData(S_RBWarFirstPlayer winner) {
		Avatar.sprite = PlaceHolderSprte;
		AsyncImageDownload.CreateSingleton ().SetAsyncImage (winner.avatar, this.Avatar,null,true);
		this.NickName.text = winner.nickname;
		RewardText.text = string.Format ("+{0}", Utility.ConvertNumber2String (winner.multi + winner.reward));
	}
}
