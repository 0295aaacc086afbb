using UnityEngine;

/// <summary>
/// Holds a duration only; it has no behaviour of its own.
/// </summary>
public class AnimationLifeTime : MonoBehaviour
{
	/// <summary>
	/// 周期
	/// </summary>
    public float LifeTime;
}
