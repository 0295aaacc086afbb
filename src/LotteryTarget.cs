/*
 * Tweens a target in and out and shows a last-reward tag. ZoomIn moves Target to the world origin
 * while shrinking it to zero over 0.3 s; ZoomOut brings it back to this object's position at full
 * scale.
 */
using UnityEngine;

public class LotteryTarget : MonoBehaviour {

    public GameObject LastRewardTag;
    public Transform Target;

    private bool _isLastReward = false;
    public bool IsLastReward
    {
        get
        {
            return _isLastReward;
        }
        set
        {
            // Setting the flag also shows or hides LastRewardTag, which keeps the tag in step with
            // the flag.
            _isLastReward = value;
            LastRewardTag.SetActive(value);
        }
    }

    public void ZoomIn()
    {
        LeanTween.move(Target.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInQuad);
        LeanTween.scale(Target.gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeInQuad);
    }

    public void ZoomOut()
    {
        LeanTween.move(Target.gameObject, transform.position, 0.3f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.scale(Target.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutQuad);
    }
}
