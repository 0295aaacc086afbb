/*
 * A red packet popup that destroys itself after ten seconds unless a result arrives first. A click
 * hides the button and background and calls OnClick. CrabSuccess or CrabFailed then cancels the
 * ten-second timer, shows the result and destroys the object three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedPacket : MonoBehaviour
{

    public GameObject Success;
    public GameObject Failed;
    public GameObject RedPacketButton;
    public Text GoldText;
    public GenericDelegate OnClick;
    public GameObject Background;

    void Start()
    {
        LeanTween.delayedCall(gameObject, 10.0f, () =>
        {
            Destroy(this.gameObject);
        });
    }

    public void OnClickRedPacket()
    {
        RedPacketButton.SetActive(false);
        Background.SetActive(false);

        if (OnClick != null)
        {
            OnClick();
        }
    }

    public void CrabSuccess(long money)
    {
        // Cancelling the pending tween keeps the ten-second destroy from cutting off the result
        // display.
        LeanTween.cancel(gameObject);
        Success.SetActive(true);
        GoldText.text = string.Format(Word.RedPacketMoney, Utility.ConvertNumber2String(money));
        GameObject.Destroy(this.gameObject, 3.0f);
    }

    public void CrabFailed()
    {
        LeanTween.cancel(gameObject);
        Failed.SetActive(true);
        GameObject.Destroy(this.gameObject, 3.0f);
    }
}
