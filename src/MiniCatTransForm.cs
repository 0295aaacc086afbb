/*
 * Shows the small and big icon for a marquee cell index and returns whether that cell has an icon.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniCatTransForm : MonoBehaviour
{
    /// <summary>
    /// Cell 14 shows entry 1 of both lists; cells 9 and 21 map to -1 and, like unlisted indices,
    /// return false and leave the renderers unchanged.
    /// </summary>
    readonly Dictionary<int, int> IconDic = new Dictionary<int, int>() {
        {9,-1},
        {21,-1},
        {11,0},
        {14,1},
        {17,2},
        {20,3},
        {23,4},
        {5,5},
        {8,6},
        {2,7} };

    public List<Sprite> Smallicons;
    public List<Sprite> Bigicons;
    public SpriteRenderer SmallSprite;
    public SpriteRenderer BigSprite;

    public bool SetSpriteRenderer(int index)
    {
        if (IconDic.ContainsKey(index))
        {
            int value = IconDic[index];
            if (value != -1)
            {
                SmallSprite.sprite = Smallicons[value];
                BigSprite.sprite = Bigicons[value];
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
}
