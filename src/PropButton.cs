/*
 * Drives a prop button: count or diamond price text, a VIP-gated sprite, a cooldown fill and a
 * click callback. Set Price before Count, since the Count setter reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropButton : MonoBehaviour
{
    public Image CDImage;
    public Image DiamondImage;
    public Image PropImage;
    public UnityEngine.UI.Text NumText;
    public Sprite EnableSprite;
    public Sprite DisableSprite;

    private int _acount;

    public GenericDelegate OnClickHandler;
    public long Price
    {
        get;
        set;
    }

    /// <summary>
    /// Stores the count clamped at 0 but first writes the value as given. At 0 the diamond icon
    /// shows, with the price placed OffsetX to its right, so an icon at x -20 puts the text at 15;
    /// a price of 0 hides both. Otherwise the text returns to NumberTransForm's position when that
    /// is set.
    /// </summary>
    public int Count
    {
        set
        {
            _acount = Mathf.Max(0, value);
            NumText.text = value.ToString();
            if(_acount == 0)
            {
                DiamondImage.gameObject.SetActive(true);
                if (Price > 0)
                {
                    NumText.text = Price.ToString();
                    NumText.transform.localPosition = new Vector3(DiamondImage.transform.localPosition.x + PropButton.OffsetX, 0, 0);
                }
                else
                {
                    DiamondImage.gameObject.SetActive(false);
                    NumText.text = string.Empty;
                }
            }
            else
            {
                if ( NumberTransForm != null )
                {
                    NumText.transform.localPosition = NumberTransForm.localPosition;
                }
                DiamondImage.gameObject.SetActive(false);
            }
        }
        get
        {
            return _acount;
        }
    }

    public Transform NumberTransForm = null;
    private const float OffsetX = 35;

    private int _vipLevel;
    /// <summary>
    /// Enables the button when the player's vip_level is at least this level.
    /// </summary>
    public int VIPLevel
    {
        set
        {
            _vipLevel = value;
            IsEnable = (Global.Instance.PlayerInfo.vip_level >= _vipLevel);
        }
        get
        {
            return _vipLevel;
        }
    }

    private bool _isEnable;
    public bool IsEnable
    {
        set
        {
            _isEnable = value;
            if (PropImage != null)
            {
                PropImage.sprite = (value ? EnableSprite : DisableSprite);
            }
        }
        get
        {
            return _isEnable;
        }
    }

    /// <summary>
    /// Counts as cooling down only when the button is enabled and the cooldown image is visible
    /// with a fill above 0.
    /// </summary>
    public bool IsInProgress
    {
        get
        {
            if (IsEnable && CDImage.gameObject.activeSelf && Progress > 0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A value of 0 hides the cooldown image; any other value shows it and sets its fill.
    /// </summary>
    public float Progress
    {
        set
        {
            CDImage.gameObject.SetActive(value != 0);
            CDImage.gameObject.GetComponent<Image>().fillAmount = value;
        }
        get
        {
            return CDImage.gameObject.GetComponent<Image>().fillAmount;
        }
    }

    public void OnClicked()
    {
        if (OnClickHandler != null)
        {
            OnClickHandler();
        }
    }
}
