/*
 * Press-and-hold quantity picker used as Bag's NumberControl. Callers set MinNumber and MaxNumber,
 * then CurrentCount, and every write is clamped into that range and shown in CountText. Holding a
 * button steps once, waits 0.5 s, then steps every 0.1 s until the button is released.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CountControl : MonoBehaviour
{
    public Button IncreaseButton;

    public Button DecreaseButton;

    public Text CountText;

    [HideInInspector]
    public int MaxNumber;
    [HideInInspector]
    public int MinNumber;

    private int _currentCount;
    public int CurrentCount
    {
        get
        {
            return _currentCount;
        }
        set
        {
            // An inverted range is repaired first by raising MaxNumber: Min 1 with Max 0 makes Max
            // 1, so any value becomes 1.
            if (MaxNumber < MinNumber)
            {
                MaxNumber = MinNumber;
            }
            _currentCount = Mathf.Clamp(value, MinNumber, MaxNumber);
            CountText.text = _currentCount.ToString();
        }
    }

    void Awake()
    {
        EventTriggerListener.Get(IncreaseButton.gameObject).onDown = OnIncreaseButtonDown;
        EventTriggerListener.Get(IncreaseButton.gameObject).onUp = OnIncreaseButtonUp;
        EventTriggerListener.Get(DecreaseButton.gameObject).onDown = OnDecreaseButtonDown;
        EventTriggerListener.Get(DecreaseButton.gameObject).onUp = OnDecreaseButtonUp;
        // With both limits still at their default 0 this clamps to 0 and shows 0; Bag sets the
        // real range when an item is selected.
        CurrentCount = 1;
    }

    /// <summary>
    /// Shared by both buttons, so releasing either one ends the running hold loop.
    /// </summary>
    private bool IsButtonDown = false;

    public void OnIncreaseButtonUp(GameObject obj)
    {
        IsButtonDown = false;
    }

    public void OnIncreaseButtonDown(GameObject obj)
    {
        IsButtonDown = true;
        StartCoroutine(DetectAction(true));
    }

    public void OnDecreaseButtonUp(GameObject obj)
    {
        IsButtonDown = false;
    }

    public void OnDecreaseButtonDown(GameObject obj)
    {
        IsButtonDown = true;
        StartCoroutine(DetectAction(false));
    }

    IEnumerator DetectAction(bool isIncrease)
    {
        if (isIncrease)
        {
            CurrentCount++;
        }
        else
        {
            CurrentCount--;
        }

        yield return new WaitForSeconds(0.5f);

        while (IsButtonDown)
        {
            if (isIncrease)
            {
                CurrentCount++;
            }
            else
            {
                CurrentCount--;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
