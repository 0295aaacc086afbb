/*
 * Fills one PVP result row with the nickname, score and gold reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class PVPBalanceItem : MonoBehaviour
{
    public Text NickNameText;
    public Text ScoreText;
    public Text RewardText;
    public GameObject GoldIcon;
    public void SetData(S_PVPBalanceItem balanceItem)
    {
        NickNameText.text = balanceItem.nickname;
        ScoreText.text = balanceItem.score.ToString();

        // Without a reward, the gold icon is hidden if it is assigned, and RewardText keeps its
        // current text.
        if (balanceItem.reward != null)
        {
            RewardText.text = balanceItem.reward.gold.ToString();
        }
        else if (GoldIcon != null)
        {
            GoldIcon.SetActive(false);
        }
    }
}
