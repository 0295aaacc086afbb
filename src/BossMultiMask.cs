/*
 * One reel column of the boss multiplier slot. Its MultiItems children subscribe to OnStartMulti,
 * and OnStartMultiInvolke sets them all scrolling. OnUnRolling slows every cell to 800 and arms a
 * stop on a target cell. Update waits until that cell is within 50 units of the centre, then stops
 * the reel and starts the next column held by the parent BombBossMulti with that column's digit,
 * so columns stop one after another.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossMultiMask : MonoBehaviour
{

    #region 属性
    public GenericDelegate<bool> OnStartMulti;
    public List<GameObject> items;
    private bool _ListState = true;
    public bool ListState
    {
        get { return _ListState; }
        set { _ListState = value; }
    }
    private bool _StartEnding = false;
    public bool StartEnding
    {
        get { return _StartEnding; }
        set
        {
            // Assigning false stops the reel only when listeners exist: the cells halt, the target
            // is snapped to the centre and every other cell is hidden. Assigning true only arms
            // the stop.
            if (!value)
            {
                if (OnStartMulti != null)
                {
                    ListState = false;
                    OnStartMulti(false);
                    items[targetItem].transform.localPosition = Vector3.zero;
                    for (int index = 0; index < items.Count; index++)
                    {
                        if (targetItem != index)
                        {
                            items[index].SetActive(false);
                        }
                    }
                }
            }
            _StartEnding = value;
        }
    }
    private int targetItem;
    public int CurrentMaskNumber = 0;
    public GameObject parent;
    readonly float DuringTime = 5f;
    #endregion
    #region

    void Start()
    {

    }

    void Update()
    {
        if (StartEnding)//如果指定了结束
        {
            if (-50f < items[targetItem].transform.localPosition.y
                && items[targetItem].transform.localPosition.y < 50f)
            {
                StartEnding = false;
                // The last column in the parent's list does not chain to another.
                if (CurrentMaskNumber < parent.GetComponent<BombBossMulti>().items.Count - 1)
                {

                    BossMultiMask bossMask = parent.GetComponent<BombBossMulti>().items[CurrentMaskNumber + 1];
                    // Each column's digit is read from the parent's listNumber at that column's
                    // CurrentMaskNumber.
                    bossMask.OnUnRolling(true, parent.GetComponent<BombBossMulti>().listNumber[bossMask.CurrentMaskNumber]);

                }

            }
        }
    }
    public void OnStartMultiInvolke()
    {
        if (OnStartMulti != null)
        {
            ListState = true;
            OnStartMulti(true);
        }

    }
    public void OnUnRolling(bool isEnding, int target)
    {
        foreach (var item in items)
        {
            item.GetComponent<MultiItems>().speed = 800f;
        }

        StartEnding = isEnding;
        // The target is an index into items, which is taken as the digit to land on.
        targetItem = target;
    }
    #endregion
}
