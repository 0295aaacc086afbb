/// <summary>
/// Coin face of a flying coin (FlyCoin.GetDenomination).
/// </summary>
public enum Denomination
{
    D_1,
    D_10,
    D_100,
}
