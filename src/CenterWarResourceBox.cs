using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The center-war box holding the round's total stake.
/// </summary>
public class CenterWarResourceBox : MonoBehaviour
{
    public Text MoneyText;

    private long _money;
    public long Money
    {
        get { return _money; }
        set
        {
            _money = value;
            MoneyText.text = Utility.ConvertNumber2String(value);
        }
    }
}
