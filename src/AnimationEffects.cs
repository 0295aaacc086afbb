/*
 * Two components pop a dialog in with a scale tween and dim a shared full-screen overlay that is
 * found by name in the scene. Begin fades the overlay's Image alpha from 0 to ToAlpha, only if the
 * overlay is fully clear, and sets its GUIRayIgnore.Isignore to false. End puts the alpha back to
 * 0 and sets Isignore again, but only when no LevelUpReward object exists and no other active
 * DialogOpenAnimation sits under the overlay, so stacked dialogs share one dim layer.
 * DelayOpenAnimation starts through its _AnimotionDelegate, while DialogOpenAnimation starts from
 * OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class DelayOpenAnimation : MonoBehaviour
{
    private GameObject _blackImage;
    public GenericDelegate _AnimotionDelegate;
    public bool IsAuto = true;
    public float ToAlpha = 0.8f;
    /// <summary>
    /// Finds the overlay lazily and caches it, and the lottery overlay wins over the generic one. A
    /// failed lookup leaves the cache null, so the scene is searched again on the next access.
    /// </summary>
    private GameObject BlackImage
    {
        get
        {
            if (this._blackImage == null)
            {
                var lottery = GameObject.Find("LotteryBlackImage");
                if (lottery != null)
                {
                    this._blackImage = lottery;
                }
                else
                {
                    this._blackImage = _blackImage = GameObject.Find("BlackImage");
                }
            }
            return this._blackImage;
        }
        
    }

    /// <summary>
    /// Runs only when _AnimotionDelegate is invoked. It resets the scale to 0.8 even when IsAuto is
    /// off, so the dialog stays small until Begin runs.
    /// </summary>
    private void OnEnableDelegate()
    {
        this.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        if (IsAuto)
            Begin();
    }

    private void OnDisable()
    {
        if (IsAuto)
            End();
    }

    /// <summary>
    /// Does nothing without an overlay. The colour is read once and its RGB kept, so only alpha
    /// animates. Both tweens are bound to this gameObject, which lets End stop them with
    /// LeanTween.cancel.
    /// </summary>
    public void Begin()
    {
        if (BlackImage != null)
        {
            LeanTween.scale(gameObject, new Vector3(1, 1, 0), 0.2f).setFrom(new Vector3(0.8f, 0.8f, 0.8f)).setEase(LeanTweenType.easeOutBack);
            Color backcolor = BlackImage.GetComponent<Image>().color;
            if (backcolor.a == 0)
            {
                LeanTween.value(gameObject, delegate(float v)
                {
                    BlackImage.GetComponent<Image>().color = new Color(backcolor.r, backcolor.g, backcolor.b, v);
                }, 0f, ToAlpha, 0.4f);
            }
            BlackImage.GetComponent<GUIRayIgnore>().Isignore = false;
        }
    }

    /// <summary>
    /// Removing before adding keeps at most one subscription of OnEnableDelegate on the delegate.
    /// </summary>
    void Awake()
    {
        _AnimotionDelegate -= OnEnableDelegate;
        _AnimotionDelegate += OnEnableDelegate;
    }

    /// <summary>
    /// Resets the scale even when the overlay stays dim, so the next Begin pops from 0.8. Only the
    /// last dialog over the overlay restores alpha 0 and the ignore flag; with two active dialogs
    /// under it, closing one leaves it dimmed.
    /// </summary>
    public void End()
    {
        if (BlackImage == null)
            return;
        this.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        Color backcolor = BlackImage.GetComponent<Image>().color;
        if (IsBlackImageIgnore)
        {
            LeanTween.cancel(gameObject);
            BlackImage.GetComponent<Image>().color = new Color(backcolor.r, backcolor.g, backcolor.b, 0);
            BlackImage.GetComponent<GUIRayIgnore>().Isignore = true;
        }
    }
    /// <summary>
    /// Returns true when the overlay may be cleared. It returns false if a LevelUpReward object
    /// exists or if any other active child of the overlay carries DialogOpenAnimation; this
    /// component's own transform is skipped.
    /// </summary>
    private bool IsBlackImageIgnore
    {
        get
        {
            var levelUprewad = GameObject.Find("LevelUpReward");
            if (levelUprewad != null)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < BlackImage.transform.childCount; i++)
                {
                    var trans = BlackImage.transform.GetChild(i);
                    if (trans.gameObject.activeSelf && trans != this.transform && trans.GetComponent<DialogOpenAnimation>() != null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    void Start()
    { }

    /// <summary>
    /// Routes destruction through OnDisable, so End runs here only when IsAuto is set.
    /// </summary>
    void OnDestroy()
    {
        OnDisable();
    }
}

public class DialogOpenAnimation : MonoBehaviour
{
    private GameObject _blackImage;
    public bool IsAuto = true;
    public float ToAlpha = 0.8f;
    public bool IsFullScreen;
    /// <summary>
    /// Uses the same lazy, cached lookup with a longer priority order: lottery, then center war,
    /// then fruit machine, then the generic overlay. All three named searches run on every uncached
    /// access.
    /// </summary>
    private GameObject BlackImage
    {
        get
        {
            if (this._blackImage == null)
            {
                var centerblackImage = GameObject.Find("CenterWarBlackImage");
                var lottery = GameObject.Find("LotteryBlackImage");
                var fruitmachine = GameObject.Find("FruitMachineBlackImage");
                if (lottery != null)
                {
                    this._blackImage = lottery;
                }
                else if (centerblackImage != null)
                {
                    this._blackImage = centerblackImage;
                }
                else if (fruitmachine != null)
                {
                    this._blackImage = fruitmachine;
                }
                else
                {
                    this._blackImage = GameObject.Find("BlackImage");
                }
            }
            return this._blackImage;
        }
    }

    void OnEnable()
    {
        if (IsAuto)
            Begin();
    }

    /// <summary>
    /// Unlike DelayOpenAnimation, End runs on disable whatever IsAuto holds.
    /// </summary>
    void OnDisable()
    {
        End();
    }

    /// <summary>
    /// Full-screen dialogs skip the 0.2 to 1 scale pop over 0.3 seconds and only dim the overlay.
    /// The fade still runs only when the overlay alpha is 0.
    /// </summary>
    public void Begin()
    {
        if (BlackImage != null)
        {
            if (!IsFullScreen)
            {
                LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0.3f).setFrom(new Vector3(0.2f, 0.2f, 0.2f)).setEase(LeanTweenType.easeOutBack);
            }
            Color backcolor = BlackImage.GetComponent<Image>().color;
            if (backcolor.a == 0)
            {
                LeanTween.value(gameObject, delegate(float v)
                {
                    BlackImage.GetComponent<Image>().color = new Color(backcolor.r, backcolor.g, backcolor.b, v);
                }, 0f, ToAlpha, 0.4f);
            }
            BlackImage.GetComponent<GUIRayIgnore>().Isignore = false;
        }
    }

    public void End()
    {
        if (BlackImage == null)
            return;

        Color backcolor = BlackImage.GetComponent<Image>().color;
        if (IsBlackImageIgnore)
        {
            LeanTween.cancel(gameObject);
            BlackImage.GetComponent<Image>().color = new Color(backcolor.r, backcolor.g, backcolor.b, 0);
            BlackImage.GetComponent<GUIRayIgnore>().Isignore = true;
            
        }
    }
    private bool IsBlackImageIgnore
    {
        get
        {
            var levelUprewad = GameObject.Find("LevelUpReward");
            if (levelUprewad != null)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < BlackImage.transform.childCount; i++)
                {
                    var trans = BlackImage.transform.GetChild(i);
                    if (trans.gameObject.activeSelf && trans != this.transform && trans.GetComponent<DialogOpenAnimation>() != null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Repeats the OnEnable entry, so with IsAuto set, Begin is called from both OnEnable and Start
    /// when the object is first enabled.
    /// </summary>
    void Start()
    { 
        OnEnable();
    }

    void OnDestroy()
    {
        OnDisable();
    }
}
