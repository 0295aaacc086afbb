/*
 * Keeps a scrolling strip of history icons built from this object's children in Start. Each result
 * recycles the oldest entry to the front, gives it the result's icon and a New marker, and slides
 * every entry into place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class FruitMachineHistory : MonoBehaviour
{

    List<Transform> HistoryList;
    public List<Sprite> IconSprite;
    public List<Sprite> SpecialSprite;
    public Sprite DefaultSprite;
    Vector3 StartLocation = new Vector3(50, 0, 0);

    const float MoveDistance = -50f;
    int preIndex;
    public int PreIndex
    {
        get { return preIndex; }
        set { preIndex = value; }
    }

    // Use this for initialization
    void Start()
    {
        HistoryList = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            HistoryList.Add(this.transform.GetChild(i));
        }
    }

    public void AddHistory(int index, int specialid)
    {
        // The strip length never changes, and at least two children are needed because
        // HistoryList[1] is read.
        Transform last = HistoryList[HistoryList.Count - 1];
        HistoryList.RemoveAt(HistoryList.Count - 1);
        HistoryList.Insert(0, last);
        last.localPosition = StartLocation;
        last.GetComponent<Image>().sprite = DefaultSprite;
        // A specialid above -1 takes precedence, so specialid 2 shows SpecialSprite[2] whatever
        // index is.
        Sprite spr = specialid > -1 ? SpecialSprite[specialid] : IconSprite[index];
        VisualTreeHelper.FindChild(last, "icon").GetComponent<Image>().sprite = spr;
        VisualTreeHelper.FindChild(last, "New").gameObject.SetActive(true);
        VisualTreeHelper.FindChild(HistoryList[1], "New").gameObject.SetActive(false);

        for (int i = 0; i < HistoryList.Count; i++)
        {
            // Entry i slides to x = -50 * i over 0.5s, so the new entry moves from 50 to 0.
            LeanTween.moveLocalX(HistoryList[i].gameObject, MoveDistance * i, 0.5f);
        }

    }

}
