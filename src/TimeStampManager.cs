using System;
using System.Diagnostics;

/// <summary>
/// The table clock in milliseconds. Once the server's time is set, Now is that time plus the time
/// elapsed since on the player's clock (Time.realtimeSinceStartup, which also moves the fish); before
/// that it is the local Unix time.
/// </summary>
public static class TimeStampManager
{
    private static readonly object _watch = new object();
    private static long _serverTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    private static long _setAt = 0;

    private static long Elapsed
    {
        get { return (long)(UnityEngine.Time.realtimeSinceStartup * 1000); }
    }

    public static long ServerTime
    {
        set
        {
            lock (_watch)
            {
                _serverTime = value;
                _setAt = Elapsed;
            }
        }
    }

    public static long Now
    {
        get
        {
            lock (_watch)
            {
                return _serverTime + (Elapsed - _setAt);
            }
        }
    }
}
