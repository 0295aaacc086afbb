using UnityEngine;

/// <summary>
/// 延时摧毁
/// </summary>
public class DelayDeSpwan : MonoBehaviour
{
    public string PoolName;

    public float Delay;

	void Awake ()
    {
        // The timer starts once, in Awake, so a pooled object that is reused does not get a new
        // timer.
        LeanTween.delayedCall(gameObject, Delay, delegate ()
        {
            NetFactory.Instance.DeSpwan(transform);
        });
	}
}
