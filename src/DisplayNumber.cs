/*
 * Shows a number from 0 to 99 as two sprites, tens and ones, each taken from a list indexed by
 * digit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisplayNumber : MonoBehaviour
{
    public List<Sprite> NumberSprites;
    public Image TenImage, OneImage;
    int _numeber;
    public int Number
    {
        set
        {
            // Values outside 0 to 99, or equal to the current one, are ignored; 47 shows sprites 4
            // and 7.
            if (value > 99 || value < 0 || _numeber == value)
                return;
            _numeber = value;
            int ten = value / 10;
            int one = value % 10;
            TenImage.sprite = NumberSprites[ten];
            OneImage.sprite = NumberSprites[one];
        }
        get { return _numeber; }
    }
}
