/*
 * A scroller row that shows an ActivityItemAdapter's title and type icon and mirrors its selection
 * state. Both a click and binding data already flagged as selected go through the base
 * ItemSelected.
 */
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;
public class ActivityItem : ListItemBase
{
    public Sprite NewSprite;
    public Sprite HotSprite;
    public Sprite LimitSprite;
    public Sprite ActivitySprite;
    public Sprite NoticeSprite;

    public Sprite SelectedBackgroudSprite;
    public Sprite NomalBackgroundSprite;

    public Image Background;
    public Image TagImage;
    public Image TypeImage;
    public Text Title;
    public Image DarkImage;
    private bool _isSelected = false;
    [HideInInspector]
    public ActivityItemAdapter ItemData;

    public bool IsSelected
    {
        get { return _isSelected; }

        set
        {
            _isSelected = value;
            Background.sprite = value ? SelectedBackgroudSprite : NomalBackgroundSprite;
            // A selected row has DarkImage at half alpha (0.5); an unselected row has it opaque
            // white.
            DarkImage.color = value ? new Color(1, 1, 1, 0.5f) : Color.white;
        }
    }


    public override void SetData(object objectData)
    {
        ItemData = objectData as ActivityItemAdapter;
        if (ItemData != null)
        {
            Title.text = ItemData.Title;
        }

        IsSelected = ItemData.IsSelected;

        TypeImage.sprite = ItemData.IsActivity ? ActivitySprite : NoticeSprite;

        // Re-raising selection on bind lets a row whose data is flagged selected take the same
        // selection path as a click when it is bound.
        if (IsSelected)
        {
            ItemSelected();
        }
    }


    public void OnClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        ItemSelected();
    }

}
