using UnityEngine;

/// <summary>
/// 延时摧毁
/// </summary>
public class DelayDeSpwan : MonoBehaviour
{
    public string PoolName;

    public float Delay;

	void OnEnable ()
    {
        // The timer starts in OnEnable, so a pooled object that is reused gets a new timer each
        // time it is spawned.
        LeanTween.delayedCall(gameObject, Delay, delegate ()
        {
            NetFactory.Instance.DeSpwan(transform);
        });
	}
}
