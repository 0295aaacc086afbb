using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot-machine popup announcing a prize-pool win.
/// Shows the winner, the prize and the amount for three seconds, then returns to the pool.
/// </summary>
public class SlotMachinePoolReward : MonoBehaviour
{
    public Text NameText;
    public Text ScoreText;
    public Text AmountText;
    public Image ItemImage;
    /// <summary>
    /// Icon of each prize id.
    /// </summary>
    public List<Sprite> ItemSprites = new List<Sprite>();

    public void SetData(S_SlotMachinePrizePool info)
    {
        if (info == null)
        {
            return;
        }
        NameText.text = info.name;
        ScoreText.text = info.score;
        AmountText.text = info.amount;
        if (info.id >= 0 && info.id < ItemSprites.Count)
        {
            ItemImage.sprite = ItemSprites[info.id];
        }
        LeanTween.delayedCall(gameObject, 3f, () =>
        {
            SlotMachineFactory.Instance.DeSpwan(transform);
        });
    }
}
