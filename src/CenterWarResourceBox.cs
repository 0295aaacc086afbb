// Missing own class, written from its callers: the center-war box holding the round's total stake.
using UnityEngine;
using UnityEngine.UI;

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
