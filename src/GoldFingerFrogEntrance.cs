/*
 * Keeps a count for each of the four item ids 233 through 236 and writes those counts into four UI
 * texts. InitCrystalCount rebuilds all counts from a bag list, and IncreaseCroutalCount adds one
 * to a single count; both then refresh every text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoldFingerFrogEntrance : MonoBehaviour
{
    public List<Text> CrtstalTexts;
    private List<int> CrystalCounts = new List<int>() { 0, 0, 0, 0 };

    public void IncreaseCroutalCount(int crystalType)
    {
        // Ids map to slots by offset, so id 235 goes to index 2. Ids outside the range are ignored
        // and trigger no refresh.
        if (crystalType >= 233 && crystalType <= 236)
        {
            CrystalCounts[crystalType - 233]++;
            UpdateCounts();
        }
    }

    public void InitCrystalCount(List<S_BagItem> bagInfo)
    {
        CrystalCounts = new List<int>() { 0, 0, 0, 0 };
        foreach (S_BagItem item in bagInfo)
        {
            if (item.id >= 233 && item.id <= 236)
            {
                CrystalCounts[item.id - 233] = item.count;
            }
        }
        UpdateCounts();
    }

    private void UpdateCounts()
    {
        for (int i = 0; i < CrystalCounts.Count; i++)
        {
            CrtstalTexts[i].text = CrystalCounts[i].ToString();
        }
    }
}
