/*
 * Row view for one saved account in the switch-account list. SetData binds the row to its
 * SwitchItemData, and the IsSelected setter writes the flag into that shared data object and swaps
 * the background and delete-button sprites. Clicks report selection through ItemSelected and
 * deletion through SwitchAccount.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

using EnhancedUI;

public class SwitchItem : ListItemBase
{
    #region 字段
    public Text NickName;
    public Image ItemBackImage;
    public Sprite NormalSprite;
    public Sprite HighLightSprite;
    public GameObject DeleteButton;
    public Sprite NormalDeletedButton;
    public Sprite HeighDeletedButton;

    private SwitchAccount.SwitchItemData _data;
    private Authen _authon = new Authen();
	#endregion

	#region 属性
	public SwitchAccount.SwitchItemData Data
    {
        get { return _data; }
    }

    /// <summary>
    /// Both accessors go through _data, so SetData must run first.
    /// </summary>
    public bool IsSelected
    {
        get { return _data.IsSelected; }

        set
        {
            _data.IsSelected = value;
            ItemBackImage.sprite = value ? HighLightSprite : NormalSprite;
            DeleteButton.GetComponent<Image>().sprite = value ? HeighDeletedButton : NormalDeletedButton;
        }
    }
	#endregion

	#region 设置item数据
	public override void SetData(object objectData)
    {
        _data = objectData as SwitchAccount.SwitchItemData;
        NickName.text = _data.NickName;
        IsSelected = _data.IsSelected;
        // A row that is created already selected also raises ItemSelected, so the dialog records
        // it as the current selection.
        if (IsSelected)
        {
            ItemSelected();
        }
        // The delete button is hidden on the row for the account currently in use, so that account
        // cannot be removed from the list.
        DeleteButton.SetActive(_data.NickName != _authon.CurUserName);
    }
	#endregion

	#region
	public void OnClick()
    {
        IsSelected = true;
        ItemSelected();
    }
    #endregion

    #region
    public void OnDeleteButtonClicked()
    {
        SwitchAccount.Instance.RemoveItem(_data);
    }
	#endregion

}
