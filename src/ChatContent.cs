/*
 * Chat bubble that shows a message with a short pop-in scale tween and returns itself to the
 * FXFactory pool five seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatContent : MonoBehaviour
{
    public Text Message;

    public void Show(string message)
    {
        Message.text = message;
        LeanTween.scale(gameObject, new Vector3(1, 1, 0), 0.2f).setFrom(new Vector3(0.9f, 0.9f, 0.9f)).setEase(LeanTweenType.easeOutBack);
        LeanTween.delayedCall(5, () =>
        {
            FXFactory.Instance.DeSpwan(transform);
        });
    }
}
