/*
 * Paints a win/lose grid of ten columns from a list of rounds. Each round is a list of row flags,
 * and the rounds are right-aligned so the last round lands in column 9.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BullfightTrend : MonoBehaviour
{
	public Sprite WinSprite;
	public Sprite LoseSprite;
    public Sprite TransParentSprite;
	public Transform Parent;
    const int TREND_COUNT = 10;

	public void SetData (List<List<bool>> data)
    {
        // Null or empty data leaves the grid as it was.
        if (data == null || data.Count == 0)
        {
            return;
        }
        // With fewer than ten rounds, the leading columns are blanked using the first round's row
        // count. For example, 7 rounds blank columns 0 to 2 and leave start at 3, so the rounds
        // fill columns 3 to 9.
        int start = 0;
        for (; start + data.Count < TREND_COUNT; start++)
        {
            for (int j = 0; j < data[0].Count; j++)
            {
                Transform child = VisualTreeHelper.FindChild(Parent, string.Format("{0}_{1}", j + 1, start));
                child.GetComponent<Image>().sprite = TransParentSprite;
            } 
        }
        for (int i = 0; i < data.Count; i++)
		{
				for (int j = 0; j < data[i].Count; j++)
				{
                    // Child names are "{row}_{column}", with the row counted from 1 and the rounds
                    // filling the columns after the blank ones.
                    Transform child = VisualTreeHelper.FindChild(Parent, string.Format("{0}_{1}", j + 1, start + i));
					child.GetComponent<Image>().sprite = data[i][j] ? WinSprite : LoseSprite;
				}
		}
	}

	public void OnCloseButtonClicked()
	{
		BullFightFactory.Instance.DeSpwan(transform);
	}
}
