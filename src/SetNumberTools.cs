/*
 * Writes a number one digit per Text, with NumberTexts[0] holding the ones digit, and can restart
 * a light effect object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SetNumberTools : MonoBehaviour
{
    public List<Text> NumberTexts;
    [HideInInspector]
    public long CurValue = 0;

    public GameObject LightEffect;

    public void SetTargetNumber(long target)
    {
        // Clearing first leaves higher positions blank: 305 fills texts 0 to 2 with 5, 0 and 3.
        Clear();
        CurValue = target;
        if (NumberTexts.Count > 0)
        {
            List<long> currentlist = SplitNumber(target);

            // Digits are stored lowest first, so removing from the front drops the lowest ones and
            // keeps the ten highest; NumberTexts needs an entry for each remaining digit.
            if (currentlist.Count > 10)

            {
                int listcount = currentlist.Count;
                for (int i = 0; i < (listcount - 10); i++)
                {
                    currentlist.RemoveAt(0);
                }
            }
            for (int i = 0; i < currentlist.Count; i++)
            {
                NumberTexts[i].text = currentlist[i].ToString();
            }
        }
    }

    public void TriggerEffect()
    {
        if (LightEffect != null)
        {
            // Deactivating first makes SetActive(true) a fresh activation even when the effect was
            // already on, so its enable-time behavior runs again.
            if (LightEffect.activeSelf)
            {
                LightEffect.SetActive(false);
            }

            LightEffect.SetActive(true);
        }
    }

    List<long> SplitNumber(long number)
    {
        var powernumber = number.ToString().Length;
        List<long> splitNumbers = new List<long>();
        for (int i = 0; i < powernumber; i++)
        {
            long temp = (number / (long)Mathf.Pow(10f, i)) % 10;
            splitNumbers.Add(temp);
        }

        return splitNumbers;
    }

    void Clear()
    {
        if (NumberTexts != null)
            foreach (var item in NumberTexts)
            {
                item.text = string.Empty;
            }
    }
}
