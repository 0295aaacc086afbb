/*
 * Runs the bomb-park table. A press on a fish goes through PrepareReleaseBombSkill, which takes
 * the IsProcess lock, checks bomb bullets or gold, and requests a skill release. The server's fire
 * notice in onTableChairBombFish then launches a bullet for whichever chair fired, and
 * AnimationControl flies it up, turns it toward the target and explodes it. Other server handlers
 * sync cannons after a bomb-type change, show coin rewards, and play the world boss entry, escape
 * and death sequences, crazy-mode effects and gift dialogs. IsProcess is cleared later by timed
 * callbacks, by the server cooldown or by an error reply, and the locking control is told its
 * target is gone whenever a shot cannot go on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using Random = System.Random;


public class BoomParkControler : GameControler
{
    /// <summary>
    /// Static handle, set in OnAwake to the most recently woken instance.
    /// </summary>
    public static BoomParkControler Controler;
    private Vector3 _FirePositon;
    /// <summary>
    /// Local Y distance the bullet travels in its first phase; AnimationControl negates it for
    /// layout 0 cannons.
    /// </summary>
    readonly float MoveY = 900.0f;
    private Vector2 FireWorldPosition;
    readonly string FirePositionText = "FirePosition";
    public GameObject MultiDisplayObject;
    /// <summary>
    /// Seconds that IsProcess stays set after a refused or failed shot.
    /// </summary>
    readonly float SpaceTime = 0.25f;
    /// <summary>
    /// Seconds before reward coins appear in onChairHitOutCoin, and the wait before the boss death
    /// effect.
    /// </summary>
    readonly float DelayTime = 1.5f;
    readonly float LockCDDelayTime = 0.5f;
    /// <summary>
    /// Busy flag: while it is true, PrepareReleaseBombSkill returns at once.
    /// </summary>
    private bool _IsProcess;
    public GameObject BossMultiPrefab;
    public GameObject BombFishMap;

    #region  属性
    [HideInInspector]
    public bool isLocking = false;
    public bool IsProcess
    {
        get
        {
            return _IsProcess;
        }
        set
        {
            _IsProcess = value;
        }
    }
    private int _CurrentBombNumber;
    public int CurrentBombNumber
    {
        get { return _CurrentBombNumber; }
        set { _CurrentBombNumber = value; }
    }
    /// <summary>
    /// Key into BombBulletMap and BombType; for the own cannon it is set by onChairChangeCannon and
    /// can be changed through CheckGoldIsEnough.
    /// </summary>
    private int _CurrentBombType;
    public int CurrentBombType
    {
        get { return _CurrentBombType; }
        set { _CurrentBombType = value; }
    }

    #endregion
    #region 生命周期

    protected override void OnAwake()
    {
        Controler = this;
        EventListener listener = GameObject.Find("EventListener").GetComponent<EventListener>();
    }

    public override bool IsBombPark
    {
        get
        {
            return true;
        }
    }

    #endregion

    #region  事件处理
    protected override void OnPointerDown()
    {
        // Drops z to 0 so the bubble effect spawns on the play plane, then the press is forwarded
        // to the locking control.
        Vector3 postion = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        postion = new Vector3(postion.x, postion.y, 0);
        Vector2 rPosition = ScreenCalibration.CalibratPosClient2Server(postion);
        rPosition = SelfSeatCalibration.Instance.CalibratePosition2World(rPosition);
        FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.Bubble, postion);
        _lockingControl.BombHandlePointerDown();
    }
    private bool _HasBombBullet;
    [HideInInspector]
    public int UseBombType;
    private bool IsNeedRotate;
    /* 目标状态判断*/
    public void ResetLockControlerState()
    {
        // Only an active lock run is ended; otherwise nothing happens.
        if (_lockingControl.IsInProgress)
        {
            _lockingControl.OnTargetFishOutScreen();
        }
    }

    protected override void OnPointerPressed()
    {
        // The press acts only when a fish collider lies under the pointer.
        Fish fish = GetSelectedFish();
        if (fish == null)
            return;      
        PrepareReleaseBombSkill(fish);
        }

        private bool CheckGoldIsEnough()
        {
        // Gold covers the price of the current bomb type, so the shot can go ahead.
        if (_cannonControl.Me.Gold >= ConfigManager.GameConfig.BombBulletMap[CurrentBombType])
        {
            return true;
        }
        else
        {
            // Scans keys 1..Count in order and stops at the first price above the player's gold.
            // Example: prices 1:100, 2:500, 3:2000, gold 700, current type 3: 100 and 500 pass,
            // 2000 fails at index 3, so the type becomes 2 and false is returned. The player must
            // press again to fire with the new type.
            for (int index = 1; index < ConfigManager.GameConfig.BombBulletMap.Count + 1; index++)
        {
            if (_cannonControl.Me.Gold < ConfigManager.GameConfig.BombBulletMap[index])
            {
                if (index > 1)
                {
                   
                    OnChangeBombType(index - 1);
                }
                else
                    GetBrokenSafePay(true, false);
                return false;
            }
        }
            // No price exceeds the gold, so the shot is allowed.
            return true;
        }
    }
    protected override void onGetBrokenSafePay(JsonObject json)
    {
        S_BorkenSafePayInfo info = JsonConvert.DeserializeObject<S_BorkenSafePayInfo>(json.ToString());
        // When gameType is true the reply is ignored and no quick-pay dialog opens.
        if (info.gameType == true)
            return;
        /////报破产礼包
        Transform dialog = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GoldQuickPay);
        dialog.GetComponent<GoldQuickPay>().SetData(info);
    }
    /// <summary>
    /// Keeps IsProcess set for the server cooldown plus a 0.05 s margin, so the next press cannot
    /// start before the cannon is ready.
    /// </summary>
    private void PlayCDimage(float cdtime)
    {
        if (Me != null)
        {
            IsProcess = true;
            LeanTween.delayedCall(cdtime + 0.05f, () =>
                {
                    IsProcess = false;
                });
        }
    }

    #endregion

    #region 界面控制
    public override void OnPlayMusic()
    {
        if (SoundControler.Instance.IsFishingMiniGame)
            return;

        SoundControler.Instance.PlaySound(SoundTypeEnum.BombParkBGM);
    }

    protected override void OnEnterTable(S_RoomCache roomInfo)
    {
        base.OnEnterTable(roomInfo);
        // Entering a table mid-game rebuilds the boss only when bossId is nonzero, and the bomb
        // fish multipliers only when the list is non-empty.
        if (roomInfo.table.bossId != 0)
        {
            OnCreateBombBossFish(roomInfo.table.bossType, roomInfo.table.bossId, roomInfo.table.bossCleanTimer);
        }
        if (roomInfo.table.bombFish.Count != 0)
        {
            BombFishMap.GetComponent<BombFishMap>().OnSetFishMulti(roomInfo.table.bombFish);
        }
    }

    public override void onGetPlayerBag(JsonObject json)
    {
        base.onGetPlayerBag(json);

    }

    protected override void onSitDownChair(JsonObject json)
    {
        base.onSitDownChair(json);
    }
    #endregion
    #region 技能逻辑
    public void PrepareReleaseBombSkill(Fish fish)
    {
        if (IsProcess)
            return;
        // The flag is taken before the checks, so repeated presses while a request is pending are
        // dropped. After a successful request it stays set until PlayCDimage's callback or
        // OnReleaseSkillError clears it.
        IsProcess = true;
        // Because of the short-circuit, gold is checked only when no bomb bullets are left.
        if (Me._board.BombBulletNumber <= 0 && !CheckGoldIsEnough())
        {
            // After a refused shot the lock is released SpaceTime seconds later, and any lock run
            // is ended so it does not keep targeting.
            LeanTween.delayedCall(SpaceTime,
                () => { IsProcess = false; });
            if (_lockingControl.IsInProgress)
            {
                _lockingControl.OnTargetFishOutScreen();
            }
            return;
        }
        // The skill id comes from the current bomb type, and the target is the fish's config ID.
        ReleaseSkill(GetBombSkillType(CurrentBombType), 0, 0, fish.ActionConfig.ID);

    }
    /// <summary>
    /// Three phases: for 1 s the bullet grows and rises, for 0.5 s it turns and flies to the fish,
    /// then it explodes and the net effect is removed 0.3 s later. CheckBombState between phases
    /// stops the sequence once any needed object or factory is gone.
    /// </summary>
    IEnumerator AnimationControl(GameObject bombBullet, Fish fish, Cannon cannon, Vector3 FirePosition)
    {
        LeanTween.scale(bombBullet, new Vector3(1.5f, 1.5f, 1.5f), 0.5f).setEase(LeanTweenType.easeInCirc);
        float movey = (int)cannon.Layout == 0 ? -MoveY : MoveY;
        LeanTween.moveLocalY(bombBullet, movey, 1f).setEase(LeanTweenType.easeInCirc);

        yield return new WaitForSeconds(1f);
        if (CheckBombState(bombBullet, fish, cannon))
            yield break;

        try
        {
            // The launch direction runs from the fire point to the risen bullet, and the second
            // vector points from the bullet to the fish. The rotation turns the heading by the
            // angle between the two.
            Vector2 firstVector = (Vector2)bombBullet.transform.position - (Vector2)FirePosition;
            Vector2 secondVector = (Vector2)fish.transform.position - (Vector2)bombBullet.transform.position;
            float angle = Utility.VectorAngle(firstVector, secondVector);
            bombBullet.transform.Rotate(0, 0, bombBullet.transform.localRotation.z - angle);

            LeanTween.move(bombBullet, fish.transform.position, 0.5f).setEase(LeanTweenType.easeInOutCirc);
        }
        catch (NullReferenceException ex)
        {
            BombBulletFactory.Instance.DeSpwan(bombBullet.transform);
            if (_lockingControl.IsInProgress)
            {
                _lockingControl.OnTargetFishOutScreen();
            }
            yield break;
        }

        yield return new WaitForSeconds(0.5f);
        if (CheckBombState(bombBullet, fish, cannon))
            yield break;
        // UseBombType is read at explosion time, so the net matches the type from the most recent
        // fire notice.
        Transform _effect = BombNetFactory.Instance.Spwan((int)UseBombType);
        _effect.transform.position = fish.transform.position;
        SoundControler.Instance.PlaySound(SoundTypeEnum.BombParkBoom);
        fish.BeAttcked();
        BombBulletFactory.Instance.DeSpwan(bombBullet.transform);
        yield return new WaitForSeconds(0.3f);
        if (BombNetFactory.Instance != null)
            BombNetFactory.Instance.DeSpwan(_effect);

    }

    private bool CheckBombState(GameObject bombBullet, Fish fish, Cannon cannon)
    {
        // A true result means the animation must stop.
        if (bombBullet == null || BombNetFactory.Instance == null || cannon == null
            || fish == null || BombBulletFactory.Instance == null)
            return true;
        else
            return false;
    }
    protected override void OnReleaseSkillError(JsonObject json)
    {
        string code = string.Empty;
        if (Convert.ToBoolean(json["error"]))
        {
            // Outside a lock run the lock is held SpaceTime seconds before being released; inside
            // one it is released at once.
            if (!_lockingControl.IsInProgress)
            {
                IsProcess = true;
                LeanTween.delayedCall(SpaceTime, () => IsProcess = false);
            }
            else
            {
                IsProcess = false;
            }
            code = json["code"].ToString();
        }
        else
        {
        }
    }
    int GetBombSkillType(int eneryCannon)
    {
        // Bomb types missing from the config map to skill 0.
        if (ConfigManager.GameConfig.BombType.ContainsKey(eneryCannon))
        {
            return ConfigManager.GameConfig.BombType[eneryCannon];
        }
        return 0;
    }
    protected Fish GetSelectedFish()
    {
        Vector3 postion = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        postion = new Vector3(postion.x, postion.y, 0);
        // Only the Fish layer is tested, and OverlapPoint yields at most one collider.
        Collider2D colider = Physics2D.OverlapPoint(new Vector2(postion.x, postion.y), 1 << LayerMask.NameToLayer("Fish"));
        Fish attackedFish = null;
        if (colider != null)
        {
            attackedFish = colider.transform.gameObject.GetComponent<Fish>();
        }
        else
        {
            attackedFish = null;
        }
        return attackedFish;
    }
    /// <summary>
    /// Reverse lookup: returns the first key whose value equals the item id, or 0 when none
    /// matches.
    /// </summary>
    int UseValue2Key(int value)
    {
        foreach (var item in ConfigManager.GameConfig.BombType)
        {
            if (item.Value == value)
                return item.Key;
        }
        return 0;
    }
    protected override void onTableChairBombFish(JsonObject json)
    {
        S_TableChairBomb table = JsonConvert.DeserializeObject<S_TableChairBomb>(json.ToString());
        // The cooldown is converted from milliseconds to seconds, e.g. 3000 and 500 give 2.5 s;
        // the cast comes before the division, so fractions are kept.
        float cdtime = (float)(table.BombCoolDown - table.BombTime) / 1000;
        Cannon cannon = _cannonControl.GetCannonByChairID(table.chairId);
        UseBombType = UseValue2Key(table.itemId);
        // A notice for an unknown chair ends here, before any sync or animation.
        if (cannon == null)
            return;
        if (cannon.IsMe)
        {
            PlayCDimage(cdtime);
        }
        if (cannon != null)
        {
            // Bullet count and bomb gold are copied from the notice only when they differ.
            if (cannon._board.BombBulletNumber != table.itemCount)
            {
                cannon._board.BombBulletNumber = table.itemCount;
            }
            if (cannon.BombGold != table.money)
            {
                cannon.BombGold = table.money;
            }



        }
        Transform _bullet = BombBulletFactory.Instance.Spwan(UseBombType);
        // Layout 0 bullets are turned 180 degrees to match the downward move in AnimationControl.
        if ((int)cannon.Layout == 0)
        {
            _bullet.Rotate(0, 0, 180);
        }
        cannon.GetComponentInChildren<Animator>().SetTrigger("Fire");
        SoundControler.Instance.PlaySound(SoundTypeEnum.BombParkFire);
        Transform FirePosition = VisualTreeHelper.FindChild(cannon.transform, FirePositionText);
        _bullet.position = FirePosition.position;
        // The target can be null here; CheckBombState then stops the animation after the rise.
        Fish feshInfo = FishFactory.Instance.GetFish(table.targetId);
        // The coroutine is started on SoundControler's component rather than on this controller.
        SoundControler.Instance.StartCoroutine(AnimationControl(_bullet.gameObject, feshInfo, cannon, FirePosition.position));
    }


    #endregion
    #region Rule快乐礼包

    public void OnHappyGiftClick()
    {
        // Requests the gift list for the configured happy-gift type.
        OnGetGiftBag(ConfigManager.GameConfig.HappyGiftType);
    }
    protected override void onGetBombZooPay(JsonObject json)
    {
        Debug.Log(json);
        S_GiftBagInfo gifts = JsonConvert.DeserializeObject<S_GiftBagInfo>(json.ToString());
        Transform dialog = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.HappyGift);
        // Type 0 makes HappyGift use the bomb-park drop id for item rewards.
        dialog.GetComponent<HappyGift>().SetData(gifts.list, 0);
    }

    #endregion

    protected override void onChairChangeCannon(JsonObject json)
    {

        Debug.Log(json.ToString());
        BombChangeChair bombChange = JsonConvert.DeserializeObject<BombChangeChair>(json.ToString());
        Cannon cannon = _cannonControl.GetCannonByChairID(bombChange.chairId);
        // Only the own chair updates CurrentBombType, which later shots and price checks read.
        if (cannon.IsMe)
        {
            CurrentBombType = bombChange.type;
        }
        cannon.CurrentEnergyCannon = bombChange.type;
        cannon._board.BombBulletNumber = bombChange.count;
        cannon.LevelText.text = bombChange.multi.ToString();
    }

    protected override void onChairHitOutCoin(JsonObject json)
    {
        BombOutCoin _OutCoin = JsonConvert.DeserializeObject<BombOutCoin>(json.ToString());
        Cannon cannon = _cannonControl.GetCannonByChairID(_OutCoin.chairId);
        Fish fish = FishFactory.Instance.GetFish(_OutCoin.id);
        var fishconfig = ConfigManager.GetFishConfig(fish.ActionConfig.ClientFishType);
        int basicFishPrice = fishconfig.Price;
        // The speed change applies at once; the coins and score appear DelayTime seconds later at
        // the fish's position at that moment.
        fish.OnChangeSpeed(_OutCoin.speed, _OutCoin.timer / 1000);
        LeanTween.delayedCall(DelayTime, () =>
        {
            GameObject flyCoin = Instantiate(FlyCoinPrefab, fish.transform.position, Quaternion.identity);
            // The first argument is half the configured fish price, using integer division.
            flyCoin.GetComponent<FlyCoin>().ShowCoin(basicFishPrice / 2, (int)_OutCoin.reward, cannon.transform.position);
            GameObject score = Instantiate(ScorePrefab, fish.transform.position, Quaternion.identity);
            score.GetComponent<Score>().ShowNumber(cannon.IsMe ? Score.ScoreType.Me : Score.ScoreType.Other, (int)_OutCoin.reward);
        });

    }
    #region 世界炸弹鱼王事件

    protected override void onWorldBombBossStart(JsonObject json)
    {
        Debug.Log(json);
        BombBossFishCome bossInfo = JsonConvert.DeserializeObject<BombBossFishCome>(json.ToString());
        Transform effect = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.BossEnter);
        // Fades the background music from the setting volume to 0 over 1 s while the entry effect
        // plays. OnPlayMusic restores it when the boss leaves or dies.
        LeanTween.value(gameObject, (float v) =>
        {
            SoundControler.Instance.GetComponent<AudioSource>().volume = v;
        }, Setting.BGMVolume, 0, 1f);
        LeanTween.delayedCall(1f, () =>
        {
            FXFactory.Instance.DeSpwan(effect);
            // The boss spawns only after the entry effect is removed 1 s later.
            Fish boss = OnCreateBombBossFish(bossInfo.bossType, bossInfo.id, bossInfo.liveTimer);
        });
    }

    protected override void onWorldBombBossLeaveTable(JsonObject json)
    {
        StartCoroutine(BombBossLeaveControl(json));
    }

    IEnumerator BombBossLeaveControl(JsonObject json)
    {
        // The escape banner plays for 2.5 s before the message is read.
        Transform BossEscape = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.BombBossEscape);
        BossEscape.localPosition = new Vector3(0.0f, 218.0f, 0.0f);
        yield return new WaitForSeconds(2.5f);
        FXFactory.Instance.DeSpwan(BossEscape);

        BombBossLeave bossInfo = JsonConvert.DeserializeObject<BombBossLeave>(json.ToString());
        BombBossFish bossFish = FishFactory.Instance.GetFish(bossInfo.bossId) as BombBossFish;
        if (bossFish == null)
            yield break;
        /* 鱼王退场*/
        if (this._lockingControl.IsInProgress && _lockingControl.TargetFish.FishID == bossFish.FishID)
        {
            _lockingControl.OnTargetFishOutScreen();
        }
        Transform leaveEffect = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.BossLeave);
        yield return new WaitForSeconds(1.2f);
        // Order: despawn the boss, restore the music, then remove the leave effect 1.5 s later.
        FishFactory.Instance.DeSpwan(bossFish.transform);
        OnPlayMusic();
        yield return new WaitForSeconds(1.5f);
        FXFactory.Instance.DeSpwan(leaveEffect);
    }

    private Fish OnCreateBombBossFish(int bosstype, int bossid, long livetime)
    {
        // The boss is built from a minimal fish record holding only its id and type, and placed at
        // (0, 100, 0).
        FishActionConfig action = new FishActionConfig(new S_Fish() { Id = bossid, type = bosstype });
        Fish boss = FishFactory.Instance.Spwan(action);
        boss.transform.position = new Vector3(0, 100f, 0);
        BombBossFish bossFish = boss.gameObject.GetComponent<BombBossFish>();
        // The live time is set only when the spawned object carries a BombBossFish component.
        if (bossFish != null)
        {
            bossFish.SetBossFishLiveTime(livetime);
        }
        return boss;
    }



    protected override void onWorldBombBossDeathEnd(JsonObject json)
    {
        Debug.Log(json);
        StartCoroutine(BombBossFishDieAnimation(json));
    }

    IEnumerator BombBossFishDieAnimation(JsonObject json)
    {
        BombBossFishDie bossInfo = JsonConvert.DeserializeObject<BombBossFishDie>(json.ToString());
        /*  ---------------死亡效果-------------- */
        Fish boss = FishFactory.Instance.GetFish(bossInfo.id);
        Cannon cannon = _cannonControl.GetCannonByUID(bossInfo.uid);
        yield return new WaitForSeconds(DelayTime);

        // Checked after the DelayTime wait, so a lock run that already ended is left alone.
        if (boss != null && _lockingControl.IsInProgress && _lockingControl.TargetFish.FishID == boss.FishID)
        {
            _lockingControl.OnTargetFishOutScreen();
        }
        Transform bossDeath = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.BossDeath);
        yield return new WaitForSeconds(1.5f);
        if (boss != null)
            FishFactory.Instance.DeSpwan(boss.transform);
        OnPlayMusic();
        yield return new WaitForSeconds(0.5f);
        FXFactory.Instance.DeSpwan(bossDeath);

        /*世界鱼王鱼王倍率效果 */
        GameObject multi = null;
        // For the own cannon the multiplier shows on FXCanvas. For others it is a child of their
        // cannon, 150 units up, and turned 180 degrees for layout 0.
        if (cannon.IsMe)
        {
            multi = Instantiate(BossMultiPrefab, FXCanvas);
        }
        else
        {
            multi = Instantiate(BossMultiPrefab, cannon.transform);
            multi.transform.localPosition = new Vector3(0, 150f, 0);
            if ((int)cannon.Layout == 0)
            {
                multi.transform.Rotate(0, 0, 180);
            }

        }
        multi.GetComponent<BombBossMulti>().SetLucklyNumber(bossInfo.bossMulti, bossInfo.coin, cannon);
    }


    #endregion
    #region 锁定消息  疯狂消息

    protected override void onTableLockFish(JsonObject json)
    {
        _lockingControl.OnBombServerNotify(json);
    }
    protected override void onTableCrazy(JsonObject json)
    {
        Debug.Log(json);
        S_Crazy message = JsonConvert.DeserializeObject<S_Crazy>(json.ToString());
        Cannon cannon = _cannonControl.GetCannonByChairID(message.chairId);
        _crazyControl.OnServerNotify(json);
        if (cannon != null)
        {
            Transform crazyEffect = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.BombParkCrazy);
            crazyEffect.position = cannon.transform.position;
            crazyEffect.parent = cannon.transform;
            // Both times are in milliseconds. The long division truncates to whole seconds, so
            // 2500 ms removes the effect after 2 s.
            long crazyDuration = message.endTime - message.CrazyTime;
            LeanTween.delayedCall((float)(crazyDuration / 1000), () =>
            {
                /* 疯狂结束后 */
                FXFactory.Instance.DeSpwan(crazyEffect);
            });
        }
    }

    #endregion

    #region 规则显示

    public void OnShowRuleClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Transform dialog = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.BombGoldRule);
        // The rule dialog opens with item index 1 selected.
        dialog.GetComponent<BombGoldRule>().SetSeletedItemIndex(1);
    }
    #endregion

}
