/// <summary>
/// Plain holder of a trade id, a float pay amount, a goods count, a pay type and a boolean game
/// type.
/// </summary>
public class S_BorkenSafePayInfo
{
    public int tradeId;
    public float payAmount;
    public int goodAmount;
    public int payType;
    public bool gameType;
}
