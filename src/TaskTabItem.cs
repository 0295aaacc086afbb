/*
 * Task dialog tab whose write-only IsSeleted switches background sprite, text color and outline
 * together; ID is compared against Task.PageTypeEnum values.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskTabItem : MonoBehaviour
{
    public Image BackGround;
    public Sprite NormalSprite;
    public Sprite HightSprite;
    public Text TabText;
    public Color NormalColor;
    public Color HightColor;
    public Outline outline;
    public int ID;
    public bool IsSeleted
    {
        set
        {
            BackGround.sprite = value ? HightSprite : NormalSprite;
            TabText.color = value ? HightColor : NormalColor;
            outline.enabled = value;
        }
    }
}
