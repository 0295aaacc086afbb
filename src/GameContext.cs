using UnityEngine;

/// <summary>
/// Holds a room type number and an optional tracked UID.
/// </summary>
public class GameContext
{
    public int RoomType;

    public int? TrackUID;
}
