/*
 * Moves a fish-shooting bullet and resolves its hits. Assigning Config runs Init, which places the
 * bullet and starts either straight flight with wall bounces or homing flight toward a target
 * fish. Update advances it each frame using real-time deltas. A homing bullet drops to straight
 * flight when its target or cannon is gone or it leaves the screen bounds. On a collision, or when
 * a homing bullet arrives, the bullet despawns itself and spawns a net or a world boss hit effect;
 * for the local player's bullets it also gathers the fish inside the net radius and asks the game
 * controller whether they live or die.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 子弹
/// </summary>
public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Added to the z rotation so that a rotation of 0 points along +y: at z=0, cos(π/2)=0 and
    /// sin(π/2)=1, so the bullet moves straight up.
    /// </summary>
    private const float M_PI_2 = 1.57079633f; //90度转换的弧度
    private BulletActionConfig _config; //攻击配置
    private float _preTime = 0; //上一次时间
    /// <summary>
    /// When set, OnTriggerEnter2D skips its early-return guards and HitTest skips the live-or-die
    /// query.
    /// </summary>
    private bool IsDiscarded; //是否丢弃这个子弹碰撞,当子弹经历弹射速度变慢至一定时刻以后，如果碰撞到鱼，则会丢弃后面碰撞到的鱼

    private float BulletSpeed; //子弹速度

    #region 组件

    #endregion

    #region 静态变量

    #endregion

    #region 私有变量

    #endregion

    #region 属性

    private void OnDisable()
    {
        // Cancels tweens and the pending network check so nothing scheduled for this bullet runs
        // after it is disabled.
        LeanTween.cancel(gameObject);
        CancelInvoke("CheckNetWorkQuality");
    }

    public BulletActionConfig Config
    {
        set
        {
            // The field must be stored before Init, because Init reads the Config property when
            // deciding whether to schedule the network check.
            _config = value;
            Init(value);
        }
        get { return _config; }
    }
    
    

    private void Init(BulletActionConfig config)
    {
        IsDiscarded = false;
        _preTime = 0;
        Utility.SetRotation(transform, config.Angle);
        transform.position = new Vector3(config.BeginPosition.x, config.BeginPosition.y, 0);

        #region	计算方向，单位向量
        // ProcessTargetBullet may reset TargetID to 0; the bullet then stays at BeginPosition, and
        // Update continues it as a normal bullet. ProcessNormalBullet with its default zero delta
        // only reapplies the rotation without moving.
        if (config.TargetID != 0)
        {
            ProcessTargetBullet();
        }
        else
        {
            ProcessNormalBullet();
        }
        #endregion

        // Update treats a zero _preTime as not started, so this must be set for any movement to
        // happen.
        _preTime = Time.realtimeSinceStartup;
        BulletSpeed = ScreenCalibration.CalibratBulletSpeed(config.Angle, config.ChairID); ;
        if (Config.IsClientBullet)
        {
            // Fires the network quality check after BulletCheckTime unless ResetBulletID cancels
            // it first.
            Invoke("CheckNetWorkQuality", ConfigManager.GameConfig.BulletCheckTime);
        }
    }

    /// <summary>
    /// 检查网络状况
    /// </summary>
    private void CheckNetWorkQuality()
    {
        if (Config.IsClientBullet)
        {
            GameControler.Instance.CheckNetWorkQualityEx();
        }
    }

    /// <summary>
    /// 重新设置子弹ID
    /// </summary>
    /// <param name="bulletID"></param>
    public void ResetBulletID(ulong bulletID)
    {
        // Clearing IsClientBullet also makes any later CheckNetWorkQuality call do nothing.
        Config.ID = bulletID;
        Config.IsClientBullet = false;
        CancelInvoke("CheckNetWorkQuality");
    }
    
    public void Discarded()
    {
        IsDiscarded = true;
    }

    /// <summary>
    /// Cached on first access as ScreenYMin times the camera aspect, e.g. -5 × 16/9 ≈ -8.89. An
    /// aspect change after that first read is not picked up.
    /// </summary>
    private float? _xMin;
    private float XMin
    {
        get
        {
            if (_xMin == null)
            {
                _xMin = ConfigManager.GameConfig.ScreenYMin * Camera.main.aspect;
            }

            return _xMin.Value;
        }
    }

    private float YMin => ConfigManager.GameConfig.ScreenYMin;
    private float? _xMain;
    public float XMax
    {
        get
        {
            if (_xMain == null)
            {
                _xMain = ConfigManager.GameConfig.ScreenYMax * Camera.main.aspect;
            }

            return _xMain.Value;
        }
    }

    public float YMax => ConfigManager.GameConfig.ScreenYMax;

    #endregion
    #region Mono

    #endregion

    #region 内部函数

    #endregion

    #region 对外函数
    // Update is called once per frame
    void Update()
    {
        if (Config == null)
        {
            BulletFactory.Instance.DeSpwan(transform);
            return;
        }
        if (_preTime != 0)
        {
            // realtimeSinceStartup ignores Time.timeScale, so bullets keep moving while the game
            // is paused or slowed.
            var timeDeltaTime = Time.realtimeSinceStartup - _preTime;//计算子弹移动时间
            if (Config.TargetID != 0)
            {
                ProcessTargetBullet();
            }
            else
            {
                ProcessNormalBullet(timeDeltaTime);
            }

            _preTime = Time.realtimeSinceStartup;


        }
    }

    /// <summary>
    /// 处理非跟踪最新弹
    /// </summary>
    /// <param name="timeDeltaTime"></param>
    void ProcessNormalBullet(float timeDeltaTime = 0)
    {
        if (Config == null)
        {
            return;
        }

        // Example: z=90° gives radian π/2, cos(π)=-1 and sin(π)=0, so the bullet moves left.
        var radian = transform.rotation.eulerAngles.z * Mathf.Deg2Rad;//弧度
        var cos = Mathf.Cos(radian + M_PI_2);
        var sin = Mathf.Sin(radian + M_PI_2);
        var position = (Vector2)transform.position;
        position.x += timeDeltaTime * BulletSpeed * cos;//计算子弹新坐标
        position.y += timeDeltaTime * BulletSpeed * sin;

        // Each wall mirrors the overshoot back inside, e.g. XMin -8 with x -8.3 becomes -7.7. A
        // side wall negates the angle; the top or bottom uses π minus the angle. Each wall is
        // checked once per frame.
        if (position.x < XMin)
        {
            position.x = XMin + (XMin - position.x);
            cos = -cos;
            radian = -radian;
        }
        if (position.x > XMax)
        {
            position.x = XMax - (position.x - XMax);
            cos = -cos;
            radian = -radian;
        }
        if (position.y < YMin)
        {
            position.y = YMin + (YMin - position.y);
            sin = -sin;
            // Example: z=30° moves up-left along (-0.5, 0.866). Reflecting gives 150°, which moves
            // down-left along (-0.5, -0.866).
            radian = Mathf.PI - radian;
        }
        if (position.y > YMax)
        {
            position.y = YMax - (position.y - YMax);
            sin = -sin;
            radian = Mathf.PI - radian;
        }

        transform.position = position;
        Utility.SetRotation(transform, radian * Mathf.Rad2Deg);
    }

    /// <summary>
    /// 处理跟踪弹
    /// </summary>
    void ProcessTargetBullet()
    {
        if (Config == null)
        {
            return;
        }

        Fish currTargetFish = null;
        if (FishFactory.Instance.FishPool.ContainsKey(Config.TargetID))
        {
            currTargetFish = FishFactory.Instance.FishPool[Config.TargetID];
        }

        // Clearing TargetID turns this into a straight-flying bullet from its current position and
        // rotation.
        if (currTargetFish == null || GameControler.Instance.GetCannonByChairID(Config.ChairID) == null)
        {
            Config.TargetID = 0;
            return;
        }

        //检查子弹是否出屏幕了
        if (transform.position.x < XMin || transform.position.x > XMax || transform.position.y < YMin || transform.position.y > YMax)
        {
            Config.TargetID = 0;
            return;
        }

        var targetPos = currTargetFish.transform.position;
        var cannon = GameControler.Instance.GetCannonByChairID(Config.ChairID);
        var cannonPos = cannon.transform.position;
        // Vector3.Angle is unsigned, so the angle is negated for targets to the right to match the
        // z rotation. dir=(1,0) gives -90°, which ProcessNormalBullet would move along +x.
        var dir = targetPos - cannonPos;//方向
        dir.Normalize();
        var angle = Vector3.Angle(Vector3.up, dir);
        angle = dir.x > 0 ? -angle : angle;
        Utility.SetRotation(transform, angle);

        // Position comes from the total time since CreateTime in milliseconds, not from a frame
        // delta. Example: 0.5 s at speed 10 is 5 units; with the fish 20 units from the cannon,
        // per = 0.25 along the cannon-to-fish line, which follows the fish as it moves.
        var runTime = (TimeStampManager.Now - Config.CreateTime) / 1000.0f; //经历的时间s
        var distance = runTime * BulletSpeed;
        var per = Mathf.Clamp01(distance / Vector3.Distance(targetPos, cannonPos));
        var position = Vector3.Lerp(cannonPos, currTargetFish.transform.position, per);
        transform.position = position;
        // Arrival opens a net aimed at the target's ID, so HitTest only counts that fish.
        if (per >= 1)
        {
            if (currTargetFish is WorldBossFish)
            {
                OpenWorldBossNet(currTargetFish.ActionConfig.ID);
                return;
            }
            OpenNet(currTargetFish.ActionConfig.ID);
        }
    }


    /// <summary>
    /// 工具碰撞
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter2D(Collider2D other)
    {
        // A discarded bullet skips these guards and opens a net on any fish it touches. Otherwise
        // homing bullets ignore triggers, and so do the local player's bullets that still have ID
        // 0.
        if (!IsDiscarded)
        {
            if (Config.TargetID != 0)
            {
                return;
            }
            if (GameControler.Instance.Me == null)
            {
                return;
            }
            if (Config.ChairID == GameControler.Instance.Me.ChairID && Config.ID == 0)//如果是自己发的子弹
            {
                return;
            }
        }

        Fish fish = other.gameObject.GetComponent<Fish>();
        if (fish != null)
        {
            // The world boss branch does not check IsDying or Leaving, unlike ordinary fish.
            if (fish is WorldBossFish)
            {
                var bossFish = other.gameObject.GetComponent<WorldBossFish>();
                if (bossFish != null)
                {
                    OpenWorldBossNet(bossFish.BossInfo.id);
                }
            }
            else
            {
                if (fish.IsDying)
                {
                    return;
                }

                if (fish.FishStatus == Fish.FishStatusEnum.Leaving)
                {
                    return;
                }


                OpenNet();
            }
        }
    }

    /// <summary>
    /// 开启WorldBoss的网
    /// </summary>
    public void OpenWorldBossNet(int targetID)
    {
        BulletFactory.Instance.DeSpwan(transform);
        var worldBoosEffect = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.WorldBoss_Normal_Hit_Effect);
        worldBoosEffect.transform.position = transform.position;
        // Passes the bullet ID, the boss ID and the hit position for the controller to resolve.
        GameControler.Instance.QueryWorldBossFishLiveOrDie(Config.ID, targetID, transform.position.x, transform.position.y);
    }

    public void OpenNet(int targetID = 0)
    {
        // The sound plays and the bullet despawns before the config checks, so the bullet is
        // removed even when no net is created.
        SoundControler.Instance.PlaySound(SoundTypeEnum.Hit);
        BulletFactory.Instance.DeSpwan(transform);
        if (ConfigManager.CannonTypeConfig == null || ConfigManager.CannonTypeConfig.Count == 0)
        {
            return;
        }
        if (!ConfigManager.CannonTypeConfig.ContainsKey(Config.CannonType))
        {
            return;
        }
        var netPositions = CreateSingleNet();
        HitTest(netPositions);
    }

    /// <summary>
    /// 创建单个机池
    /// </summary>
    /// <returns></returns>
    List<Transform> CreateSingleNet()
    {
        Transform net = CreateNet();
        net.transform.position = transform.position;
        List<Transform> netPositions = new List<Transform>();
        netPositions.Add(net);
        return netPositions;
    }

    UnityEngine.Transform CreateNet()
    {
        // Net prefab priority: crazy bullet, then gold buff, then diamond buff, then the cannon
        // type itself.
        var netPrefabType = 0;
        if (Config.IsCrazy)
        {
            //网特效走疯狂阿修罗的1档渔网
            netPrefabType = ConfigManager.GameConfig.CrazyBulletNetPrefabType;
        }
        else if (Config.BuffBulletType == 1)
        {
            //金币暴走
            netPrefabType = ConfigManager.GameConfig.GoldBuffBulletPrefabType;
        }
        else if (Config.BuffBulletType == 2)
        {
            //钻石暴走
            netPrefabType = ConfigManager.GameConfig.DiamondBuffBulletPrefabType;
        }
        else
        {
            netPrefabType = Config.CannonType;
        }

        var net = NetFactory.Instance.Spwan(netPrefabType);
        return net;
    }


    private void HitTest(List<Transform> netPositions)
    {
        // Only the local player's bullets test for hits; other players' bullets only show the net.
        if (GameControler.Instance.Me.ChairID == Config.ChairID)
        {
            List<int> pbBroadCastCollisionFishIDs = new List<int>();
            foreach (var item in netPositions)
            {
                // Every collider within NetOpenRadius of each net centre is considered.
                var cols = Physics2D.OverlapCircleAll(item.position, ConfigManager.GameConfig.NetOpenRadius);
                if (cols != null)
                {
                    foreach (var col in cols)
                    {
                        Fish fish = col.gameObject.GetComponent<Fish>();
                        if (fish == null)
                        {
                            continue;
                        }

                        // A net from a homing bullet affects only its target fish.
                        if (Config.TargetID != 0)
                        {
                            if (fish.ActionConfig.ID != Config.TargetID)
                            {
                                continue;
                            }
                        }

                        if (Config.ChairID == GameControler.Instance.Me.ChairID)
                        {
                            fish.BeAttcked();
                        }

                        // Keeps each fish ID once, even if the fish overlaps several nets or has
                        // several colliders.
                        if (!pbBroadCastCollisionFishIDs.Contains(fish.ActionConfig.ID))
                        {
                            pbBroadCastCollisionFishIDs.Add(fish.ActionConfig.ID);
                        }
                    }
                }
            }

            // Discarded bullets still play the hit reaction on fish but send no live-or-die query.
            if (!IsDiscarded)
            {
                var list = new List<int>();
                GameControler.Instance.QueryFishLiveOrDie(Config.ID, pbBroadCastCollisionFishIDs,list);
            }
        }
    }

    #endregion
}
