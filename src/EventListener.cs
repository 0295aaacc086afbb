/*
 * Turns UI pointer-down and pointer-up on this object into the PointDown and PointUp events. While
 * the pointer is held, it raises Pressed every frame and keeps CurrentInputPos on the mouse
 * position. The static Instance points to the listener whose Start ran last.
 */
using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// 监听玩家的点击事件 用于自动发射
/// </summary>
public class EventListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Vector3 CurrentInputPos;

    public event GenericDelegate PointDown;

    public event GenericDelegate PointUp;

    public event GenericDelegate Pressed;

    public static EventListener Instance;

    private bool IsPointerDown = false;

    void Start()
    {
        // Until the first press, the input position is the screen point of the world origin.
        CurrentInputPos = Camera.main.WorldToScreenPoint(Vector3.zero);
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsPointerDown)
        {
            if (Pressed != null)
            {
                Pressed();
            }
            CurrentInputPos = Input.mousePosition;
        }
    }

    /// <summary>
    /// 玩家点击事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        IsPointerDown = true;
        CurrentInputPos = Input.mousePosition;
        if (PointDown != null)
        {
            PointDown();
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsPointerDown = false;
        if (PointUp != null)
        {
            PointUp();
        }
    }
}
