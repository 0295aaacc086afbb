/// <summary>
/// Wraps an S_Bullet protocol message, exposing its fields as properties; only ID and TargetID
/// write back into the message, and IsClientBullet lives on the wrapper itself. CannonMultiConfig
/// and CannonTypeConfig are plain field holders for cannon multiplier and cannon type settings,
/// with no behavior.
/// </summary>
public class BulletActionConfig
{
    /// <summary>
    /// Every property reads this message when called, so later changes to its fields show through.
    /// </summary>
    private S_Bullet _bulletConfig;

    public BulletActionConfig(S_Bullet bulletConfig, bool isClientBullet = false)
    {
        _bulletConfig = bulletConfig;
        IsClientBullet = isClientBullet;
    }

    public long CreateTime
    {
        get { return _bulletConfig.createTime; }
    }

    public float Angle
    {
        get { return _bulletConfig.rotation; }
    }
    
    public Point BeginPosition
    {
        get { return _bulletConfig.position; }
    }

    public ulong ID
    {
        get { return _bulletConfig.Id; }
        set { _bulletConfig.Id = value; }
    }

    public int ChairID
    {
        get { return _bulletConfig.chairId; }
    }

    public int TargetID
    {
        get { return _bulletConfig.targetId; }
        set { _bulletConfig.targetId = value; }
    }

    public bool IsCrazy
    {
        get
        {
            // Compared against the game config on each read, so the result follows the current
            // CrazyBulletType value.
            return _bulletConfig.type == ConfigManager.GameConfig.CrazyBulletType;
        }
    }

    public int CannonType
    {
        get { return _bulletConfig.cannonType; }
    }

    public int CannonEnergy
    {
        get
        {
            return _bulletConfig.energyCannon;
        }
    }

    public ulong ClientBulletID
    {
        // Reads bulletId, a separate field from the Id behind ID.
        get {return _bulletConfig.bulletId; }
    }

    public int BuffBulletType
    {
        get
        {
            return _bulletConfig.hitRewardType;
        }
    }

    public bool IsClientBullet
    {
        // Not stored in the message; it is false unless the constructor or a caller sets it.
        get; set;
    }
}

public class CannonMultiConfig
{
    /// <summary>
    /// 炮的倍率标记
    /// </summary>
    public int id;

    /// <summary>
    /// 炮的倍率
    /// </summary>
    public int cannonMulti;

    /// <summary>
    /// 升级所需的钻石数量
    /// </summary>
    public int needJew;

    /// <summary>
    /// 升级所需的金币数量
    /// </summary>
    public int gold;
}

public class CannonTypeConfig
{
    /// <summary>
    /// 炮的类型标记
    /// </summary>
    public int id;

    /// <summary>
    /// 炮的类型获得概率
    /// </summary>
    public int probability;

    /// <summary>
    /// 同屏子弹数量
    /// </summary>
    public int bulletCount;

    /// <summary>
    /// 所需要的VIP等级
    /// </summary>
    public int needVIP;
}
