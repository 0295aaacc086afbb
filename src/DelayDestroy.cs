/*
 * Destroys its GameObject once Delay seconds of real time have passed, so time scale does not
 * stretch the wait; Delay is read only once, in Awake.
 */
using UnityEngine;

/// <summary>
/// 延迟删除
/// </summary>
public class DelayDestroy : MonoBehaviour
{
    public float Delay;

    private float _timeStamp;

    private float _leftTime;

    void Awake()
    {
        _timeStamp = Time.realtimeSinceStartup;
        _leftTime = Delay;
    }

    private void Update()
    {
        float elapsedTime = Time.realtimeSinceStartup - _timeStamp;
        _leftTime -= elapsedTime;
        if (_leftTime <= 0 && this != null)
        {
            Destroy(this.gameObject);
        }
        _timeStamp = Time.realtimeSinceStartup;
    }
}
