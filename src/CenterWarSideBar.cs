// Missing own class, written from its callers: the center-war chip side bar, open while bets are taken.
using UnityEngine;

public class CenterWarSideBar : MonoBehaviour
{
    public GameObject Panel;

    public bool IsOpen
    {
        set { Panel.SetActive(value); }
    }
}
