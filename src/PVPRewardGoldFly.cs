/*
 * Pops up a gold reward label and flies it to a target position, then returns it to DialogFactory.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PVPRewardGoldFly : MonoBehaviour
{
    public Text RewardText;

    public void Display(long money,Vector3 target)
    {
        StartCoroutine(ProcessAnimation(money,target));
    }

    IEnumerator ProcessAnimation(long money,Vector3 target)
    {
        RewardText.text= string.Format("X{0}",Utility.ConvertNumber2String(money));
        // Scales from 0 to 1 over 0.3 seconds. The 0.6-second wait that follows counts from this
        // start, leaving 0.3 seconds at full size before the 0.8-second move.
        LeanTween.scale(gameObject, Vector3.one, 0.3f).setFrom(Vector3.zero).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(0.6f);
        LeanTween.move(gameObject, target, 0.8f).setEase(LeanTweenType.easeInBack).onComplete = delegate 
        {
            DialogFactory.Instance.DeSpwan(transform);
        };
    }
}
