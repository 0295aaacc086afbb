using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Big-win banner: shows the won amount for a while, then hides; the caller destroys it.
/// </summary>
public class LotteryWinAnimation : MonoBehaviour
{
    public Text NumberText;
    public float ShowTime = 2f;

    public IEnumerator Show(string number)
    {
        NumberText.text = number;
        gameObject.SetActive(true);
        LeanTween.scale(NumberText.gameObject, Vector3.one, 0.3f).setFrom(Vector3.zero).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(ShowTime);
        gameObject.SetActive(false);
    }
}
