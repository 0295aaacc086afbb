/*
 * Drives one fish along a configured track and keeps its state. Assigning ActionConfig resets
 * per-fish state and selects the track. Each Update first restores a timed speed change, then
 * FishUpdate refreshes the hurt and frozen flags, and CheckNeedUpdate decides whether the fish may
 * move this frame. ProcessPerFrame advances a distance counter over the track points, interpolates
 * position and angle, and despawns the fish at the end of the track or once it is off screen.
 * These steps share a set of status bit flags with the hit, freeze, death and leave calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Fish : MonoBehaviour
{
    public Transform SpeakPosition = null;
    protected const float FishHurtLifeTime = 0.2f;
    protected const float FishDieLifeTime = 1f;

    protected const float StruggleSpeedMulti = 10f;

    protected const float DyingRotateOffset = 120f;

    private const float CompletePercent = 0.99f;

    private const float OutOfScreenCheckPercent = 0.7f;

    /// <summary>
    /// Tiny nonzero start length used when a boss restarts its track. It must not be 0: a zero
    /// length makes ProcessPerFrame fall back to elapsed time since spawn, which would put the fish
    /// back at the end.
    /// </summary>
    private const float ReStartLength = 0.000001f;

    [HideInInspector]
    protected S_Frozen _frozen;
    /// <summary>
    /// Seconds left on a temporary speed set by OnChangeSpeed; -1 means no change is active.
    /// </summary>
    private float DuringTime = -1f;
    //改变鱼速度前剩余时间
    protected float ElapseTimeBeforeChangeSpeed;


    protected static readonly Vector2 ShadowOffset = new Vector2(0.4f, 0.4f);

    public FishActionConfig _actionConfig;

    private bool CanSpeak = true;
    /// <summary>
    /// Cooldown in seconds after the fish has spoken before it may speak again.
    /// </summary>
    private float SpeakTimer = 5.0f;

    protected FishStatusEnum _FishStatus;

    [Flags]
    public enum FishStatusEnum
    {
        /// <summary>
        /// Bit flags, so several may be set at once. Normal is 1 rather than 0, so it is a bit of
        /// its own.
        /// </summary>
        Normal = 1, Hurt = 0x02, Forzen = 0x04, Dying = 0x08, Die = 0x10, Leaving = 0x20
    }


    protected enum DyingWayEnum
    {
        FadeOut, Struggle, Reward
    }

    public bool Pause
    {
        get { return _Pause; }
        set { _Pause = value; }
    }

    protected static Dictionary<int, int> FishOrderDic = new Dictionary<int, int>();
    protected List<MovePoint> _movePoints;
    protected FishConfig _fishConfig;

    protected float _hurtTime = 0;
    protected float _speedMulti = 1.0f;

    protected bool _Pause = false;

    private float _preAngle;
    private float? _preUpdateTime;
    protected float _preLength = 0;
    protected bool _hasBeenKilled = false;

    /// <summary>
    /// Shared by every fish: one sprite per prop type, loaded once.
    /// </summary>
    private static Dictionary<int, Sprite> _crystalMap = new Dictionary<int, Sprite>();

    private GameObject _lockingTarget = null;

    private Transform _FishSpeak;

    public int FishID;

    private float _FishSpeed;


    private bool _isLockingTargetVisiable;
    /// <summary>
    /// Showing creates the marker once as a child of the fish, choosing the bomb or normal prefab
    /// by IsBombPark at that moment. Hiding destroys the marker, so the next show picks the prefab
    /// again.
    /// </summary>
    public bool IsLockingTargetVisiable
    {
        get { return _isLockingTargetVisiable; }
        set
        {
            _isLockingTargetVisiable = value;
            if (value)
            {
                if (_lockingTarget == null)
                {
                    //投放风暴炸弹择清除目标lockon图片
					GameObject target = GameControler.Instance.IsBombPark ? ResourcesManager.BombTargetPrefab : ResourcesManager.TargetPrefab;
                    _lockingTarget = (GameObject)Instantiate(target);
                    if (_lockingTarget != null)
                    {
                        _lockingTarget.transform.SetParent(this.transform, false);
                    }
                }
            }
            else
            {
                if (_lockingTarget != null)
                {
                    Destroy(_lockingTarget);
                    _lockingTarget = null;
                }
            }
        }
    }

    /// <summary>
    /// Puts the per-fish movement and config fields back to their starting values so this object
    /// can take a new ActionConfig. It also hides the lock-on marker.
    /// </summary>
    private void Dispose()
    {
        _frozen = null;
        _speedMulti = 1.0f;
        ElapseTimeBeforeChangeSpeed = 0;
        DuringTime = -1f;
        _actionConfig = null;
        _movePoints = null;
        _fishConfig = null;
        _hurtTime = 0;
        _Pause = false;
        _preAngle = 0;
        _preUpdateTime = null;
        _preLength = 0;
        IsLockingTargetVisiable = false;
        _hasBeenKilled = false;
    }

    protected virtual void InitFish()
    {
        IsLockingTargetVisiable = false;
    }

    public FishActionConfig ActionConfig
    {
        get { return _actionConfig; }
        // Order matters: Dispose clears the old track and config caches first, and the new config
        // is stored before InitFish runs, so overrides can read it.
        set
        {
            Dispose();
            _actionConfig = value;
            InitFish();
            FishID = value.ID;
        }
    }

    protected List<MovePoint> movePoints
    {
        get
        {
            // Built lazily and cached. TraceID 0 returns null without caching, and a missing track
            // leaves the field null, so the lookup repeats on the next call.
            if (_movePoints == null && ActionConfig != null)
            {
                if (ActionConfig.TraceID == 0)
                {
                    return null;
                }
                TrackConfig config = ConfigManager.GetTrackConfig(ActionConfig.TraceID);
                if (config != null)
                {
                    // Track x, after the offset, is scaled by the current aspect over the standard
                    // aspect so paths stretch with screen width; y is only offset.
                    IEnumerable<MovePoint> points = config.MovePoints.Select((c) =>
                        new MovePoint()
                        {
                            Position = new Vector2((c.x + ActionConfig.Offset.x) * Camera.main.aspect / ConfigManager.GameConfig.StandAspectRatio, c.y + ActionConfig.Offset.y),
                            Angle = c.Angle
                        });
                    _movePoints = new List<MovePoint>(points);
                }
            }
            return _movePoints;
        }
    }

    public bool IsDying
    {
        get { return (FishStatus & global::Fish.FishStatusEnum.Dying) == FishStatusEnum.Dying; }
    }

    public bool IsDie
    {
        get { return (FishStatus & global::Fish.FishStatusEnum.Die) == FishStatusEnum.Die; }
    }

    public FishConfig FishConfig
    {
        get
        {
            if (_fishConfig == null)
            {
                _fishConfig = ConfigManager.GetFishConfig(ActionConfig.ClientFishType);
            }

            return _fishConfig;
        }
    }

    public float SpeedMulti
    {
        get { return _speedMulti; }
        set
        {
            // Ignored while the status is exactly Leaving, which keeps the speed set by
            // AccelerateLeave. Setting 1 clears the recorded time; any other value records the
            // elapsed seconds at the moment of the change.
            if (FishStatus != FishStatusEnum.Leaving)
            {
                _speedMulti = value;
                ElapseTimeBeforeChangeSpeed = value == 1.0f ? 0 : ElapseTime;
            }
        }
    }

    public virtual FishStatusEnum FishStatus
    {
        get { return _FishStatus; }
        set { _FishStatus = value; }
    }

  

    // Use this for initialization
    void Start()
    {
        FishStatus = FishStatusEnum.Normal;
    }

    public Transform FishSpeak
    {
        get
        {
            return _FishSpeak;
        }
        set
        {
            _FishSpeak = value;
        }
    }

    private Transform InvokeSpeak()
    {
        if (Global.Instance.FishSpeakConfig == null)
        {
            return null;
        }
        foreach(FishPhraseObject go in Global.Instance.FishSpeakConfig)
        {
            if (go.id == ActionConfig.FishType)
            {
                // Int Range excludes its upper bound, so each matching entry gives a 1 in 30
                // chance per hit. A success starts the cooldown and returns a bubble showing a
                // random phrase.
                int nums = UnityEngine.Random.Range(0, 30);
                if (nums == 0)
                {
                    CanSpeak = false;
                    Transform speakObject = FishSpeakFactory.Instance.Spwan(SpeakPosition.position);
                    speakObject.GetComponent<FishSpeakerControl>().SetSpeakerInfo(go.Phrase[UnityEngine.Random.Range(0, go.Phrase.Count)]);
                    return speakObject;
                }
            }
        }
        return null;
    }



    protected void CheckFishStatus()
    {
        // Hurt stays set while the timer from BeAttcked runs down, by one frame's time per update.
        if (_hurtTime > 0)
        {
            FishStatus |= FishStatusEnum.Hurt;
            _hurtTime -= UnityEngine.Time.deltaTime;
        }
        else
        {
            FishStatus &= ~FishStatusEnum.Hurt;
        }
        if (_frozen != null)
        {
            // Freezing ends when TimeStampManager.Now passes the freeze end time; expiry clears
            // both the record and the flag.
            if (TimeStampManager.Now > _frozen.endTime)
            {
                _frozen = null;
                FishStatus &= ~FishStatusEnum.Forzen;
            }
            else
            {
                FishStatus |= FishStatusEnum.Forzen;
            }
        }
    }

    public void ForeUpdate()
    {
        Update();
    }

    

    void Update () 
    {
        // Restores the speed saved by OnChangeSpeed once the duration runs out. Resetting to -1
        // keeps this from firing again.
        if (DuringTime > 0)
        {
            DuringTime -= Time.deltaTime;
            if (DuringTime <= 0)
            {
                DuringTime = -1f;
                ActionConfig.MoveSpeed = _FishSpeed;
            }
        }

        FishUpdate();
        if (!CanSpeak)
        {
            // The cooldown ends only after the timer drops below zero, and it is refilled for the
            // next time.
            if (SpeakTimer >= 0f)
            {
                SpeakTimer -= UnityEngine.Time.deltaTime;
            }
            else
            {
                SpeakTimer = 5.0f;
                CanSpeak = true;
            }
        }

        if (SpeakPosition != null && FishSpeak != null)
        {
            // Keeps a shown speech bubble pinned to the fish's speak point as the fish moves.
            FishSpeak.position = SpeakPosition.position;
        }
	}

    protected virtual void FishUpdate()
    {
        CheckFishStatus();
        if (CheckNeedUpdate())
        {
            ProcessShadow();
            ProcessPerFrame();
        }
    }

 

    /// <summary>
    /// Each reason to skip movement also stamps _preUpdateTime with the current real time. The next
    /// moving frame then measures its step from the end of the pause, freeze or death instead of
    /// jumping ahead.
    /// </summary>
    private bool CheckNeedUpdate()
    {
        bool canUpdate = true;

        if (movePoints == null)
        {
            canUpdate = false;
        }

        if (ActionConfig == null)
        {
            canUpdate = false;
        }

        if (_frozen != null)
        {
            canUpdate = false;
            _preUpdateTime = UnityEngine.Time.realtimeSinceStartup;
        }

        if ((_FishStatus & global::Fish.FishStatusEnum.Dying) == global::Fish.FishStatusEnum.Dying
            || (_FishStatus & global::Fish.FishStatusEnum.Die) == global::Fish.FishStatusEnum.Die)
        {
            canUpdate = false;
            _preUpdateTime = UnityEngine.Time.realtimeSinceStartup;
        }

        if (Pause)
        {
            canUpdate = false;
            _preUpdateTime = UnityEngine.Time.realtimeSinceStartup;
        }

        // Times here are in milliseconds. Inside the window between StartDuration and EndDuration,
        // a fish that has already moved stays still. One that has not moved is seeded with the
        // distance it would have covered in StartDuration, so it appears partway along: 2000 ms at
        // speed 3 gives 6 track points.
        if (ActionConfig != null
            && ActionConfig.StartDuration != 0
            && ActionConfig.EndDuration != 0
            && TimeStampManager.Now > ActionConfig.BeginTime + ActionConfig.Delay + ActionConfig.StartDuration
            && TimeStampManager.Now < ActionConfig.BeginTime + ActionConfig.Delay + ActionConfig.EndDuration)
        {
            if (ActionConfig.HasBeenSpwan)
            {
                canUpdate = false;
                _preUpdateTime = UnityEngine.Time.realtimeSinceStartup;
            }
            else
            {
                _preLength = ActionConfig.StartDuration / 1000f * ActionConfig.MoveSpeed;
                _preUpdateTime = UnityEngine.Time.realtimeSinceStartup;
            }
        }
        if (canUpdate)
        {
            // Marks that the fish has moved at least once, which the window check above reads.
            ActionConfig.HasBeenSpwan = true;
        }

        return canUpdate;
    }

    protected virtual void ProcessShadow()
    {

    }

    private void ProcessPerFrame()
    {
        float time = 0;
        float tunnel = 0;

        // Distance along the track is measured in one of two ways. Before any distance is
        // recorded, it is elapsed time times MoveSpeed, with no SpeedMulti applied. After that, it
        // grows from the previous value by real time since the last frame times speed and
        // SpeedMulti.
        if (_preLength == 0 || _preUpdateTime == null)
        {
            time = ElapseTime;
            tunnel = time * ActionConfig.MoveSpeed;
        }
        else
        {
            float deltaTime = UnityEngine.Time.realtimeSinceStartup - _preUpdateTime.Value;
            float deltaLength = deltaTime * ActionConfig.MoveSpeed * SpeedMulti;
            tunnel = _preLength + deltaLength;
        }

        // Distance is counted in track points, so the fraction is distance over point count: 150
        // of 200 points gives 0.75, which is also past the 0.7 off-screen threshold.
        float percent = Mathf.Clamp01(tunnel / movePoints.Count);



        if (percent >= CompletePercent)
        {
            // At the end of the track the boss fish in a private room loops back to the start, and
            // every other fish is returned.
            if (GameControler.Instance.IsPrivateRoom)
            {
                if (FishConfig.Type == ConfigManager.GameConfig.BossFishType)
                {
                    _preUpdateTime = UnityEngine.Time.realtimeSinceStartup;
                    _preLength = ReStartLength;
                }
                else
                {
                    DeSpwan();
                }
            }
            else
            {
                DeSpwan();
            }
            return;
        }

        MovePoint point = GetMovePoint(percent, movePoints);
        // Position is written only when it has drifted more than one unit, and the angle only when
        // it changes by more than 0.1.
        if (Vector3.Distance(point.Position, transform.position) > 1f)
        {
            transform.localPosition = point.Position;
        }
        if (Mathf.Abs(_preAngle - point.Angle) > 0.1f)
        {
            SetRotation(point.Angle);
        }
        if (percent > OutOfScreenCheckPercent)
        {
            CheckFishOutOfScreen();
        }
        // Saving time and distance here makes the next frame use the incremental branch.
        _preUpdateTime = UnityEngine.Time.realtimeSinceStartup;
        _preLength = tunnel;
    }

    protected virtual void SetRotation(float angle)
    {
        // A flipped seat view turns every fish by 180 degrees; the stored angle includes that
        // turn.
        if (SelfSeatCalibration.Instance.NeedFlipSeat)
        {
            angle += 180;
        }
        Utility.SetRotation(transform, angle);
        _preAngle = angle;
    }

    private void CheckFishOutOfScreen()
    {
        //鱼头碰撞盒
        bool beHit = ColliderDetection.IsCircleIntersectRectangle(transform.position.x, transform.position.y, FishConfig.FishSize.x > FishConfig.FishSize.y ? (FishConfig.FishSize.x / 2) : (FishConfig.FishSize.y / 2));
        if (!beHit)
        {
            DeSpwan();
        }
    }


    private float ElapseTime
    {
        get
        {
            // Timestamps are in milliseconds. The result is seconds since the start time plus
            // delay, and it is negative until the delay has passed.
            return (TimeStampManager.Now - ActionConfig.BeginTime - ActionConfig.Delay) / 1000f;
        }
    }

    private static MovePoint GetMovePoint(float percent, List<MovePoint> movePoints)
    {

        float subPoint;
        // For example, percent 0.5 over 11 points gives length 5.5, so the result lies halfway
        // between points 5 and 6, and LerpAngle turns the shorter way round. At or past the last
        // point, that point is returned as is.
        float length = percent * movePoints.Count;
        int startIndex = (int)(length);
        subPoint = length - startIndex;

        if (startIndex >= movePoints.Count)
        {
            startIndex = movePoints.Count - 1;
        }

        MovePoint point = new MovePoint();
        if (startIndex < movePoints.Count - 1)
        {
            MovePoint startPoint = movePoints[startIndex];
            MovePoint endPoint = movePoints[startIndex + 1];

            point.Position = Vector2.Lerp(startPoint.Position, endPoint.Position, subPoint);
            point.Angle = Mathf.LerpAngle(startPoint.Angle, endPoint.Angle, subPoint);
        }
        else
        {
            point = movePoints[startIndex];
        }
        return point;
    }

    public void BeAttcked()
    {
        // These compare the whole status value rather than single flags, unlike IsDying. The hurt
        // flash needs effects on; the speech roll does not.
        if (Setting.IsFXOpen && FishStatus != FishStatusEnum.Dying
            && FishStatus != FishStatusEnum.Die)
        {
            FishStatus |= FishStatusEnum.Hurt;
            _hurtTime = FishHurtLifeTime;
        }
        if (FishStatus != FishStatusEnum.Dying
            && FishStatus != FishStatusEnum.Die)
        {
            if (SpeakPosition != null)
            { 
                if (CanSpeak)
                {
                    FishSpeak = InvokeSpeak();
                }
            }
        }
    }

    /// <summary>
    /// The fish is Dying at once and Die after FishDieLifeTime. The delayed call is tied to this
    /// gameObject.
    /// </summary>
    public void Go2Die()
    {
        FishStatus = FishStatusEnum.Dying;
        LeanTween.delayedCall(gameObject, FishDieLifeTime, () =>
        {
            FishStatus = FishStatusEnum.Die;
        });
    }

    public void Freeze(S_Frozen frozen)
    {
        // Only stores the record. CheckFishStatus sets and clears the flag, and CheckNeedUpdate
        // halts movement while the record is held.
        _frozen = frozen;
    }

    /// <summary>
    /// Unlike movePoints, this reads raw track points with no offset, no aspect scaling and no
    /// interpolation. For example, 2.5 s at speed 4 gives distance 10, which is clamped to the last
    /// index and then floored.
    /// </summary>
    public static Vector3 GetPosition(int fishID, int pathID, float speed, long createTime)
    {
        TrackConfig config = ConfigManager.GetTrackConfig(pathID);
        float time = (TimeStampManager.Now - createTime) / 1000.0f;
        float distance = Mathf.Clamp(time * speed, 0, config.MovePoints.Count - 1);
        int index = (int)Math.Floor(distance);
        return new Vector3(config.MovePoints[index].x, config.MovePoints[index].y, 0);
    }

    public void GetSortOrder(out int renderOrder, out int shadowOrder)
    {
        // Each fish type gets a pair of orders, with the shadow even and the body one above it:
        // type 3 gives shadow 6 and body 7.
        shadowOrder = ActionConfig.ClientFishType * 2;
        renderOrder = shadowOrder + 1;
    }

    public virtual void AccelerateLeave()
    {
        // The multiplier is set before the status because once the status is Leaving, the
        // SpeedMulti setter ignores new values.
        SpeedMulti = ConfigManager.GameConfig.ChangeSceenSpeenMultii;
        FishStatus = FishStatusEnum.Leaving;
    }

    protected virtual void DeSpwan()
    {
        // Also returns an attached speech bubble so it does not outlive the fish.
        FishFactory.Instance.DeSpwan(transform);

        if (FishSpeak != null)
        {
            FishSpeakFactory.Instance.DeSpwan(FishSpeak);
            FishSpeak = null;
        }
    }

    protected void PlayLastWord()
    {
         if (FishConfig.LastWords != null && FishConfig.LastWords.Count > 0)
        {
            // Picks one configured entry at random. Some sounds must then pass a further random
            // check before playing, and unknown codes play nothing.
            int index = UnityEngine.Random.Range(0, FishConfig.LastWords.Count);
            switch (FishConfig.LastWords[index])
            {
                case 0:
                    if (Utility.GetIsHitRandowmValue(1, 10))
                    {
                        SoundControler.Instance.PlaySound(SoundTypeEnum.ButterflyFish);
                    }
                    break;
                case 1:
                    SoundControler.Instance.PlaySound(SoundTypeEnum.L1);
                    break;
                case 2:
                    SoundControler.Instance.PlaySound(SoundTypeEnum.L2);
                    break;
                case 3:
                    SoundControler.Instance.PlaySound(SoundTypeEnum.L3);
                    break;
                case 4:
                    SoundControler.Instance.PlaySound(SoundTypeEnum.L4);
                    break;
                case 5:
                    SoundControler.Instance.PlaySound(SoundTypeEnum.L5);
                    break;
                case 6:
                    if (Utility.GetIsHitRandowmValue(1, 10))
                    {
                        SoundControler.Instance.PlaySound(SoundTypeEnum.BounsJellyFish);
                    }
                    break;
                case 7:
                    SoundControler.Instance.PlaySound(SoundTypeEnum.FivePipedFishbody);
                    break;
                case 8:
                    SoundControler.Instance.PlaySound(SoundTypeEnum.WaterDemon);
                    break;
                case 9:
                    SoundControler.Instance.PlaySound(SoundTypeEnum.Piranha);
                    break;
                case 10:
                    if (Utility.GetIsHitRandowmValue(1, 10))
                    {
                        SoundControler.Instance.PlaySound(SoundTypeEnum.Fugu);
                    }
                    break;
                case 11:
                    if (Utility.GetIsHitRandowmValue(1, 10))
                    {
                        SoundControler.Instance.PlaySound(SoundTypeEnum.ClowFish);
                    }
                    break;
                case 12:
                    SoundControler.Instance.PlaySound(SoundTypeEnum.BounsWhales);
                    break;
                case 13:
                    SoundControler.Instance.PlaySound(SoundTypeEnum.Majestic);
                    break;
                case 14:
                    SoundControler.Instance.PlaySound(SoundTypeEnum.BounsGiantTurtle);
                    break;
                default:
                    break;
            }
        }
    }

    protected void BounsFishDie()
    {
        //先progress所有的renderer
        SpriteRenderer[] renders = VisualTreeHelper.FindChildren<SpriteRenderer>(transform);
        // Renderers move to the FX layer so the fish draws along with the effect while attached to
        // it.
        foreach (SpriteRenderer render in renders)
        {
            render.sortingLayerName = "FX";
        }

        Transform dieAnimation = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.BounsFishDie);
        Vector3 fishPos = transform.position;
        dieAnimation.transform.position = fishPos;
        Transform attachTransform = VisualTreeHelper.FindChild(dieAnimation, "fish_jiaodu");

        // The fish becomes a child of an effect node at zero local position, so it follows the
        // death animation.
        transform.SetParent(attachTransform, false);
        transform.localPosition = UnityEngine.Vector3.zero;

        // After one second the fish goes back under the fish factory at its original world
        // position and unit scale. The effect is returned, and the renderers go back to the Fish
        // layer.
        LeanTween.delayedCall(1f, () =>
        {
            transform.SetParent(FishFactory.Instance.transform, true);
            transform.localScale = UnityEngine.Vector3.one;
            transform.position = fishPos;
            FXFactory.Instance.DeSpwan(dieAnimation);
            SpriteRenderer[] fishRenders = VisualTreeHelper.FindChildren<SpriteRenderer>(transform);
            foreach (SpriteRenderer fishRender in fishRenders)
            {
                fishRender.sortingLayerName = "Fish";
            }
        });
    }

    protected Sprite GetCrystalSprite(int type)
    {
        // Null results are cached too, so a missing sprite is not reloaded.
        if (_crystalMap.ContainsKey(type)) {
            return _crystalMap[type];
        }

        Sprite sprite = ResourcesManager.LoadPropsSprite(type);

        _crystalMap[type] = sprite;

        return sprite;
    }

    public void OnChangeSpeed(float newSpeed, float duringTime)
    {
        // Saves whatever MoveSpeed is at this call; Update restores it after duringTime seconds.
        _FishSpeed = ActionConfig.MoveSpeed;
        DuringTime = duringTime;
        ActionConfig.MoveSpeed = newSpeed;
    }
}
