using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A center-war chip button (CenterWarControler.MultiButtons).
/// A chip the player cannot afford is greyed but still takes clicks: the controller then offers
/// the quick pay instead of betting.
/// </summary>
public class CenterWarMultiButton : MonoBehaviour
{
    public Image ButtonImage;
    public GameObject ClickEffect;

    private readonly Color DisableColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    private const float ClickEffectTime = 0.5f;

    private bool _isEnable;
    public bool IsEnable
    {
        get { return _isEnable; }
        set
        {
            _isEnable = value;
            ButtonImage.color = value ? Color.white : DisableColor;
        }
    }

    /// <summary>
    /// Shows the click effect for half a second.
    /// </summary>
    public void OnDisplayerClickEffect()
    {
        ClickEffect.SetActive(true);
        LeanTween.cancel(ClickEffect);
        LeanTween.delayedCall(ClickEffect, ClickEffectTime, () => { ClickEffect.SetActive(false); });
    }
}
