/*
 * Fills one PVP ranking row. It uses the self sprites when the entry's uid matches
 * Global.Instance.PlayerInfo.uid, and shows the end text once that entry has no bullets left.
 */
using UnityEngine;
using UnityEngine.UI;

public class PVPRankItem : MonoBehaviour
{
    public Image DotImage;
    public Image BorderImage;
    public Text EndText;
    public Text ScoreText;
    public Text RankText;

    public Sprite OtherBorderSprite;
    public Sprite SelfBorderSprite;

    public Sprite OtherDotSprite;
    public Sprite SelfDotSprite;


    public void SetData(S_PVPRankItem data)
    {
        bool isSelf = data.uid == Global.Instance.PlayerInfo.uid;
        DotImage.sprite = isSelf ? SelfDotSprite : OtherDotSprite;
        BorderImage.sprite = isSelf ? SelfBorderSprite : OtherBorderSprite;
        ScoreText.text = data.score.ToString();
        EndText.gameObject.SetActive(data.bullet == 0);
        // The rank comes from the entry, where PVPRank.ProcessRankData has set it.
        RankText.text = data.rank.ToString();
    }
}
