/*
 * One multiplier button whose Status setter sets the lock icon, text color, outline color and
 * background for four states. Lock and Disable dim the text and hide the background. Enable shows
 * a transparent background with bright text, and Selected makes the background opaque with a
 * colored outline.
 */
using UnityEngine;
using UnityEngine.UI;



public class ExcessCannonMultiItem : MonoBehaviour
{
    public GameObject LockImage;
    public Text MultiText;
    public Image SelectedBackground;
    /// <summary>
    /// The multiplier this button stands for; ExcessCannonMulti matches it against the role's list
    /// and the selected multiplier.
    /// </summary>
    public int Multi;
    private StatusEnum _status;
    /// <summary>
    /// White at 153/255 alpha, about 60% opacity, used for items that cannot be chosen.
    /// </summary>
    readonly Color DarkTextColor = new Color(255f / 255f, 255f / 255f, 255f / 255f, 153f / 255f);
    readonly Color LightTextColor = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
    /// <summary>
    /// Red 102/255 (0.4), green 0.13, no blue, full alpha.
    /// </summary>
    readonly Color SelectedOutLineColor = new Color(102f / 255f, 0.13f, 0f / 255f, 255f / 255f);
    readonly Color NormalOutLineColor = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
    /// <summary>
    /// Zero alpha, so the active background of an Enable item draws nothing.
    /// </summary>
    readonly Color TransParentButtonColor = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0f / 255f);
    readonly Color NormalButtonColor = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);

    public StatusEnum Status
    {
        get
        {
            return _status;
        }
        set
        {
            _status = value;
            // Every state sets all five visuals, so nothing from a previous state carries over.
            switch (value)
            {
                case StatusEnum.Lock:
                    // Lock differs from Disable only in showing the lock icon.
                    LockImage.SetActive(true);
                    MultiText.color = DarkTextColor;
                    SelectedBackground.gameObject.SetActive(false);
                    MultiText.GetComponent<Outline>().effectColor = NormalOutLineColor;
                    SelectedBackground.color = TransParentButtonColor;
                    break;
                case StatusEnum.Disable:
                    LockImage.SetActive(false);
                    MultiText.color = DarkTextColor;
                    SelectedBackground.gameObject.SetActive(false);
                    MultiText.GetComponent<Outline>().effectColor = NormalOutLineColor;
                    SelectedBackground.color = TransParentButtonColor;
                    break;
                case StatusEnum.Enable:
                    LockImage.SetActive(false);
                    MultiText.color = LightTextColor;
                    SelectedBackground.gameObject.SetActive(true);
                    MultiText.GetComponent<Outline>().effectColor = NormalOutLineColor;
                    SelectedBackground.color = TransParentButtonColor;
                    break;
                case StatusEnum.Selected:
                    LockImage.SetActive(false);
                    MultiText.color = LightTextColor;
                    SelectedBackground.gameObject.SetActive(true);
                    MultiText.GetComponent<Outline>().effectColor = SelectedOutLineColor;
                    SelectedBackground.color = NormalButtonColor;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Enable is the first member, so _status reads Enable before any assignment, even though no
    /// visuals were set.
    /// </summary>
    public enum StatusEnum
    {
        Enable,
        Lock,
        Disable,
        Selected
    }
}
