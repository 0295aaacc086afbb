/// <summary>
/// The slot-machine list of standing players.
/// </summary>
public class SlotNoSeatPlayer : NoSeatPlayers
{
    protected override string CountFormat
    {
        get { return Word.Slot_NOSEAT_PLAYER_COUNT; }
    }

    protected override void DeSpwan()
    {
        SlotMachineFactory.Instance.DeSpwan(transform);
    }
}
