using UnityEngine;

/// <summary>
/// The center-war chip side bar, open while bets are taken.
/// </summary>
public class CenterWarSideBar : MonoBehaviour
{
    public GameObject Panel;

    public bool IsOpen
    {
        set { Panel.SetActive(value); }
    }
}
