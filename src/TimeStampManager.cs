using System;
using System.Diagnostics;

/// <summary>
/// The table clock in milliseconds. Once the server's time is set, Now is that time plus the time
/// elapsed since; before that it is the local Unix time.
/// </summary>
public static class TimeStampManager
{
    private static readonly Stopwatch _watch = Stopwatch.StartNew();
    private static long _serverTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    private static long _setAt = 0;

    public static long ServerTime
    {
        set
        {
            lock (_watch)
            {
                _serverTime = value;
                _setAt = _watch.ElapsedMilliseconds;
            }
        }
    }

    public static long Now
    {
        get
        {
            lock (_watch)
            {
                return _serverTime + (_watch.ElapsedMilliseconds - _setAt);
            }
        }
    }
}
