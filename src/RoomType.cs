/// <summary>
/// GameContext.RoomType values compared as ints (GameConfig.PrivateRoomType is 0).
/// </summary>
public static class RoomType
{
    public const int Private = 0;
}
