/*
 * Pops up a chat message. The scale tweens from 0 to 1 in 0.3 seconds with an overshooting ease,
 * and two seconds later the popup asks each factory instance that exists (bull fight, RB war, slot
 * machine, center war) to despawn its transform.
 */
using UnityEngine;
using UnityEngine.UI;

public class BullFightChatPopup : MonoBehaviour
{
    public Text MessageText;

    public BullFightChatPopup()
    {
    }

    public void Show(string message)
    {
        this.MessageText.text = message;
        LeanTween.value(this.MessageText.gameObject, delegate(float v)
        {
            base.transform.localScale = new Vector3(v, v, v);
        }, 0f, 1f, 0.3f).setEase(LeanTweenType.easeOutBack);
        LeanTween.delayedCall(base.gameObject, 2f, delegate ()
        {
            if (BullFightFactory.Instance != null)
            {
                BullFightFactory.Instance.DeSpwan(base.transform);
            }
            if (RBWarFactory.Instance != null)
            {
                RBWarFactory.Instance.DeSpwan(base.transform);
            }
            if (SlotMachineFactory.Instance != null)
            {
                SlotMachineFactory.Instance.DeSpwan(base.transform);
            }
            if (CenterWarFactory.Instance != null)
            {
                CenterWarFactory.Instance.DeSpwan(base.transform);
            }
        });
    }
}
