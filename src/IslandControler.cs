/*
 * Three-island carousel for picking a room tier. LoadisLandInfo places the chosen island at Center
 * and the other two at Left and Right. A press followed by a horizontal drag moves the selection
 * with wraparound and raises SeleteIsland, which each IslandItems child subscribes to so it can
 * slide itself. The CanEnter setters and Go2FishOnClick index islands directly, so the list order
 * must be low, middle, high, as in isLandType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IslandControler : MonoBehaviour, IPointerDownHandler {

    public List<GameObject> islands;
    public GenericDelegate<bool> SeleteIsland;
    public GenericDelegate<string> IslandClickItem;
    public int CurrentIsland
    {
        get
        {
            return _CurrentIsland;
        }
        set
        {
            _CurrentIsland = value;
        }
    }
    private int _CurrentIsland;
    public enum isLandType
    {
        LOW = 0,
        MIDDLE = 1,
        HIGH = 2,
    }
    private GameObject CurrentIslandObject;
    /// <summary>
    /// These x values must equal the integer cases that IslandItems.Move switches on: 170, 1200 and
    /// -1200.
    /// </summary>
    private Vector3 Center = new Vector3(170, 0, 0);
    private Vector3 Left = new Vector3(-1200, 0, 0);
    private Vector3 Right = new Vector3(1200, 0, 0);
    private Vector3 mouseDownPosition = Vector3.zero;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public bool CanEnterNovice
    {
        set 
        {
            islands[0].GetComponent<IslandItems>().SetIslandState(value);
        }
    }
    public bool CanEnterSenior
    {
        set
        {
            islands[2].GetComponent<IslandItems>().SetIslandState(value);
        }
    }
    public bool CanEnterIntermediate
    {
        set
        {
            islands[1].GetComponent<IslandItems>().SetIslandState(value);
        }
    }
    public void LoadisLandInfo(int type)
    {
        CurrentIsland = type;
        InitIsland(type);
    }
    /// <summary>
    /// Layout follows one rule: the island at target + 1 (wrapping) goes Right and the one at
    /// target + 2 goes Left. For example, target 1 puts island 2 Right and island 0 Left. Reset
    /// runs first to hide every notice, so only the centred island animates.
    /// </summary>
    private void InitIsland(int target)
    {
        foreach (var island in islands)
        {
            island.GetComponent<IslandItems>().Reset();
        }
        switch (target)
        {
            case 0:   //lower
                CurrentIslandObject = islands[target];
                CurrentIslandObject.transform.localPosition = Center;
                islands[1].transform.localPosition = Right;
                islands[2].transform.localPosition = Left;
                CurrentIslandObject.GetComponent<IslandItems>().OnStartAnimation();
                break;
            case 1:   //middle
                CurrentIslandObject = islands[target];
                CurrentIslandObject.transform.localPosition = Center;
                islands[0].transform.localPosition = Left;
                islands[2].transform.localPosition = Right;
                CurrentIslandObject.GetComponent<IslandItems>().OnStartAnimation();
                break;
            case 2:  //height
                CurrentIslandObject = islands[target];
                CurrentIslandObject.transform.localPosition = Center;
                islands[0].transform.localPosition = Right;
                islands[1].transform.localPosition = Left;
                CurrentIslandObject.GetComponent<IslandItems>().OnStartAnimation();
                break;


        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // The press point is kept in world space so the coroutine measures drag distance in the
        // same units.
        mouseDownPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        StartCoroutine(Go2SwitchIsland());
        foreach (var island in islands)
        {
            // The island buttons are disabled while a drag may be in progress, so releasing over
            // an island does not also count as a click. Go2SwitchIsland turns them back on.
            VisualTreeHelper.FindChild(island.transform, "Island").GetComponent<Button>().enabled = false;
        }
    }
    public System.Collections.IEnumerator Go2SwitchIsland()
    {
        bool isContinue = true;
        // The loop ends when the button is released or after one switch, so at most one switch
        // happens per press.
        while (isContinue && Input.GetMouseButton(0))
        {
            var mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Distance is in world units from the press point. A drag to the right calls
            // OnClickButton(1); a drag to the left calls OnClickButton(0).
            if (Vector3.Distance(mouseDownPosition, mousePos) > 10)
            {
                if (mousePos.x > mouseDownPosition.x)
                {
                    OnClickButton(1);
                    isContinue = false;
                }
                else
                {
                    OnClickButton(0);
                    isContinue = false;
                }
            }
            yield return null;
        }
        foreach (var island in islands)
        {
            VisualTreeHelper.FindChild(island.transform, "Island").GetComponent<Button>().enabled = true;
        }
    }
    public void Go2FishOnClick()
    {
        if (IslandClickItem!=null)
        {
            Debug.Log(CurrentIsland);
            // Passes the name of the centred island's GameObject to the listener.
            IslandClickItem(islands[CurrentIsland].name);
        }
    }
    /// <summary>
    /// Type 0 advances to the next island, the one on the Right, and type 1 goes back to the
    /// previous one, wrapping at both ends. With three islands, 0 from island 2 gives island 0, and
    /// 1 from island 0 gives island 2. IsRight tells listeners which way to slide.
    /// </summary>
    public void OnClickButton(int type)
    {
        var IsRight = false;
        switch (type)
        {
            case 0:
                {
                    IsRight = false;
                    if (CurrentIsland == islands.Count - 1)
                        CurrentIsland = 0;
                    else
                        CurrentIsland++;
                    break;
                }
            case 1:
                {
                    IsRight = true;
                    if (CurrentIsland == 0)
                        CurrentIsland = islands.Count - 1;
                    else
                        CurrentIsland--;
                    break;
                }
        }
        if (SeleteIsland != null)
        {
            SeleteIsland(IsRight);
            var eventSys = EventSystem.current;
            // Input is blocked for one second, which covers the half-second slide tweens in
            // IslandItems. This happens only when SeleteIsland has listeners.
            eventSys.enabled = false;
            LeanTween.delayedCall(1f, () =>
            {
                eventSys.enabled = true;
            });
        }
    }
}
