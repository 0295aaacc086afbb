/*
 * Shows a number as digit sprites for 3 seconds and then destroys its own GameObject. SetNumber
 * splits the number into digits with Utility.CutNumberOneByOne; the first two images use purple
 * sprites and the rest red.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/* 倍率显示组件*/
public class MultiDisplay : MonoBehaviour
{
    public List<Sprite> RedNumber;
    public List<Sprite> PurpleNumber;
    public List<Image> NunberImage;
    private List<int> listNumber = new List<int>();
    private float DestroyTime = 3f;
    void Start()
    {

    }

    void Update()
    {
        // The lifetime counts down from the first Update, not from SetNumber.
        DestroyTime -= Time.deltaTime;
        if (DestroyTime < 0)
        {
            Object.Destroy(this.gameObject);
        }
    }

    public void SetNumber(int number)
    {
        listNumber = Utility.CutNumberOneByOne(listNumber, number);
        for (int index = 0; index < NunberImage.Count; index++)
        {
            // Each digit indexes the sprite list directly, so every list needs entries for 0
            // through 9.
            NunberImage[index].sprite = index > 1 ? RedNumber[listNumber[index]] : PurpleNumber[listNumber[index]];
        }
    }
}
