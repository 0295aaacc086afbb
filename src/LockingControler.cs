/*
 * Implements the lock-on prop skill and a bomb-mode variant of it. A click asks the server to
 * start locking. The server reply starts the local player's CD, marks bonus fish as suggested
 * targets, and relocks the last locked fish if it is still alive. While the CD runs, a press locks
 * a fish: this creates a target marker and a coroutine that follows the fish each frame, draws a
 * dotted line from the cannon and fires. OnTargetFishOutScreen removes the marker and dots and,
 * during the CD, shows bonus hints again. The bomb variant checks every 0.35 seconds and passes
 * the fish to BoomParkControler instead of firing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using Newtonsoft.Json;

/// <summary>
/// 鱼的箭头技能
/// </summary>
public class LockingControler : SkillControlBase
{
    /// <summary>
    /// Number of dots in the aiming line. They are placed at each tenth of the distance from cannon
    /// to fish.
    /// </summary>
    private const int DotCount = 10;

    private CannonsControl _cannonControl;

    private GameObject _aimGuaid;

    /// <summary>
    /// Action ID of the last locked fish. It is kept after the marker goes, so the next lock
    /// notification can target the same fish again.
    /// </summary>
    private int _lockingFishID;

    /// <summary>
    /// Marker that follows the locked fish. It also serves as the run flag for the follow
    /// coroutines, which stop once it is null.
    /// </summary>
    public GameObject _target;

    //-----------------------------
    private List<GameObject> _dots = new List<GameObject>();

    //------------------------------------------
    public LockingControler(PropButton propButton, CannonsControl cannonControl, GameObject aimGuaid) : base(propButton)
    {
        _cannonControl = cannonControl;
        _aimGuaid = aimGuaid;
    }

    public Fish TargetFish { get; set; }   
    
    public override void OnButtonClicked()
    {
        // The aim hint is hidden on every click, including clicks that go no further.
        HiddenAimGuaid();
        if (_cannonControl == null || _cannonControl.Me==null)
        {
            return;
        }
        // Diamonds only block the click when the stock is empty; a shortfall opens the broken-safe
        // pay flow.
        if (_cannonControl.Me.Diamond < ConfigManager.ItemTemplateConfig[(int)ItemType.Lock].jewel && _propButton.Count == 0)
        {
            GameControler.Instance.GetBrokenSafePay(false, false);
            return;
        }
        if (!_propButton.IsInProgress)
        {
            SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
            GameControler.Instance.ReleaseSkill((int)BtnClickSkill.Locking, 0, 0, 0);
            if (SceneControler.CurrentPage == SceneControler.PageEnum.GolderFinger)
            {
                Utility.ReportPlayerBehavior((int)GameConfig.EventType.GolderFingerLock,
                    Global.Instance.UID, Global.Instance.PlayerInfo.vip_level,
                    (int)Global.Instance.PlayerInfo.energy,
                    Global.Instance.PlayerInfo.level);
            }
            GameContext context = Global.Instance.Context as GameContext;
            if (context != null)
            {
                // Room types other than 1 to 3 fall back to the room-1 event.
                GameConfig.EventType eType = GameConfig.EventType.Fishing1PropLock;
                switch (context.RoomType)
                {
                    case 1:
                        eType = GameConfig.EventType.Fishing1PropLock;
                        break;
                    case 2:
                        eType = GameConfig.EventType.Fishing2PropLock;
                        break;
                    case 3:
                        eType = GameConfig.EventType.Fishing3PropLock;
                        break;
                }
                Utility.ReportPlayerBehavior((int)eType,
                    Global.Instance.UID, Global.Instance.PlayerInfo.vip_level,
                    (int)Global.Instance.PlayerInfo.energy,
                    Global.Instance.PlayerInfo.level);
            }
        }
    }

    public override void OnServerNotify(JsonObject json)
    {
        S_Locking locking = JsonConvert.DeserializeObject<S_Locking>(json.ToString());
        Cannon cannon = _cannonControl.GetCannonByChairID(locking.chairId);
        if (locking == null || cannon == null)
        {
            return;
        }
        // Every chair's cannon shows the surround animation. The CD, note, hints and relock apply
        // only to the local player.
        cannon.ShowSurroundAnimation();
        if (cannon.IsMe)
        {
            GameControler.Instance.StartCoroutine(Display_CD_Progress(locking.LockTime, locking.endTime));
            cannon.ShowNote(Word.LockNote);
            ShowTargetOnBonusFish();
            Fish fish = FishFactory.Instance.GetFish(_lockingFishID);
            // FishStatus is a flag set, so each state is tested by masking. The fish is relocked
            // only if none of Die, Dying or Leaving is set.
            if (fish != null
                && (fish.FishStatus & Fish.FishStatusEnum.Die) != Fish.FishStatusEnum.Die
                && (fish.FishStatus & Fish.FishStatusEnum.Dying) != Fish.FishStatusEnum.Dying
                && (fish.FishStatus & Fish.FishStatusEnum.Leaving) != Fish.FishStatusEnum.Leaving)
            {
                LockFish(fish);
            }
        }
        SynchronousDiamondInfo(cannon, locking.jewel);
    }

    public override bool HandlePointerDown()
    {
        // Without a running CD the press is not handled here and false is returned to the caller.
        if (_propButton == null || !_propButton.IsInProgress)
        {
            return false;
        }
        Fish fish = GetSelectedFish();
        if (fish != null)
        {
            LockFish(fish);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 锁定鱼
    /// </summary>
    /// <param name="fish"></param>
    private void LockFish(Fish fish)
    {
        HiddenTargetOnBonusFish();
        TargetFish = fish;
        _lockingFishID = fish.ActionConfig.ID;
        // Only the first lock creates the marker and starts TargetFellow. Later locks just swap
        // TargetFish, and the running coroutine follows the new fish on its next frame.
        if (_target == null)
        {
            _target = GameObject.Instantiate(ResourcesManager.TargetPrefab, ConfigManager.GameConfig.InVisiablePosition, Quaternion.identity) as GameObject;
            GameControler.Instance.StartCoroutine(TargetFellow());
            _cannonControl.Me.HiddenNote();
        }
    }

    /// <summary>
    /// 显示在Bonuse鱼身上
    /// </summary>
    private void ShowTargetOnBonusFish()
    {
        foreach (var fish in FishFactory.Instance.FishPool.Values)
        {
            if (fish.FishConfig.Type == ConfigManager.GameConfig.BonusFishType)
            {
                fish.IsLockingTargetVisiable = true;
            }
        }
    }

    /// <summary>
    /// 隐藏在Bonuse鱼身上
    /// </summary>
    private void HiddenTargetOnBonusFish()
    {
        foreach (var fish in FishFactory.Instance.FishPool.Values)
        {
            fish.IsLockingTargetVisiable = false;
        }
    }

    /// <summary>
    /// Runs once per frame while _target exists. OnTargetFishOutScreen is called when the fish is
    /// dead, dying or leaving, is past the configured screen bounds, or the CD has ended; it nulls
    /// _target and so ends the loop. Otherwise the line is redrawn and the local cannon fires every
    /// frame.
    /// </summary>
    private IEnumerator TargetFellow()
    {
        while (_target != null)
        {
            if (TargetFish == null || (TargetFish.FishStatus & Fish.FishStatusEnum.Leaving) == Fish.FishStatusEnum.Leaving
                || (TargetFish.FishStatus & Fish.FishStatusEnum.Dying) == Fish.FishStatusEnum.Dying
                || (TargetFish.FishStatus & Fish.FishStatusEnum.Die) == Fish.FishStatusEnum.Die)
            {
                OnTargetFishOutScreen();
            }
            else
            {
                _target.transform.position = TargetFish.transform.position;
                if ((TargetFish.transform.position.x > ConfigManager.GameConfig.ScreenXMax) ||
                    (TargetFish.transform.position.y > ConfigManager.GameConfig.ScreenYMax) ||
                    (TargetFish.transform.position.x < ConfigManager.GameConfig.ScreenXMin) ||
                    (TargetFish.transform.position.y < ConfigManager.GameConfig.ScreenYMin))
                {
                    OnTargetFishOutScreen();
                }
                else
                {
                    UpdateTargetLine(_cannonControl.Me.transform.position, _target.transform.position);
                    _cannonControl.Me.Fire();
                }
            }
            // This check runs even after a teardown above in the same frame, so an ended CD stops
            // the lock even while the fish is still valid.
            if (!_propButton.IsInProgress)
            {
                OnTargetFishOutScreen();
            }
            yield return null;
        }
        OnTargetFishOutScreen();
    }
    //---------------------保存虚线
    private void UpdateTargetLine(Vector3 cannonPosition,Vector3 fishPosition)
    {
        // Dots are created on the first draw and reused until the teardown clears the list.
        if (_dots.Count == 0)
        {
            for (int i = 0; i < DotCount; i++)
            {
                GameObject newDot = GameObject.Instantiate(ResourcesManager.DotPrefab, ConfigManager.GameConfig.InVisiablePosition, Quaternion.identity) as GameObject;
                _dots.Add(newDot);
            }
        }
        for (int i = 0; i < _dots.Count; i++)
        {
            // Dot i sits at fraction (i+1)/10 along the line: dot 0 at 0.1 and dot 9 at 1.0, which
            // is on the fish.
            Vector3 temp = Vector3.Lerp(cannonPosition, fishPosition, (1.0f / _dots.Count * (i + 1)));
            _dots[i].transform.position = temp;
        }
    }

    /// <summary>
    /// Single teardown path used by all three follow coroutines. It destroys the marker and dots
    /// and clears TargetFish.
    /// </summary>
    public void OnTargetFishOutScreen()
    {
        GameObject.Destroy(_target);
        _target = null;
        foreach (GameObject dot in _dots)
        {
            GameObject.Destroy(dot);
        }
        _dots.Clear();

        TargetFish = null;
        // While the CD is still running, bonus-fish hints come back so the player can pick a new
        // target; after the CD they stay hidden.
        if (_propButton.IsInProgress)
        {
            ShowTargetOnBonusFish();
        }
    }

    public override void OnCDCompleted()
    {
        // In bomb mode, the park controller's isLocking flag is reset when the CD ends.
        if (GameControler.Instance.IsBombPark && BoomParkControler.Controler != null)
        {
            BoomParkControler.Controler.isLocking = false;
        }
        HiddenTargetOnBonusFish();
    }

    /// <summary>
    /// 显示瞄准提示，如果大炮没有在运行
    /// </summary>
    public void ShowAimGuaid()
    {
        // The hint only appears when IsInProgress is false and it is not already shown. It hides
        // itself after five seconds.
        if (!IsInProgress && _aimGuaid != null && !_aimGuaid.activeSelf)
        {
            _aimGuaid.SetActive(true);
            LeanTween.delayedCall(_aimGuaid, 5f, () =>
             {
                 _aimGuaid.SetActive(false);
             });
        }
    }

    /// <summary>
    /// 隐藏瞄准提示
    /// </summary>
    private void HiddenAimGuaid()
    {
        if (_aimGuaid != null)
        {
            // Cancels the pending five-second hide so it cannot fire during a later showing.
            LeanTween.cancel(_aimGuaid);
            _aimGuaid.SetActive(false);
        }
    }

    /// <summary>
    /// Bomb-mode version of HandlePointerDown. The gating is the same, but the lock uses the bomb
    /// marker and coroutines.
    /// </summary>
    public bool BombHandlePointerDown()
    {
        if (_propButton == null || !_propButton.IsInProgress)
        {
            return false;
        }
        Fish fish = GetSelectedFish();
        if (fish != null)
        {
            BombLockFish(fish);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same as OnServerNotify but without the bonus-fish hints, and the relock goes through
    /// BombLockFish.
    /// </summary>
    public void OnBombServerNotify(JsonObject json)
    {
        S_Locking locking = JsonConvert.DeserializeObject<S_Locking>(json.ToString());
        Cannon cannon = _cannonControl.GetCannonByChairID(locking.chairId);
        if (locking == null || cannon == null)
        {
            return;
        }
        cannon.ShowSurroundAnimation();
        if (cannon.IsMe)
        {
            GameControler.Instance.StartCoroutine(Display_CD_Progress(locking.LockTime, locking.endTime));
            cannon.ShowNote(Word.LockNote);
            Fish fish = FishFactory.Instance.GetFish(_lockingFishID);
            if (fish != null
                && (fish.FishStatus & Fish.FishStatusEnum.Die) != Fish.FishStatusEnum.Die
                && (fish.FishStatus & Fish.FishStatusEnum.Dying) != Fish.FishStatusEnum.Dying
                && (fish.FishStatus & Fish.FishStatusEnum.Leaving) != Fish.FishStatusEnum.Leaving)
            {
                BombLockFish(fish);
            }
        }
        SynchronousDiamondInfo(cannon, locking.jewel);
    }

    private void BombLockFish(Fish fish)
    {
        HiddenTargetOnBonusFish();
        TargetFish = fish;
        _lockingFishID = fish.ActionConfig.ID;
        if (_target == null)
        {
            // Bomb locks use BombTargetPrefab and start two coroutines that share _target. One
            // moves the marker each frame; the other checks bounds and the CD every 0.35 seconds.
            _target = GameObject.Instantiate(ResourcesManager.BombTargetPrefab, ConfigManager.GameConfig.InVisiablePosition, Quaternion.identity) as GameObject;
            GameControler.Instance.StartCoroutine(BombTargetFellow());
            GameControler.Instance.StartCoroutine(BombFellowImage());
            _cannonControl.Me.HiddenNote();
        }
    }

    /// <summary>
    /// Moves the marker every frame and yields only while the fish is valid. After a teardown
    /// _target is null, so the loop exits in that same frame.
    /// </summary>
    private IEnumerator BombFellowImage()
    {
        while (_target != null)
        {
            if (TargetFish == null || (TargetFish.FishStatus & Fish.FishStatusEnum.Leaving) == Fish.FishStatusEnum.Leaving
                || (TargetFish.FishStatus & Fish.FishStatusEnum.Dying) == Fish.FishStatusEnum.Dying
                || (TargetFish.FishStatus & Fish.FishStatusEnum.Die) == Fish.FishStatusEnum.Die)
            {
                OnTargetFishOutScreen();
            }
            else
            {
                _target.transform.position = TargetFish.transform.position;
                yield return null;
            }
        }
    }

    private IEnumerator BombTargetFellow()
    {
        while (_target != null)
        {
            if (TargetFish == null || (TargetFish.FishStatus & Fish.FishStatusEnum.Leaving) == Fish.FishStatusEnum.Leaving
                || (TargetFish.FishStatus & Fish.FishStatusEnum.Dying) == Fish.FishStatusEnum.Dying
                || (TargetFish.FishStatus & Fish.FishStatusEnum.Die) == Fish.FishStatusEnum.Die)
            {
                OnTargetFishOutScreen();
            }
            else
            {
                _target.transform.position = TargetFish.transform.position;
                if ((TargetFish.transform.position.x > ConfigManager.GameConfig.ScreenXMax) ||
                    (TargetFish.transform.position.y > ConfigManager.GameConfig.ScreenYMax) ||
                    (TargetFish.transform.position.x < ConfigManager.GameConfig.ScreenXMin) ||
                    (TargetFish.transform.position.y < ConfigManager.GameConfig.ScreenYMin))
                {
                    OnTargetFishOutScreen();
                }
                else
                {
                    // Instead of firing, the tracked fish is handed to the bomb controller on each
                    // 0.35 s tick.
                    BoomParkControler.Controler.PrepareReleaseBombSkill(TargetFish);
                }
            }
            if (!_propButton.IsInProgress)
            {
                OnTargetFishOutScreen();
            }
            yield return new WaitForSeconds(0.35f);
        }
        OnTargetFishOutScreen();
    }
}
