/*
 * Shows the sprite at the given index on a SpriteRenderer; a null or empty sprite list leaves it
 * unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeEffectSprite : MonoBehaviour
{
    public List<Sprite> TextImage;
    public SpriteRenderer DisplayText;

    public void SetSprite(int index)
    {
        if (TextImage!=null&&TextImage.Count>0)
        {
            DisplayText.sprite = TextImage[index];
        }
    }
}
