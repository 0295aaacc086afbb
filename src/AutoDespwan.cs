/*
 * Returns this object to its pool LifeTime seconds after it is enabled. A LeanTween delayed call
 * keyed on this GameObject hands the transform to every factory singleton that exists at that
 * moment, but only if the object is still active. Disabling cancels the pending call, so a
 * recycled object is not despawned by an old timer.
 */
using UnityEngine;

public class AutoDespwan : MonoBehaviour {
	/// <summary>
	/// 周期
	/// </summary>
    public float LifeTime;

    private void Start()
    {
        OnEnable();
    }

    void OnEnable() {
		LeanTween.delayedCall(gameObject, LifeTime, delegate(){
            if (transform.gameObject.activeSelf)
            {
              if (DialogFactory.Instance != null)
              {
                  DialogFactory.Instance.DeSpwan(transform);
              }
              if (FXFactory.Instance != null)
              {
                  FXFactory.Instance.DeSpwan(transform);
              }
              if (RBWarFactory.Instance != null)
              {
                  RBWarFactory.Instance.DeSpwan(transform);
              }
              if (CenterWarFactory.Instance != null)
              {
                  CenterWarFactory.Instance.DeSpwan(transform);
              }
            }
        });
	}

	private void OnDisable()
	{
		// 取消LeanTween定时器，防止物体回收失败。
		LeanTween.cancel(gameObject);
	}
}
