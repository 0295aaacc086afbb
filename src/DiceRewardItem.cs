/*
 * Shows one reward row with its name, multiplier, bet and gold; the write-only setters push
 * straight into the labels, and Clear empties all four.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiceRewardItem : MonoBehaviour
{
    public Text RewardNameText;
    public Text MultiText;
    public Text BetText;
    public Text GoldText;

    public string Name { set { RewardNameText.text = value; } }

    /// <summary>
    /// The multiplier is shown as plain digits, while bet and gold go through
    /// Utility.ConvertNumber2String.
    /// </summary>
    public int Multi { set { MultiText.text = value.ToString(); } }

    public long Bet { set { BetText.text = Utility.ConvertNumber2String(value); } }

    public long Gold { set { GoldText.text = Utility.ConvertNumber2String(value); } }

    public void Clear()
    {
        RewardNameText.text = string.Empty;
        MultiText.text = string.Empty;
        BetText.text = string.Empty;
        GoldText.text = string.Empty;
    }
}
