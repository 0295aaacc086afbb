// Number display of the slot machine's win.
using UnityEngine;
using UnityEngine.UI;

public class ScoreNumber : MonoBehaviour
{
    public Text NumberText;

    public void ShowNumber(long number)
    {
        gameObject.SetActive(true);
        NumberText.text = number.ToString();
    }
}
