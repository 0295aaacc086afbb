using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab button that shows a checked or an unchecked look.
/// </summary>
public class ToggleButton : MonoBehaviour
{
    public Image TargetImage;
    public Sprite CheckedSprite;
    public Sprite UncheckedSprite;
    /// <summary>
    /// Optional marks shown only while checked.
    /// </summary>
    public GameObject CheckedObject;

    public bool IsChecked
    {
        set
        {
            if (TargetImage != null)
                TargetImage.sprite = value ? CheckedSprite : UncheckedSprite;
            if (CheckedObject != null)
                CheckedObject.SetActive(value);
        }
    }
}
