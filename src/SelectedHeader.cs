/*
 * Avatar picker dialog. When its container is empty it fills it with one HeaderItem per configured
 * avatar URL, ten in all, and then marks the item whose URL matches the player's avatar. A click
 * moves the selection, calls ChangeAvatar with the new URL and shows the loading indicator.
 * OnChangedAvatar hides it and, when the reply has no error, stores the selected URL on the player
 * and raises the change event.
 */
using UnityEngine;

/// <summary> 头像选择窗口 </summary>
public class SelectedHeader : DialogBase
{
    public Transform ItemsContainer;
    public GameObject HeaderItemPrefab;
    private HeaderItem _selectedItem;

    protected override void OnCreate()
    {
        // Items are built only once, so reopening the dialog reuses them.
        if (ItemsContainer.childCount == 0)
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject obj = GameObject.Instantiate<GameObject>(HeaderItemPrefab);
                if (obj != null)
                {
                    obj.transform.SetParent(ItemsContainer, false);
                    obj.GetComponent<HeaderItem>().SetData(ConfigManager.GameConfig.HeaderURLs[i], OnSelectedItemChanged);
                }
            }
        }
        // The old mark is cleared before the rescan, so if no URL matches, nothing stays selected.
        if (_selectedItem != null)
            _selectedItem.IsSelected = false;
        //根据当前玩家头像显示选择状态
        for (int i = 0; i < ItemsContainer.childCount; i++)
        {
            Transform item = ItemsContainer.GetChild(i);
            if (item.GetComponent<HeaderItem>().URL == Global.Instance.PlayerInfo.avatar)
            {
                _selectedItem = item.GetComponent<HeaderItem>();
                _selectedItem.IsSelected = true;
                break;
            }
        }
    }

    protected override void OnDispose()
    { }

    private void OnSelectedItemChanged(HeaderItem item)
    {
        if (_selectedItem == item)
            return;
        if (_selectedItem != null)
            _selectedItem.IsSelected = false;
        _selectedItem = item;
        _selectedItem.IsSelected = true;
        //修改玩家头像
        ChangeAvatar(_selectedItem.URL);
        Loading.Show(false);
    }

    protected override void OnChangedAvatar(SimpleJson.JsonObject json)
    {
        Loading.Hidden();
        // The error field is read as text and parsed as a bool, so a missing or non-boolean value
        // throws here.
        bool error = System.Convert.ToBoolean(json["error"].ToString());
        if (!error)
        {
            Global.Instance.PlayerInfo.avatar = _selectedItem.URL;
            Global.Instance.OnPlayerInfoChanged();
        }
    }
}
