/*
 * Manages a panel of cannon multiplier buttons whose availability depends on unlocked multipliers,
 * gold and the energy cannon's multiplier. Init locks or enables items from the role's list.
 * Changes to Gold or CurrentEnergyCannon re-run UpdateSelectedCannonMulti, which marks affordable
 * items Enable and the rest Disable. If the selection is no longer usable, it reports the nearest
 * lower usable multiplier through SelectedChangedHandler. SetPlayerRoleMulti moves the Selected
 * mark, and Update hides the panel when a press lands elsewhere.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;


public class ExcessCannonMulti : MonoBehaviour
{
    public List<ExcessCannonMultiItem> CannonMultis;
    public GenericDelegate<int> SelectedChangedHandler;
    private const int INVALIDEID = -1;
    private long _gold;
    private int _CurrentEnergyCannon;
    /// <summary>
    /// Index into CannonMultis of the selected item, or -1 before any multiplier has been matched.
    /// </summary>
    private int _currentSelectedID = INVALIDEID;

    public void OnMultiButtonClicked(int id)
    {
        // Clicks on locked or unaffordable items are ignored. The handler receives the multiplier
        // value, not the index, and the selected index changes only through SetPlayerRoleMulti.
        if (!CheckIsMultiEnable(id))
        {
            return;
        }
        if (SelectedChangedHandler != null)
        {
            SelectedChangedHandler(CannonMultis[id].Multi);
        }
    }

    public void SetPlayerRoleMulti(int multi)
    {
        if (_currentSelectedID != INVALIDEID)
        {
            CannonMultis[_currentSelectedID].Status = ExcessCannonMultiItem.StatusEnum.Enable;
        }
        // If several items share the multiplier, the last match wins. If none matches, the
        // previous index is kept and marked Selected again.
        foreach (var item in CannonMultis)
        {
            if (item.Multi == multi)
            {
                _currentSelectedID = CannonMultis.IndexOf(item);
            }
        }
        if (_currentSelectedID != INVALIDEID)
        {
            CannonMultis[_currentSelectedID].Status = ExcessCannonMultiItem.StatusEnum.Selected;
        }
    }

    public void Init(List<int> roleMulti)
    {
        foreach (var item in CannonMultis)
        {
            if (roleMulti.Contains(item.Multi))
            {
                item.Status = ExcessCannonMultiItem.StatusEnum.Enable;
            }
            else
            {
                item.Status = ExcessCannonMultiItem.StatusEnum.Lock;
            }
        }

        UpdateSelectedCannonMulti();
    }

    public bool CheckIsMultiEnable(int id)
    {
        // Index 0 is always usable, which gives GetSuitableID a floor.
        if (id == 0)
        {
            return true;
        }
        if (CannonMultis[id].Status == ExcessCannonMultiItem.StatusEnum.Lock)
        {
            return false;
        }
        // An item is affordable when its multiplier times the energy cannon's multiplier does not
        // exceed gold. Multi 5 with a cannon multiplier of 100 needs at least 500 gold.
        if ((CannonMultis[id].Multi * ConfigManager.GetCannonMulti(CurrentEnergyCannon) <= Gold))
        {
            return true;
        }
        return false;
    }

    public int GetSuitableID(int userID)
    {
        int result = 0;
        // Walks down from the given index to the first usable item. With -1 the loop does not run
        // and 0 is returned.
        for (int i = userID; i >= 0; i--)
        {
            if (CheckIsMultiEnable(i))
            {
                result = i;
                break;
            }
        }
        return result;
    }

    private void UpdateSelectedCannonMulti()
    {
        // Locked items keep Lock. Affordable items become Enable unless already Selected, and
        // unaffordable ones become Disable, including a selected one.
        for (int i = CannonMultis.Count - 1; i >= 0; i--)
        {
            if (CannonMultis[i].Status == ExcessCannonMultiItem.StatusEnum.Lock)
            {
                continue;
            }
            bool isEnable = CheckIsMultiEnable(i);
            if (isEnable)
            {
                if (CannonMultis[i].Status != ExcessCannonMultiItem.StatusEnum.Selected)
                {
                    CannonMultis[i].Status = ExcessCannonMultiItem.StatusEnum.Enable;
                }
            }
            else
            {
                CannonMultis[i].Status = ExcessCannonMultiItem.StatusEnum.Disable;
            }
        }
        int suitableID = GetSuitableID(_currentSelectedID);
        // If selected index 3 becomes unaffordable but 2 is affordable, GetSuitableID returns 2
        // and its multiplier is reported. With no selection yet, index 0 is reported.
        if (suitableID != _currentSelectedID)
        {
            OnMultiButtonClicked(suitableID);
        }
    }

    public int CurrentExcessMulti
    {
        get
        {
            if (_currentSelectedID == INVALIDEID)
            {
                // 0 means no multiplier is selected.
                return 0;
            }
            return CannonMultis[_currentSelectedID].Multi;
        }
    }

    public long Gold
    {
        get
        {
            return _gold;
        }
        set
        {
            _gold = value;
            // Every gold change re-evaluates all items and may report a new multiplier.
            UpdateSelectedCannonMulti();
        }
    }

    public int CurrentEnergyCannon
    {

        get
        {
            return _CurrentEnergyCannon;
        }
        set
        {
            _CurrentEnergyCannon = value;
            UpdateSelectedCannonMulti();
        }
    }

    void Update()
    {
        // While the button is held, a 2D raycast at the pointer looks for colliders named
        // ExcessCannonMulti or ExcessMultiButton. If neither is hit, the panel hides itself.
        if (Input.GetMouseButton(0))
        {
            Vector3 inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 inputPos2D = new Vector2(inputPos.x, inputPos.y);
            RaycastHit2D[] raycasts = Physics2D.RaycastAll(inputPos2D, Vector2.zero);
            bool needClose = false;
            if (raycasts != null)
            {
                foreach (var item in raycasts)
                {
                    if (item.collider != null)
                    {
                        if (item.collider.transform.name == "ExcessCannonMulti" || item.collider.transform.name == "ExcessMultiButton")
                        {
                            needClose = true;
                        }
                    }
                }
            }
            if (this.gameObject.activeSelf && !needClose)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
