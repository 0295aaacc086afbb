/*
 * Toggles a bar panel on click and closes it when a left mouse press hits no 2D collider named
 * like the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeftbarController : MonoBehaviour
{
    public GameObject Bar;
    bool isopen;
    
    public bool IsOpen
    {
        set { isopen = value; Bar.SetActive(value); }
        get { return isopen; }
    }

    public void OnClick()
    {
        IsOpen = !IsOpen;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The press is turned into a world point with the main camera, and a zero-direction
            // RaycastAll returns every 2D collider at that point.
            Vector3 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 mousePos = new Vector2(mp.x, mp.y);
            RaycastHit2D[] hit = Physics2D.RaycastAll(mousePos, Vector2.zero);
            bool hasResult = false;
            if (hit!=null)
            {
                foreach (var item in hit)
                {
                    // Matching is by name, so any collider whose object shares Bar's name keeps
                    // the bar open.
                    if (item.collider!=null&& item.collider.transform.name == Bar.name)
                    {
                        hasResult = true;
                    }
                }
            }
            if (IsOpen && !hasResult)
            {
                IsOpen = false;
            }
        }
    }

}
