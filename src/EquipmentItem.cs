/*
 * One cannon tile. Reset stores the cannon type, loads its sprite and name, applies a state and
 * keeps the click handler. The EquipmentState setter maps each of the three states to a button
 * sprite, action text and color, lock icon and selection highlight. Clicks go to the handler with
 * this tile as the argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentItem : MonoBehaviour 
{
    public Sprite UserSprite;
    public Sprite NotUserSprite;
    public Text ActionText;
    public Text CannonNameText;
    public Image CannonImage;
    public Image SelectedImage;
    public Image LockImage;
    public Image ButtonImage;
    public Color UserColor;
    public Color NotUserColor;
    private int _CannonType;
    /// <summary>
    /// Set through Reset; while it is null, clicks do nothing.
    /// </summary>
    public GenericDelegate<EquipmentItem> ClickHandler;
    private EquipmentStateEnum _EquipmentState;
    public int CannonType
    {
        get
        { return _CannonType; }
    }
    public EquipmentStateEnum EquipmentState
    {
        get { return _EquipmentState; }
        // Assigning the state drives every visual on the tile, so the Image and Text fields must
        // be wired before it is set.
        set
        {
            _EquipmentState = value;
            switch (value)
            {
                case EquipmentStateEnum.NotOwn:
                    ButtonImage.sprite = NotUserSprite;
                    ActionText.text = Word.Equipment_Buy;
                    ActionText.color = NotUserColor;
                    LockImage.gameObject.SetActive(true);
                    SelectedImage.gameObject.SetActive(false);
                    break;
                case EquipmentStateEnum.OwnNotUse:
                    ButtonImage.sprite = NotUserSprite;
                    ActionText.text = Word.Equipment_OwnNotUse;
                    ActionText.color = NotUserColor;
                    LockImage.gameObject.SetActive(false);
                    SelectedImage.gameObject.SetActive(false);
                    break;
                case EquipmentStateEnum.OwnUse:
                    ButtonImage.sprite = UserSprite;
                    ActionText.text = Word.Equipment_OwnUse;
                    ActionText.color = UserColor;
                    LockImage.gameObject.SetActive(false);
                    // The tile in use always shows the highlight. The other two states hide it,
                    // which also clears a highlight set by Equipment.OnClickItem.
                    SelectedImage.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }
    }

    public void Reset(int cannonType, EquipmentStateEnum state, GenericDelegate<EquipmentItem> clickHandler)
    {
        _CannonType = cannonType;
        CannonImage.sprite = ResourcesManager.LoadGunSprite(cannonType);
        // Each Reset replaces the handler, so the handler from the most recent call is the one
        // clicks use.
        EquipmentState = state;
        this.ClickHandler = clickHandler;
        CannonNameText.text = Word.GetCannonName(cannonType);
    }

    public void OnButtonClick()
    {
        if (ClickHandler != null)
        {
            ClickHandler(this);
        }
    }

    /// <summary>
    /// OwnNotUse is the first member, so a tile that was never reset reports it, even though none
    /// of its visuals were applied.
    /// </summary>
    public enum EquipmentStateEnum
    {
        OwnNotUse,
        OwnUse,
        NotOwn
    }

}
