/*
 * Displays one fruit-machine card and drives its visual states. Setting State swaps the card
 * sprite between the enabled and disabled lists and spawns or despawns pooled overlays from
 * WaterSlotFactory: a scroll animation, a blink effect, a character and a border. The Transform
 * fields hold those overlays so that later states can return them to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaterSlotItem : MonoBehaviour
{
    public Image RenderImage;
    public List<Sprite> EnableCardList;
    public List<Sprite> DisableCardList;

    /// <summary>
    /// _cardType is 1-based: card type 1 uses index 0 of both sprite lists.
    /// </summary>
    private int _cardType;
    private int _borderType;
    /// <summary>
    /// The Appear bounce moves the image down by StayAnimationOffset over StayAnimationTime, then
    /// back up over the same time.
    /// </summary>
    private const float StayAnimationTime = 0.15f;
    private const float StayAnimationOffset = 5;
    private Transform _scrollAnimation;
    private Transform _character;
    private Transform _border;
    private Transform _ShanShuo;
    private WaterCardStateEnum _state;

    /// <summary>
    ///  水果机卡片类型
    /// </summary>
    public int CardType
    {
        get { return _cardType; }
        set { _cardType = value; }
    }

    public int BorderType
    {
        get { return _borderType; }
        set { _borderType = value; }
    }

    public bool IsSelected
    {
        get;set;
    }

    /// <summary>
    ///  当前线段的数目
    /// </summary>
    public int LineItemsCount
    {
        get;set;
    }

    /// <summary>
    /// Write-only. Each assignment runs its effects immediately, even when the value equals the
    /// current state.
    /// </summary>
    public WaterCardStateEnum State
    {
        set
        {
            switch(value)
            {
                case WaterCardStateEnum.Appear:
                    // The scroll overlay is removed before the bounce so the card face is visible.
                    HiddenScrollAnimation();
                    DisplayAppearAnimation();
                    RenderImage.sprite = EnableCardList[_cardType - 1];
                    break;
                case WaterCardStateEnum.BeChosen:
                    // This temporary border is returned to the pool after 0.9 seconds.
                    _border = WaterSlotFactory.Insance.SpwanBorder(BorderType);
                    _border.transform.position = transform.position;
                    LeanTween.delayedCall(gameObject, 0.9f, delegate() {
                        WaterSlotFactory.Insance.DeSpwan(_border);
                    });
                    break;
                case WaterCardStateEnum.DisplayAnimation:
                    // A selected card hides its image and shows a character and a border at its
                    // position; any other card switches to its disabled sprite.
                    if (IsSelected)
                    {
                        RenderImage.gameObject.SetActive(false);
                        _character = WaterSlotFactory.Insance.SpwanCharacter(_cardType);
                        _character.transform.position = transform.position;
                        _border = WaterSlotFactory.Insance.SpwanBorder(BorderType);
                        _border.transform.position = transform.position;
                    }
                    else
                    {
                        RenderImage.sprite = DisableCardList[_cardType - 1];
                    }
                    break;
                case WaterCardStateEnum.ShowResult:
                    // The overlays from DisplayAnimation are returned and their fields cleared, so
                    // a repeated ShowResult does not despawn them twice.
                    if (_border != null)
                    {
                        WaterSlotFactory.Insance.DeSpwan(_border);
                        _border = null;
                    }
                    if (_character != null)
                    {
                        WaterSlotFactory.Insance.DeSpwan(_character);
                        _character = null;
                    }
                    RenderImage.gameObject.SetActive(true);
                    if (IsSelected)
                    {
                        RenderImage.sprite = EnableCardList[_cardType - 1];
                    }
                    else
                    {
                        RenderImage.sprite = DisableCardList[_cardType - 1];
                    }
                    break;
                case WaterCardStateEnum.Init:
                    RenderImage.sprite = EnableCardList[_cardType - 1];
                    // This delayed call is not tied to the card's GameObject. The blink effect it
                    // spawns stays until RandomScroll removes it.
                    LeanTween.delayedCall(0.5f, delegate() {
                        // 播放闪烁动画
                        _ShanShuo = WaterSlotFactory.Insance.Spwan(WaterSlotFactory.PrefabTypeEnum.ShanShuo);
                        _ShanShuo.transform.position = transform.position;
                        Debug.Log(transform.position);
                    });
                    break;
                case WaterCardStateEnum.Normal:
                    RenderImage.sprite = EnableCardList[_cardType - 1];
                    break;
                case WaterCardStateEnum.RandomScroll:
                    ShowScrollAnimation();
                    break;
            }
            _state = value;
        }
    }

    private void DisplayAppearAnimation()
    {
        LeanTween.moveLocalY(RenderImage.gameObject, -StayAnimationOffset, StayAnimationTime).setEase(LeanTweenType.easeOutQuad);
        LeanTween.delayedCall(RenderImage.gameObject, StayAnimationTime, delegate () {
            LeanTween.moveLocalY(RenderImage.gameObject, 0, StayAnimationTime).setEase(LeanTweenType.easeInQuad);
        });
    }

    private void ShowScrollAnimation()
    {
        // 播放滚动中的动画
        if (_ShanShuo != null)
        {
            WaterSlotFactory.Insance.DeSpwan(_ShanShuo);
            _ShanShuo = null;
        }
        _scrollAnimation = WaterSlotFactory.Insance.Spwan(WaterSlotFactory.PrefabTypeEnum.ScrollAimation);
        // The world position is kept while parenting; the local scale and position are then reset
        // so the overlay sits centered on the card at the card's scale.
        _scrollAnimation.SetParent(transform, true);
        _scrollAnimation.localScale = Vector3.one;
        _scrollAnimation.localPosition = Vector3.zero;
    }

    private void HiddenScrollAnimation()
    {
        // The null check lets Appear call this when no scroll is active.
        if (_scrollAnimation != null)
        {
            WaterSlotFactory.Insance.DeSpwan(_scrollAnimation);
            _scrollAnimation = null;
        }
    }

}
