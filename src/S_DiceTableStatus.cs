/// <summary>
/// Dice table status shown by RoomStatus: players, bets placed and the total bet.
/// </summary>
public class S_DiceTableStatus
{
    public int userCount;
    public long multiCount;
    public long userMulti;
}
