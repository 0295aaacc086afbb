/*
 * Shows a money string in the pool text and despawns itself through BullFightFactory when closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardPool : MonoBehaviour
{
    public Text PoolText;

    public RewardPool()
    {
    }

    public void Show(string money)
    {
        this.PoolText.text = money;
    }

    public void OnCloseButtonClick()
    {
        BullFightFactory.Instance.DeSpwan(base.transform);
    }
}
