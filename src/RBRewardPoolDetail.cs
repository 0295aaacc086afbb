/*
 * Panel showing the reward pool amount, its text and any big winner's nickname, reward and
 * downloaded avatar. Closing clears every field and returns the panel to the RBWarFactory pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class RBRewardPoolDetail : MonoBehaviour {
    public Text GoldPoolText;
    public Image Avatar;
    public Sprite DefaultSprite;
    public Text PercentText;
    public Text LuckyerNickName;
    public Text LuckyerGoldText;

    public void SetData(S_RBRewardPoolDetail info) {
        if (info == null) {
            return;
        }
        GoldPoolText.text = info.pool.ToString();
        // The avatar is reset before any download starts, so an earlier winner's picture is not
        // left on screen.
        Avatar.sprite = DefaultSprite;
        PercentText.text = info.content;

        // A nickname of "none" means there is no winner; in that case the winner texts are left as
        // they are.
        if (info.bigWinner != null && info.bigWinner.nickname != "none") {
            LuckyerNickName.text = info.bigWinner.nickname;
            LuckyerGoldText.text = info.bigWinner.specialReward.ToString();
            AsyncImageDownload.CreateSingleton().SetAsyncImage(info.bigWinner.avatar, Avatar, null, true);
        }
    }

    public void OnCloseButtonClicked() {
        GoldPoolText.text = string.Empty;
        Avatar.sprite = DefaultSprite;
        PercentText.text = string.Empty;
        LuckyerNickName.text = string.Empty;
        LuckyerGoldText.text = string.Empty;

        RBWarFactory.Instance.DeSpwan(transform);
    }
}
