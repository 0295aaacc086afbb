using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Number display of the slot machine's win.
/// </summary>
public class ScoreNumber : MonoBehaviour
{
    public Text NumberText;

    public void ShowNumber(long number)
    {
        gameObject.SetActive(true);
        NumberText.text = number.ToString();
    }
}
