using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The center-war "+power" number that floats up after a chip lands.
/// </summary>
public class CenterWarFloatNumber : MonoBehaviour
{
    public Text NumberText;

    private const float FlyHeight = 100f;
    private const float FlyTime = 1f;

    /// <summary>
    /// Rises from the given position for a second, then returns to the pool.
    /// </summary>
    public void Fly(int number, Vector3 fromPosition)
    {
        NumberText.text = string.Format("+{0}", Utility.ConvertNumber2String(number));
        transform.position = fromPosition;
        LeanTween.move(gameObject, fromPosition + new Vector3(0f, FlyHeight, 0f), FlyTime).onComplete = () =>
        {
            CenterWarFactory.Instance.DeSpwan(transform);
        };
    }
}
