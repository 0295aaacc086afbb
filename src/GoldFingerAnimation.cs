/*
 * Shows a settlement multiplier with digit sprites. Show hides all the renderers, splits the
 * number into decimal digits, and turns back on only the renderers that receive a digit.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 金手指动画
/// </summary>
public class GoldFingerAnimation : MonoBehaviour
{
    /// <summary>
    /// 展示文字的容器
    /// </summary>
    public GameObject Word;
    
    /// <summary>
    /// 数字需要的精灵
    /// </summary>
    public List<Sprite> NumberSprites;

    /// <summary>
    /// 需要渲染的SpriteRender
    /// </summary>
    public List<SpriteRenderer> Renders;

    private const int MaxNumberCount = 8;

    private const int InvalideNumber = -1;


	/// <summary>
    /// 根据结算倍数显示数字精灵图形
    /// </summary>
    /// <param name="multi">倍整数</param>
    public void Show(int multi)
    {
        //先把原有的显示的精灵干掉
        foreach (var item in Renders)
        {
            item.GetComponent<SpriteRenderer>().sprite = null;
            item.gameObject.SetActive(false);
        }

        //将 999999 -> [9,9,9,9,9,9,-1,-1]
        List<int> priceArray = new List<int>();
        // Digit i is (multi / 10^i) % 10 and is inserted at the front, while each power past the
        // number adds −1 at the back. So 123 becomes [1,2,3,−1,−1,−1,−1,−1], the digits fill
        // Renders from index 0, and 0 shows nothing.
        for (int i = 0; i < MaxNumberCount; i++)
        {
            int j = multi / (int)Mathf.Pow(10, i);
            if (j == 0)
            {
                priceArray.Add(InvalideNumber);
            }
            else
            {
                priceArray.Insert(0, j % 10);
            }
        }

        for (int i = MaxNumberCount - 1; i >= 0; i--)
        {
            if (priceArray[i] != InvalideNumber)
            {
                Renders[i].gameObject.SetActive(true);
                Renders[i].sprite = NumberSprites[priceArray[i]];
            }
        }
    }
}
