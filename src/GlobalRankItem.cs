/*
 * Displays one leaderboard row inside the EnhancedUI scroller: SetData binds an S_RankListItem,
 * picks a medal background by position, shows the player's fields, and starts an async avatar
 * download. Selection state lives on the data object, so it survives view recycling. Setting it to
 * true calls ItemSelected, which GlobalRank receives through the scroller.
 */
using System;
using System.Collections.Generic;
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

public class GlobalRankItem : ListItemBase
{
    #region Unity Variable
    public Image RankBackImage;
    public Text RankText;
    public Text NickNameText;
    public Text VIPText;
    public Text OhterText;
    public List<Sprite> RankSprites;
    public Image _Avater;

    #endregion
    #region varible

    #endregion
    #region 属性
    private S_RankListItem _itemData;
    public S_RankListItem ItemData
    {
        get { return _itemData; }
    }
    /// <summary>
    /// Reads and writes go to the data object. Without data, reads are false and writes are
    /// ignored; only a true value triggers ItemSelected.
    /// </summary>
    public bool IsSelected
    {
        get
        {
            if (_itemData == null) { return false; }
            return _itemData.IsSelected;
        }
        set
        {
            if (_itemData != null)
            {
                _itemData.IsSelected = value;
                if (value)
                {
                    ItemSelected();

                }
            }
        }
    }
    public Sprite parent;
    #endregion
    #region 事件
    public override void SetData(object objectData)
    {
        // The placeholder sprite is set first, so a recycled view does not show the previous row's
        // avatar while the download runs.
        _Avater.sprite = parent;
        _itemData = objectData as S_RankListItem;

        if (_itemData != null)
        {
            AsyncImageDownload.Instance.SetAsyncImage(_itemData.avatar, _Avater, null, true);
            // Positions 0 to 3 use their own background sprite and anything later uses sprite 3.
            // For example, Index 7 gives sprite 3 and the text "8".
            int rankNumber = _itemData.Index > 3 ? 3 : _itemData.Index;
            RankBackImage.sprite = RankSprites[rankNumber];
            RankBackImage.SetNativeSize();

            // 设置排名，前三名不显示排名（显示图标），所以这里不显示
            RankText.text = _itemData.Index > 2 ? (_itemData.Index + 1).ToString() : string.Empty;
            NickNameText.text = _itemData.nickName;
            VIPText.text = _itemData.vip.ToString();
            OhterText.text = _itemData.scoreString;
            // Reapplying the stored flag re-fires ItemSelected for a row that was selected before
            // it scrolled away, such as row 0 after RefreshData.
            IsSelected = _itemData.IsSelected;
        }
    }

    public void OnClick()
    {
        IsSelected = true;
    }
    #endregion



}
