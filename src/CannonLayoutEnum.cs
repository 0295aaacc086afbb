/// <summary>
/// Seat side of a cannon; 0 is the top row, turned to face down (BoomParkControler reads
/// (int)Layout == 0).
/// </summary>
public enum CannonLayoutEnum
{
    Up,
    Down,
}
