/// <summary>
/// Push onDiceBalancePlayer: a player's money after a dice round.
/// </summary>
public class S_DiceBalancePlayer
{
    public int uid;
    public long money;
}
