/*
 * Lists saved accounts so the player can log in as one or delete one. Start builds one
 * SwitchItemData per saved nickname, marks the first as selected and loads them into the scroller.
 * Selection changes go through OnItemSelectedChanged, which keeps a single item selected. OK looks
 * up the selected nickname's password and logs in, while rows call RemoveItem through the static
 * Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using EnhancedUI;

public class SwitchAccount : DialogBase
{
    #region 内部类
    public class SwitchItemData
    {
        public string NickName;
        public bool IsSelected;
    }
    #endregion

    #region 字段
    /// <summary>
    /// Set in Start so SwitchItem delete buttons can reach the open dialog; only the most recently
    /// started dialog is referenced.
    /// </summary>
    public static SwitchAccount Instance;
    public EnhancedScroller Scroller;
    private SwitchItemData SelectedItemData;

    private const float ItemHeight = 60;
    private List<object> AccountList = new List<object>();

    private SwitchItem SelectedItem;

    private Authen _authon = new Authen();
    #endregion

    #region 监控点击相应
    public void OnCloseButtonClicked()
    {
        DialogFactory.Instance.DeSpwan(transform);
    }
    #endregion

    #region 初始化弹窗提示框
    protected override void OnCreate()
    {

    }

    protected override void OnDispose()
    {

    }
    #endregion

    #region 初始化切换账号页面,获取账号信息
    void Start()
    {
        Instance = this;
        Scroller.itemSelected = OnItemSelectedChanged;
        // Entries follow the map's enumeration order; the first gets IsSelected so the list opens
        // with one account already chosen.
        if (_authon.AccountPassWordMap != null)
        {
            bool isFirstItem = true;
            foreach (KeyValuePair<string, string> item in _authon.AccountPassWordMap)
            {
                SwitchItemData itemData = new SwitchItemData();
                itemData.NickName = item.Key;
                itemData.IsSelected = isFirstItem ? true : false;
                isFirstItem = false;
                AccountList.Add(itemData);
            }
            
            Scroller.Reload(AccountList, ItemHeight);

        }
    }

    /// <summary>
    /// Clears the flag on both the previous view and its data object, because SwitchItem.SetData
    /// restores the highlight from the data flag.
    /// </summary>
    private void OnItemSelectedChanged(ListItemBase item)
    {
        if (SelectedItem != null)
        {
            SelectedItem.IsSelected = false;
        }
        if (SelectedItemData != null)
        {
            SelectedItemData.IsSelected = false;
        }
        SelectedItem = item as SwitchItem;
        SelectedItemData = SelectedItem.Data;
        if (SelectedItem != null)
        {
            SelectedItem.IsSelected = true;
            SoundControler.Instance.PlaySound(SoundTypeEnum.Flip);
        }
    }

    #endregion

    #region 
    public void OnOKButtonClicked()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Close);
        string userName = SelectedItemData.NickName;
        string password;
        // A nickname missing from the map ends the click silently and leaves the dialog open.
        if (!_authon.AccountPassWordMap.TryGetValue(userName, out password))
        {
            return;
        }

        _authon.LoginRequestEx(userName, password);
        DialogFactory.Instance.DeSpwan(transform);
    }

    #endregion

    #region 移除列表
    public void RemoveItem(SwitchItemData itemData)
    {
        AccountList.Remove(itemData);
        _authon.AccountPassWordMap.Remove(itemData.NickName);
        // Assigns the same map back to the property so its setter runs with the updated contents.
        _authon.AccountPassWordMap = _authon.AccountPassWordMap;
        Scroller.Refresh(AccountList, ItemHeight);
    } 
    #endregion
}
