using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Line markers beside the slot reels; line ids are 1-based (as WaterSlotFactory.SpwanLine).
/// </summary>
public class LineTypeDot : MonoBehaviour
{
    public List<GameObject> Dots = new List<GameObject>();

    public void DisableAllDot()
    {
        foreach (GameObject dot in Dots)
            dot.SetActive(false);
    }

    public void EnableAllDot()
    {
        foreach (GameObject dot in Dots)
            dot.SetActive(true);
    }

    public void EnableDot(int lineId)
    {
        if (lineId >= 1 && lineId <= Dots.Count)
            Dots[lineId - 1].SetActive(true);
    }
}
