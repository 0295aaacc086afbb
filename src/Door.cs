using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the four bull-fight betting doors (BullFight.Doors).
/// Shows the table total and the player's own stake, keeps the coins lying on it, and shows its
/// hand after the deal. Hidden clears it for the next round.
/// </summary>
public class Door : MonoBehaviour
{
    public Button DoorButton;
    public Text TotleMultiText;
    public Text SelfMultiText;
    public GameObject CardPanel;
    public Text FaceText;
    public Text CardMultiText;

    private readonly List<GameObject> _goldPool = new List<GameObject>();
    /// <summary>
    /// Coin objects flown onto this door; the factory despawns them, this list only tracks them.
    /// </summary>
    public List<GameObject> GoldPool
    {
        get { return _goldPool; }
    }

    /// <summary>
    /// The player's own stake added since the last cache push.
    /// </summary>
    public long MultiOnCurrentStage { get; set; }

    private long _selfMulti;
    public long SelfMulti
    {
        get { return _selfMulti; }
        set
        {
            _selfMulti = value;
            SelfMultiText.text = value > 0 ? BullFightUtility.ConvertNumber2String(value) : string.Empty;
        }
    }

    private long _totleMulti;
    public long TotleMulti
    {
        get { return _totleMulti; }
        set
        {
            _totleMulti = value;
            TotleMultiText.text = value > 0 ? BullFightUtility.ConvertNumber2String(value) : string.Empty;
        }
    }

    public bool IsFrozen
    {
        set { DoorButton.interactable = !value; }
    }

    private S_BullFighttCardFace _cardFace;

    /// <summary>
    /// The player's winnings on this door: the stake times the hand's multi when the door's multi
    /// is positive (the door beat the banker), else 0.
    /// </summary>
    public long SelfWinMoney
    {
        get { return (_cardFace != null && _cardFace.multi > 0) ? SelfMulti * _cardFace.multi : 0; }
    }

    public void Init(long totleMulti, long selfMulti)
    {
        TotleMulti = totleMulti;
        SelfMulti = selfMulti;
        MultiOnCurrentStage = 0;
    }

    public void Show(S_BullFighttCardFace cardFace)
    {
        _cardFace = cardFace;
        CardPanel.SetActive(true);
        FaceText.text = cardFace.face;
        CardMultiText.text = string.Format("X{0}", cardFace.multi);
    }

    public void Hidden()
    {
        _cardFace = null;
        CardPanel.SetActive(false);
        FaceText.text = string.Empty;
        CardMultiText.text = string.Empty;
        GoldPool.Clear();
        Init(0, 0);
    }

    public void OnClick()
    {
        BullFight.Instance.OnClickDoor(this);
    }
}
