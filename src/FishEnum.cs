/// <summary>
/// Fishing enums; RoomType values are GameContext.RoomType (0 private, 1..3 as
/// GameConfig.LowRoomType..HighRoomType).
/// </summary>
public class FishEnum
{
    public enum RoomType
    {
        Private,
        Primary,
        Mddle,
        Advek,
    }
}
