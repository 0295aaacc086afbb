using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shrinks a button a little while it is pressed (newbie-guide highlight buttons).
/// </summary>
public class ButtonScaler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float PressedScale = 0.9f;
    private Vector3 _normalScale = Vector3.one;

    public void OnPointerDown(PointerEventData eventData)
    {
        _normalScale = transform.localScale;
        transform.localScale = _normalScale * PressedScale;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.localScale = _normalScale;
    }
}
