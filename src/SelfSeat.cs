using System.Collections.Generic;

/// <summary>
/// The local player's bull-fight panel (BullFight.Self).
/// The player's own seat: keeps the profile money in step and drives the bet-size buttons.
/// The banker cannot bet, so all sizes are disabled while IsSelfMaster is set.
/// </summary>
public class SelfSeat : SeatPlayer
{
    /// <summary>
    /// Bet sizes in ascending order (the red-black war's); indexes match MultiButtons.
    /// </summary>
    public static readonly List<long> Multis = RBWarSelfSeat.Multis;

    public List<RBWarMultiButton> MultiButtons = new List<RBWarMultiButton>();

    public long BetMoney { get; set; }

    private bool _isSelfMaster;
    public bool IsSelfMaster
    {
        get { return _isSelfMaster; }
        set
        {
            _isSelfMaster = value;
            UpdateMultiButtonState();
        }
    }

    private int _selectedIndex = -1;

    public override long Money
    {
        get { return base.Money; }
        set
        {
            base.Money = value;
            Global.Instance.PlayerInfo.money = value;
            UpdateMultiButtonState();
        }
    }

    public bool IsMoneyEnough
    {
        get { return Money >= Multis[0]; }
    }

    /// <summary>
    /// The selected size, or 0 when none is selected.
    /// </summary>
    public long CurrentMulti
    {
        get
        {
            for (int i = 0; i < MultiButtons.Count && i < Multis.Count; i++)
            {
                if (MultiButtons[i].CurrentState == RBWarMultiButton.StateEnum.Selected)
                {
                    return Multis[i];
                }
            }
            return 0;
        }
    }

    public void OnMultiSelectedChanged(RBWarMultiButton button)
    {
        int index = MultiButtons.IndexOf(button);
        if (IsMultiIndexEnable(index))
        {
            _selectedIndex = index;
        }
        UpdateMultiButtonState();
    }

    /// <summary>
    /// Enables every affordable size and selects the player's pick if still affordable, otherwise
    /// the highest affordable size below the top one.
    /// </summary>
    public void UpdateMultiButtonState()
    {
        int highest = -1;
        for (int i = 0; i < MultiButtons.Count && i < Multis.Count; i++)
        {
            bool enable = IsMultiIndexEnable(i);
            MultiButtons[i].CurrentState = enable ? RBWarMultiButton.StateEnum.Normal : RBWarMultiButton.StateEnum.Disable;
            if (enable)
            {
                highest = i;
            }
        }

        if (highest == Multis.Count - 1)
        {
            highest--;
        }

        int selected = IsMultiIndexEnable(_selectedIndex) ? _selectedIndex : highest;
        if (IsMultiIndexEnable(selected) && selected < MultiButtons.Count)
        {
            MultiButtons[selected].CurrentState = RBWarMultiButton.StateEnum.Selected;
        }
    }

    public void DisableAllMultiButtons()
    {
        foreach (var button in MultiButtons)
        {
            button.CurrentState = RBWarMultiButton.StateEnum.Disable;
        }
    }

    private bool IsMultiIndexEnable(int index)
    {
        return !IsSelfMaster && index >= 0 && index < Multis.Count && Multis[index] <= Money;
    }
}
