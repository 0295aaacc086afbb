using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Win or loss number that floats up over a seat, then goes back to the RBWar pool.
/// </summary>
public class PopupNumber : MonoBehaviour
{
    public Text NumberText;
    public float Rise = 60f;
    public float LifeTime = 1.5f;

    public void Show(string number)
    {
        NumberText.text = number;
        LeanTween.cancel(gameObject);
        LeanTween.moveLocalY(gameObject, transform.localPosition.y + Rise, LifeTime).setEase(LeanTweenType.easeOutQuad);
        LeanTween.delayedCall(gameObject, LifeTime, () =>
        {
            if (RBWarFactory.Instance != null)
                RBWarFactory.Instance.DeSpwan(transform);
            else
                Destroy(gameObject);
        });
    }
}
