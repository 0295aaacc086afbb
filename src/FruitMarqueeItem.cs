/*
 * One marquee cell with three visual layers: a highlight image for the moving trail, a Light
 * object for an occupied cell and a Flashing object for a winning cell, plus an optional BetItem
 * animator. IsHighLight and SetSeletedState record FruitState, which the marquee control reads to
 * find flashing cells. IsDark tints the cell and its icon half gray.
 */
using UnityEngine;
using UnityEngine.UI;

public class FruitMarqueeItem : MonoBehaviour
{
    public enum FruitItemState
    {
        Normal,
        HighLight,
        Seleted,
        Flash
    }
    public GameObject Flashing;
    public GameObject Light;
    public GameObject LightImage;
    public Image IconImage;
    public Animator BetItem;

    readonly int FlashTimes = 3;
    Color DarkColor = new Color(.5f, .5f, .5f);
    Image _marqueeImage;
    /// <summary>
    /// Looks up the Image on first use and caches it.
    /// </summary>
    Image MarqueeImage
    {
        get
        {
            if (_marqueeImage == null)
            {
                _marqueeImage = GetComponent<Image>();
            }
            return _marqueeImage;
        }
    }
    bool _isHighLight;
    bool _isSeleted;
    private FruitItemState fruitState;

    void Start()
    {
    }

    public bool IsHighLight
    {
        set
        {
            _isHighLight = value;
            LightImage.SetActive(value);
            // Clearing the highlight resets FruitState to Normal, even from Seleted or Flash.
            FruitState = value ? FruitItemState.HighLight : FruitItemState.Normal;
        }
        get { return _isHighLight; }
    }

    //只操作占格状态
    public bool IsSeleted
    {
        set
        {
            _isSeleted = value;
            // Setting true only turns Light on; setting false also stops flashing and the BetItem
            // Flash parameter, without changing FruitState.
            if (value)
            {
                Light.SetActive(true);
            }
            else
            {
                Light.SetActive(false);
                Flashing.SetActive(false);
                if(BetItem != null)
					BetItem.SetBool("Flash", false);
            }
        }
        get { return _isSeleted; }
    }

    public FruitItemState FruitState
    {
        get
        {
            return fruitState;
        }

        set
        {
            fruitState = value;
        }
    }

    //0 占格，1 闪烁
    public void SetSeletedState(int state)
    {
        // IsSeleted turns Light on first; state 0 keeps it, and any other state swaps it for
        // Flashing. FruitState becomes Flash only when a BetItem exists.
        IsSeleted = true;
        if (state ==0 )
        {
            Light.SetActive(true);
            Flashing.SetActive(false);
            FruitState = FruitItemState.Seleted;
        }
        else
        {
            Light.SetActive(false);
            Flashing.SetActive(true);
            if (BetItem!=null)
            {
                BetItem.SetBool("Flash", true);
                FruitState = FruitItemState.Flash;
            }
            
        }
    }
    bool _isDark;

    public bool IsDark
    {
        get { return _isDark; }
        set
        {
            _isDark = value;
            MarqueeImage.color = value ? DarkColor : Color.white;
            IconImage.color = value ? DarkColor : Color.white;
        }
    }
}
