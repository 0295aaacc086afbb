/*
 * Press-and-hold preview of a milestone reward. setPopWindiwInfo stores the title and reward
 * amounts. A pointer press starts a coroutine that shows a popup once the left mouse button has
 * been held for 0.15 seconds. The popup is placed under the ancestor named PopParent and destroyed
 * when the button is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class TaskGiftBoxItem : MonoBehaviour,IPointerDownHandler
{

    public GameObject Popwindow;
    public string PopParent = string.Empty;
    private GameObject pop;

    private List<DropItem> _items;   
    private string _title;
    private int _GoldNumber;
    private int _DiamondNumber;
    private readonly float PressTime = 0.15f;
    float heigher = 135;
    float AddX = 100;

    public void setPopWindiwInfo(string title, S_StepConfig config)
    {
        _title = string.Empty;
        _items = null;
        _GoldNumber = 0;
        _DiamondNumber = 0;
        // Gold is cast to int; a null item list is passed on to the popup as is.
        _items = config.Reward.items;
        _title = title;
        _GoldNumber = (int)config.Reward.gold;
        _DiamondNumber = config.Reward.jewel;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        StartCoroutine(OnDisplayPopwindow());
    }

    IEnumerator OnDisplayPopwindow()
    {
        bool key=true;
        float time = 0;
        // Releasing before PressTime ends this loop with key still true, so the second loop is
        // skipped and no popup appears.
        while (key&&Input.GetMouseButton(0))
        {
            time += Time.deltaTime;
            if (time>=PressTime)
            {
                key=false;
                time = 0;
                OnCreatePoP();
            }
            yield return null;
        }
        // This loop runs only once a popup exists. After Destroy, Unity's null comparison makes
        // pop test null on a later frame, which ends the loop.
        while ((!key)&&pop!=null)
        {
            if (!Input.GetMouseButton(0))
            {
                Destroy(pop);
            }
            yield return null;
        }
    }

    public void OnCreatePoP()
    {
        // Only one popup exists at a time, and none is made without a title or a parent name.
        if (pop!=null)
        {
            return;
        }
        if (string.IsNullOrEmpty(_title))
        {
            return;
        }
        if (string.IsNullOrEmpty(PopParent))
        {
            return;
        }

        Transform parent = VisualTreeHelper.FindParent(transform, PopParent);
        pop = Instantiate(Popwindow,parent);
        // The popup is placed 135 world units below this item.
        pop.transform.position = new Vector3(transform.position.x, transform.position.y - heigher, transform.position.z);
        pop.GetComponent<RewardPopwindow>().SetData(_title, _items, _GoldNumber, _DiamondNumber);
    }



}
