// GameContext.RoomType values compared as ints (GameConfig.PrivateRoomType is 0).
public static class RoomType
{
    public const int Private = 0;
}
