/*
 * IsShow toggles the whole counter object, and BulletCount reads and writes the shown bullet text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PVPBulletCount : MonoBehaviour
{
    public Text CountText;

    private bool _isShow;

    public bool IsShow
    {
        get { return _isShow; }
        set
        {
            _isShow = value;
            gameObject.SetActive(value);
        }
    }

    public string BulletCount
    {
        get { return CountText.text; }
        set { CountText.text = value.ToString(); }
    }

}
