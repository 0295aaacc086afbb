/*
 * Moves a chip at a fixed 800 units per second, so points 400 units apart take 0.5 seconds. It
 * then despawns the chip through CenterWarFactory before calling FlyCompletedHandler, if one is
 * set.
 */
using UnityEngine;

public class CenterWarChipFly : MonoBehaviour
{
    public GenericDelegate FlyCompletedHandler;
    float Speed = 800;
    public void Fly(Vector3 fromPosition, Vector3 toPosition)
    {
        float duration = Vector3.Distance(toPosition, fromPosition) / Speed;
        Debug.Log(duration);
        transform.position = fromPosition;
        LeanTween.move(gameObject, toPosition, duration).setEase(LeanTweenType.easeOutQuad).onComplete = () =>
        {
            CenterWarFactory.Instance.DeSpwan(transform);
            if(FlyCompletedHandler != null)
            {
                FlyCompletedHandler();
            }
        };
    }
}
