using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Wraps a server S_Fish message; MoveSpeed and Delay setters write back into that message.
/// </summary>
public class FishActionConfig
{
    public S_Fish _fish;

    /// <summary>
    /// Starts false in the constructor; the wrapper never sets it true itself.
    /// </summary>
    public bool HasBeenSpwan;

    public FishActionConfig(S_Fish fish)
    {
        _fish = fish;
        HasBeenSpwan = false;
    }

    public int ID
    {
        get { return _fish.Id; }
    }

    /// <summary>
    /// 开始定时器
    /// </summary>
    public long StartDuration
    {
        get { return _fish.startDuration; }
    }

    /// <summary>
    /// 结束定时器
    /// </summary>
    public long EndDuration
    {
        get { return _fish.endDuration; }
    }

    /// <summary>
    /// 速度
    /// </summary>
    public float MoveSpeed
    {
        get { return _fish.moveSpeed; }
        set { _fish.moveSpeed = value; }
    }
    public long BeginTime
    {
        get { return _fish.createTime; }
    }

    public int FishType
    {
        get { return _fish.type; }
    }

    public int TraceID
    {
        get { return _fish.pathId; }
    }

    public long Delay
    {
        get { return _fish.pathDelay; }
        set { _fish.pathDelay = value; }
    }

    public Point Offset
    {
        get { return _fish.pathOffset; }
    }

    public int SpecialType
    {
        get { return _fish.specialType; }
    }

    /// <summary>
    /// Decided by comparing the fish type with the shared game config on every read.
    /// </summary>
    public bool IsOneNet
    {
        get
        {
            bool fishType = (FishType == ConfigManager.GameConfig.OneNetFishType);
            return fishType;
        }
    }

    /// <summary>
    /// One-net fish take their client type from specialType, the others from type; a negative
    /// result is logged as an error but still returned.
    /// </summary>
    public int ClientFishType
    {
        get
        {
            int fishtype = IsOneNet ? _fish.specialType : _fish.type;
            if (fishtype < 0)
            {
                UnityEngine.Debug.LogError(string.Format("ClientFishtype is invalide, fishtype is {0} special type is {1}"
                            , _fish.type, _fish.specialType));
            }
            return fishtype;
        }
    }

    public int CrystalType
    {
        get
        {
            return _fish.isPSR;
        }
    }
}

/// <summary>
/// Per-fish settings record; SortLayer and DyingWay are small codes whose meanings are listed on
/// the fields.
/// </summary>
public class FishConfig
{
    /// <summary>
    /// 鱼的名称
    /// </summary>
    public string Name;

    /// <summary>
    /// 鱼的种类
    /// </summary>
    public int Type;

    /// <summary>
    /// 鱼的价格
    /// </summary>
    public int Price;

    /// <summary>
    /// 被击中的概率
    /// </summary>
    public float HitProbility;

    /// <summary>
    /// 速度
    /// </summary>
    public float Speed;

    /// <summary>
    /// 中心点相对位置
    /// </summary>
    public Point Center;

    /// <summary>
    /// 碰撞盒大小
    /// </summary>
    public Point ColliderSize;

    /// <summary>
    /// 鱼的大小
    /// </summary>
    public Point FishSize;

    /// <summary>
    /// 图层级别， 0：底层， 1：购买鱼盘， 2：普通， 3：高亮
    /// </summary>
    public int SortLayer;

    /// <summary>
    /// 消亡表现方式,0 普通 1 无表现 2爆炸 3霸王  4转盘
    /// </summary>
    public int DyingWay;

    /// <summary>
    /// 消亡的语音
    /// </summary>
    public List<int> LastWords;

    /// <summary>
    /// 特效表现方式
    /// </summary>
    public int FXWay;
}
