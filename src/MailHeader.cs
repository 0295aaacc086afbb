/*
 * One row in the mail list, bound to an S_MailItem. Selection is kept both in _isSelected and in
 * ItemData.IsSelected; the setter keeps the two equal and swaps the background sprite. SetData
 * restores that state when the row is bound, and calls ItemSelected for a pre-selected mail. The
 * icon shows the unread sprite for status 0 and the read sprite otherwise.
 */
using System;
using UnityEngine;
using EnhancedUI;
using UnityEngine.UI;

public class MailHeader : ListItemBase
{
    public Image Icon;
    public Sprite UnReadIcon;
    public Sprite ReadIcon;
    public Text Title;
    public Text SendTime;
    public Sprite NormalBackSprite;
    public Sprite SelectedBackSprite;
    public Image BackgroundImage;
    private bool _isSelected;
    private static readonly Color SelectedDard = new Color(1f, 1f, 1f, 0.4f);

    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            _isSelected = value;
            BackgroundImage.sprite = value ? SelectedBackSprite : NormalBackSprite;
            // Before the first SetData, ItemData is null and only the background changes.
            if (ItemData != null)
            {
                ItemData.IsSelected = value;
            }
        }
    }

    public S_MailItem ItemData;

    public override void SetData(System.Object objectData)
    {
        ItemData = objectData as S_MailItem;
        if (ItemData == null) return;

        // The look is restored from the data flag, so a selection survives rebinding.
        IsSelected = ItemData.IsSelected;
        if (ItemData.IsSelected)
        {
            ItemSelected();
        }

        Title.text = ItemData.title;
        DateTime sendTime = Utility.ConvertIntDateTime(ItemData.time);
        DateTime clearTime = Utility.ConvertIntDateTime(ItemData.clearTime);
        var DateDelta = clearTime - sendTime;
        // The send time uses DateTime's default ToString, not Word.DateTimeFormat.
        SendTime.text = Utility.ConvertIntDateTime(ItemData.time).ToString();
        Icon.sprite = ItemData.status == 0 ? UnReadIcon : ReadIcon;
    }

    public void OnClick()
    {
        IsSelected = true;
        ItemSelected();
    }

    /// <summary>
    /// Re-reads ItemData.status without changing it, so the icon follows whatever the data
    /// currently holds.
    /// </summary>
    public void SetReadFlag()
    {
        Icon.sprite = ItemData.status == 0 ? UnReadIcon : ReadIcon;
    }
}
