/*
 * One cell of the bag grid. SetData loads the item's sprite and count, and IsSelected swaps the
 * border. A click forwards the cell to Bag.Instance.SelectedChangeed, but only once real item data
 * has been set.
 */
using UnityEngine;
using UnityEngine.UI;
public class BagItem : MonoBehaviour {

    public Image RenderImage;

    public Image BorderImage;

    public Sprite NormalBorderSprite;
    public Sprite SelectedBorderSprite;

    public Button BackgroundButton;

    public Text CounterText;

    private bool _isSelected;
    /// <summary>
    /// Swaps the border sprite only when the value actually changes.
    /// </summary>
    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            if (_isSelected != value)
            {
                _isSelected = value;
                BorderImage.sprite = value ? SelectedBorderSprite : NormalBorderSprite;
            }
        }
    }

    public S_BagItem ItemData;

    /// <summary>
    /// A null item or id 0 clears the counter and returns before ItemData is assigned, so ItemData
    /// keeps whatever it held before.
    /// </summary>
    public void SetData(S_BagItem item)
    {
        if (item == null)
        {
            if (CounterText != null)
            {
                CounterText.text = string.Empty;
            }
            return;
        }
        if (item.id == 0)
        {
            CounterText.text = string.Empty;
            return;
        }
        Sprite sprite = null;
        // Ids 215 to 219 use gift sprites numbered from 1, e.g. id 217 loads gift sprite 3; every
        // other id loads the prop sprite with the same id.
        if (item.id >= 215 && item.id <= 219)
        {
            sprite = ResourcesManager.LoadGiftSprite(item.id - 214);
        }
        else
        {
            sprite = ResourcesManager.LoadPropsSprite(item.id);
        }
        if (sprite != null)
        {
            RenderImage.gameObject.SetActive(true);
            RenderImage.sprite = sprite;
        }
        // The configured telephone-fare item shows its count through ConvertTelephoneFare2String
        // instead of as a plain number.
        if (item.id==ConfigManager.GameConfig.TelephoneFare)
        {
            CounterText.text = Utility.ConvertTelephoneFare2String(item.count);
        }
        else if (CounterText != null)
        {
            CounterText.text = item.count.ToString();
        }        
        ItemData = item;
    }

    public void OnClicked()
    {
        if (ItemData == null || ItemData.id == 0)
        {
            return;
        }
        Bag.Instance.SelectedChangeed(this);
    }

    public bool Enable
    {
        get { return BackgroundButton.enabled; }
        set { BackgroundButton.enabled = value; }
    }
}
