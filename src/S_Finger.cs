/// <summary>
/// Plain holders for chair-bound events, each carrying a chairId. All but S_UnlockEnergy also carry
/// a long time stamp and a jewel amount. The bomb form adds a Point position, and the summon form
/// adds fish spawn fields.
/// </summary>
public class S_Frozen
{
    public int chairId;
    public long FrozenTime;
    public long endTime;
    public int jewel;
}

public class S_Locking
{
    public int chairId;
    public long LockTime;
    public long endTime;
    public int jewel;
}

public class S_Crazy
{
    public int chairId;
    public long CrazyTime;
    public long endTime;
    public int jewel;
}

public class S_Bomb
{
    public long BombTime;
    public int chairId;
    public Point position;
    public int jewel;
    public int multi;
}

public class S_Summon
{
    public long SummonTime;
    public int chairId;
    public int fishType;
    public long fishCreateTime;
    public int fishPathId;
    public int jewel;
    public float speedMulti;
}

/// <summary>
/// Carries modify alongside jewel, reward, money and energy values for one chair.
/// </summary>
public class S_UnlockEnergy
{
    public int modify;
    public long jewel;
    public long reward;
    public long money;
    public int energy;
    public int chairId;
}

public class S_Finger
{
    public int chairId;
    public long FingerTime;
    public int targetId;
    public long jewel;
    public long endTime;
}
