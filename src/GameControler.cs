  /*
   * Runs one fishing-table scene on the client. Overridden server handlers turn incoming JSON into
   * typed records and pass them to per-feature controllers, or straight to the Cannon of the
   * matching chair or user. Awake must run first: it builds one CannonsControl and hands that same
   * instance to the fish-death, skill, gift and level-up controllers, so they all read seats and
   * the local cannon from one place. OnEnterTable then seats cannons, builds the scene, spawns
   * fish and requests bag and lottery data; later fish, bullet, skill and reward messages update
   * that shared state. Pointer input passes through a priority list of skill controllers before
   * plain firing, and exits go through SceneControler and DialogFactory.
   */
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using Newtonsoft.Json;
  using SimpleJson;
  using Pomelo.DotNetClient;
  using System.Threading;
  using UniRx;
  using UnityEngine;
  using UnityEngine.UI;
  
  
  public class GameControler : CatchFishBehaviour
  {
      /// <summary>
      /// Static handle to the live controller. Awake sets it and Dispose clears it back to null, so
      /// other code sees null once the scene is torn down.
      /// </summary>
      public static GameControler Instance;
  
      #region  AssetsPrefab
  
      public GameObject CannonPrefab;
      public Text LotteryText;
      public List<GameObject> WaitingForJoins;
      public List<InfoBoard> InfoBoards;
      public Transform CannonContainer;
      public List<PropButton> PropButtons;
      public GameObject FlyCoinPrefab;
      public GameObject ScorePrefab;
      public SceneControl SceneManager;
      public GameObject FrozenPrefab;
      public GameObject LampPrefab;
      public Transform RootCanvas;
      public List<GameObject> PopupBubbles;
      public List<GameObject> GiftPrefabs;
      public Transform DialogParent;
      public Transform FXCanvas;
      public GameObject LightningPrefab;
      public GameObject GreatePrefab;
      public UnLockCannonDrawer Drawer;
      public TicketDrawer LuckyDrawer;
      public Transform BottomToolBar;

      #endregion
      #region Control
      /// <summary>
      /// Shared seat and cannon registry. Awake passes this one instance to almost every other
      /// controller, and the Me, GetCannonByChairID and GetCannonByUID lookups in this class read
      /// from it.
      /// </summary>
      protected CannonsControl _cannonControl;
  
      protected FishDieControl _fishDieControl;
  
      protected LockingControler _lockingControl;
  
      private FrozenControl _frozenControl;
  
      private LampControl _lampControl;
  
      private BombComtrol _bombControl;
  
      protected CrazyControl _crazyControl;
  
      private GoldFingerControl _goldFingerControl;
  
      private Gift2PlayerControl _gift2PlayerControl;
  
      private NetWorkQualityControl _netWorkQualityControl;
  
      private LevelUpControl _levelUpControl;
      #endregion
  
      #region 法宝
  
      public GameObject AimGuaid;
  
      #endregion
  
      [HideInInspector]
      public bool IsChangingScene = false;
  
      /// <summary>
      /// Skill controllers asked, in list order, to take a pointer-down before anything else does;
      /// see OnPointerDown for how the first taker ends the loop.
      /// </summary>
      protected List<SkillControlBase> PointerDownHandlers;
  
      /// <summary>
      /// Lottery window created by OnLotteryButtonClick. While it is non-null, LotteryReward skips
      /// its own win animation and onGetBrokenSafePay shows no quick-pay dialog.
      /// </summary>
      private GameObject _lottery;
  
      private GameObject _fruitmachine;
      public GameObject LotteryButton;

      public GameObject CenterWarButton;

      public GameObject FruitMachineButton;
      public LoudSpeaker LoudSpeakerControler;
  
      #region 大奖赛
      public GrandCompetitiveProgress GrandProgres;

      public FishingTask FishingTaskControler;

      private GrandCompetitiveBalance _grandCompetitiveBalance;
      #endregion
      /// <summary>
      /// Room type copied from the game context in OnEnterTable. It stays -1 until then, so
      /// room-dependent lookups such as ShowSpeciesInstructions and IsAnyDoorWork match no
      /// configured room before the table is entered.
      /// </summary>
      private int _roomType = -1;
      /// <summary>
      /// Real-time clock value of the previous LotteryCountDown frame. A value of zero or less
      /// means not yet started, so the first frame measures zero elapsed time.
      /// </summary>
      private float LotteryCountDownTimeStamp = -1;
      /// <summary>
      /// Seconds left on the lottery countdown. onGetEveryColorInfo sets it from the server timer,
      /// and LotteryCountDown lowers it each frame until it goes to zero or below.
      /// </summary>
      private float LotteryCountDownTime = 0;
      private int LuckDrawCount = 0;
      private Transform _GrandCompetitiveShop;
      /// <summary>
      /// Id of the table this client entered. onTableSendFish compares it against incoming fish
      /// batches so that fish sent for another table are dropped.
      /// </summary>
      private string _tableID;

      /// <summary>
      /// Every chat line received at this table, kept in arrival order; ShowChatDialog hands the
      /// whole list to a new chat window.
      /// </summary>
      public List<ChatData> _chatHistory = new List<ChatData>();
  
      private void Awake()
      {
          // Context is read before any controller is built, because GoldFingerControl below takes
          // it as a constructor argument.
          Context = Global.Instance.Context as GameContext;
          // The cannon controller must be created first, because every controller built after it
          // except NetWorkQualityControl receives it.
          _cannonControl = new CannonsControl(CannonPrefab, WaitingForJoins, InfoBoards,
                  CannonContainer);
          _fishDieControl = new FishDieControl(_cannonControl, LightningPrefab,
                  GetComponent<DropManager>(),
                  FlyCoinPrefab, ScorePrefab, PropButtons, FXCanvas, IsPrivateRoom);
          // Each skill controller gets its own prop button via GetPropButton, which relies on
          // PropButtons being ordered by skill enum value.
          _lockingControl = new LockingControler(GetPropButton(SkillTypeEnum.Locking), _cannonControl,
                  AimGuaid);
          _frozenControl = new FrozenControl(GetPropButton(SkillTypeEnum.Frozen), _cannonControl,
                  FrozenPrefab, PopupBubbles);
          _lampControl = new LampControl(_cannonControl, LampPrefab, GetPropButton(SkillTypeEnum.Lamp));
          _bombControl = new BombComtrol(_cannonControl, GetPropButton(SkillTypeEnum.Bomb));
          _crazyControl = new CrazyControl(_cannonControl, GetPropButton(SkillTypeEnum.Crazy));
          _gift2PlayerControl = new Gift2PlayerControl(_cannonControl, DialogParent, GiftPrefabs);
          _goldFingerControl = new GoldFingerControl(_cannonControl, GetPropButton(SkillTypeEnum.GoldFinger), Context);
          _netWorkQualityControl = new NetWorkQualityControl(DialogParent);
          _levelUpControl = new LevelUpControl(_cannonControl, DialogParent, PropButtons);

          // Order sets priority: bomb, then gold finger, then locking get the first chance to
          // consume a pointer-down.
          PointerDownHandlers = new List<SkillControlBase>()
          {
              _bombControl,
              _goldFingerControl,
              _lockingControl
          };
          Instance = this;
  
          // The listener is found by object name, so the scene must contain an object called
          // EventListener with that component or Awake throws here.
          EventListener eventListener = GameObject.Find("EventListener").GetComponent<EventListener>();
          eventListener.PointDown += OnPointerDown;
          eventListener.Pressed += OnPointerPressed;
  
          // Fades the dialog backdrop's alpha from 1 to 0 over one second. Only when the fade
          // completes is the grand competition start dialog opened, and only in grand PVP tables.
          LeanTween.value(gameObject, (float v) => {
              if( DialogParent != null ){
                  DialogParent.GetComponent<Image>().color = new Color( 0, 0, 0, v );
              }
          }, 1, 0, 1 ).onComplete = ()=>{
              if( IsGrandPVP ){
                  DialogFactory.Instance.Spwan( DialogFactory.PrefabTypeEnum.GrandCompetitiveGameStart );
              }
          };
          // Scales the bottom toolbar to the screen before subclasses run their OnAwake hook,
          // which comes last so they see a fully built controller.
          BottomToolBar.localScale = ScreenCalibration.CalibratToolBarScale();
          OnPlayMusic();
          OnAwake();
      }

      /// <summary>
      /// Plays the PVP or normal combat music. It plays nothing while a fishing mini game is
      /// running, so the mini game keeps its own sound.
      /// </summary>
      public virtual void OnPlayMusic(){
          if( SoundControler.Instance.IsFishingMiniGame )
          {
              return;
          }
          if( IsPVP ){
              SoundControler.Instance.PlaySound( SoundTypeEnum.PVPBGM );
          }
          else {
              SoundControler.Instance.PlaySound( SoundTypeEnum.Combat );
          }
      }
      public virtual bool IsPVP { get { return false; } }
      public virtual bool IsBombPark { get { return false; } }
      /// <summary>
      /// Empty hook called at the end of Awake so subclasses can add setup after all controllers
      /// exist.
      /// </summary>
      protected virtual void OnAwake(){
          
      }
      /// <summary>
      /// On teardown the local player's gold and diamonds are copied back into the global player
      /// info, so scenes loaded later start from the balance last seen at this table.
      /// </summary>
      private void OnDestroy()
      {
          Dispose();
          if (FishFactory.Instance != null)
          {
              Destroy(FishFactory.Instance.gameObject);
          }
          if (Me != null)
          {
              Global.Instance.PlayerInfo.money = Me.Gold;
              Global.Instance.PlayerInfo.jewel = Me.Diamond;
          }
          LeanTween.cancel(gameObject);
      }
  
      protected override void Dispose()
      {
          base.Dispose();
          // Cancels every LeanTween tween, not only those tied to this object, and clears Instance
          // so stale references are not used after the scene ends.
          LeanTween.cancelAll();
          Instance = null;
          StopAllCoroutines();
      }
  
      /// <summary>
      /// Turns off auto fire when the application is paused, so the local cannon does not resume
      /// firing by itself on return.
      /// </summary>
      private void OnApplicationPause()
      {
          if (_cannonControl != null && _cannonControl.Me != null)
          {
              _cannonControl.Me.IsAutoFire = false;
          }
      }

      private void Update()
      {
          // Esc opens the quit dialog only when no dialog is stacked and no fishing mini game is
          // running; otherwise the key is left to whatever is on top.
          if( Utility.IsPressedEscKey && DialogFactory.Instance.DialogStack.Count == 0 && !SoundControler.Instance.IsFishingMiniGame ) {
              OnQuiteButtonClicked();
          }
          LotteryCountDown();
      }
  
      /// <summary>
      /// Counts the lottery timer down in real time by subtracting the time elapsed since the
      /// previous frame. Example: with 90.4 seconds left, the integer part 90 gives 90/60 = 1 and
      /// 90%60 = 30, so the label reads 01:30.
      /// </summary>
      private void LotteryCountDown()
      {
          if (LotteryCountDownTimeStamp <= 0)
          {
              LotteryCountDownTimeStamp = Time.realtimeSinceStartup;
          }
          float dTime = Time.realtimeSinceStartup - LotteryCountDownTimeStamp;
          float leftTime = LotteryCountDownTime - dTime;
          // Once the time has run out the label shows 00:00. GetEveryColorInfo is requested only
          // on the frame where the stored time was still positive, because the stored value is
          // then overwritten with a result of zero or less; it stays there until the server
          // supplies a new timer.
          if (leftTime > 0)
          {
              LotteryText.text = string.Format("{0:d2}:{1:d2}", (int) leftTime/60, (int) leftTime%60);
          }
          else
          {
              LotteryText.text = string.Format("{0:d2}:{1:d2}", 0, 0);
              if (LotteryCountDownTime > 0 && leftTime <= 0)
              {
                  GetEveryColorInfo();
              }
          }
          LotteryCountDownTime = leftTime;
          LotteryCountDownTimeStamp = Time.realtimeSinceStartup;
      }
  
      /// <summary>
      /// Maps a skill to its button by enum value minus one, so a skill whose value is 1 uses
      /// PropButtons[0]. This holds only while the list matches the enum order.
      /// </summary>
      protected PropButton GetPropButton(SkillTypeEnum skill)
      {
          return PropButtons[(int) skill - 1];
      }

      public void Fire(float angle, ulong bulletID, int targetID)
      {
          SendBullet(angle, bulletID, targetID);
      }
      /// <summary>
      /// Held-pointer firing is suppressed while locking is running, or while bomb or gold finger
      /// is running but not yet in its Action state, so aiming those skills does not also fire
      /// bullets.
      /// </summary>
      protected virtual void OnPointerPressed()
      {
          if (Me == null)
          {
              return;
          }
          if (_lockingControl.IsInProgress  || 
              (_bombControl.IsInProgress && _bombControl.BombState != ActionStateEnum.Action ) ||
              (_goldFingerControl.IsInProgress && _goldFingerControl.GoldFingerState != ActionStateEnum.Action))
          {
              return;
          }
          Me.PointPressedFire();
      }
  
      /// <summary>
      /// Converts the mouse position to a world point with z flattened to 0 and shows a bubble
      /// effect there. It then offers the press to each skill handler in priority order and stops
      /// at the first one whose HandlePointerDown returns true.
      /// </summary>
      protected virtual void OnPointerDown()
      {
          Vector3 clientPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
          clientPosition = new Vector3(clientPosition.x, clientPosition.y, 0);
          Vector2 serverPosition =ScreenCalibration.CalibratPosClient2Server(clientPosition);
          serverPosition = SelfSeatCalibration.Instance.CalibratePosition2World(serverPosition);
  
          FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.Bubble, clientPosition);
          foreach (SkillControlBase control in PointerDownHandlers)
          {
              if (control.HandlePointerDown())
              {
                  break;
              }
          }
      }
  
      public Cannon GetCannonByChairID(int chairID)
      {
          return _cannonControl.GetCannonByChairID(chairID);
      }
  
      protected override void onChairCatchFish(JsonObject json)
      {
          _fishDieControl.onChairCatchFish(json);
      }
  
      /// <summary>
      /// Replaces the global bag with the server's list and rebuilds prop button counts from it.
      /// </summary>
      public override void onGetPlayerBag(JsonObject json)
      {
          Debug.Log(json.ToString());
          Global.Instance.BagInfo = JsonConvert.DeserializeObject<List<S_BagItem>>(json["bag"].ToString());
          InitPropButtons();
      }
  
      /// <summary>
      /// Applies an unlocked cannon level to the named chair, setting both maximum and current
      /// energy to the new value. For the local player it also grants the reward and reloads the
      /// unlock dialog if that dialog is still open.
      /// </summary>
      protected override void onUnlockEnergy(JsonObject json)
      {
          S_UnlockEnergy info = JsonConvert.DeserializeObject<S_UnlockEnergy>(json.ToString());
          if (info != null)
          {
              Cannon cannon = GetCannonByChairID(info.chairId);
              if (cannon == null)
              {
                  return;
              }
              cannon.MaxEnergyCannon = info.energy;
              cannon.CurrentEnergyCannon = info.energy;
              cannon.Gold = info.money;
              cannon.Diamond = info.jewel;
              if (cannon == Me)
              {
                  Me.UnLockEnergyReward(info.reward);
                  if (_unlockDialog != null && _unlockDialog.gameObject.activeSelf)
                  {
                      _unlockDialog.GetComponent<UnlockCannonMulti>().Reload(Me.MaxEnergyCannon, Me.CannonType);
                  }
              }
          }
      }

      /// <summary>
      /// Applies to the local player only: when seated in the low room with a cannon multiple at or
      /// above the low-room cap, a message is shown, and closing it with either answer moves the
      /// player to room type 2.
      /// </summary>
      public void CheckKickFromLowRoom(Cannon cannon){
          if( cannon == null ){
              return;
          }
          if (cannon != null && cannon.IsMe && _roomType == ConfigManager.GameConfig.LowRoomType &&
              ConfigManager.GetCannonMulti(cannon.MaxEnergyCannon) >=
              ConfigManager.GameConfig.MaxCannonMultiInLowRoom)
          {
              MessageBox.ShowDialog(Word.KickFreshMan , MessageBox.StyleEnum.OK,
                  delegate(bool isOK) { 
                  Jump2IntermediateField();
              });
          }
      }

      /// <summary>
      /// Destroys the fish factory before switching context so its fish do not carry into the
      /// loading scene, then loads a new game context for room type 2.
      /// </summary>
      private void Jump2IntermediateField()
      {
          if (FishFactory.Instance != null)
          {
              Destroy(FishFactory.Instance.gameObject);
          }
          GameContext gameContext = new GameContext();
          gameContext.RoomType = 2;
          Global.Instance.Context = gameContext;
          SceneControler.Go2GameLoading();
      }

      /// <summary>
      /// The local player's cannon as tracked by the cannon controller. It is null until the player
      /// is seated, which is why several handlers check it.
      /// </summary>
      [HideInInspector]
      public Cannon Me
      {
          get { return _cannonControl.Me; }
      }

      /// <summary>
      /// Order matters here: cannons are seated before UpdateDrawerInfo reads Me, and the scene is
      /// built before fish are spawned into it. Bag data and the lottery timer are then requested
      /// from the server.
      /// </summary>
      protected override void OnEnterTable(S_RoomCache roomInfo)
      {
          _cannonControl.InitCannonAfterEnterTable(roomInfo);
          UpdateDrawerInfo();
          SceneManager.InitScene(roomInfo.table.scene);
          GetBagInfo();
          if (roomInfo.table.fishes != null)
          {
              // unFrozen minus serverTime is the freeze time remaining. Example: serverTime 1000
              // and unFrozen 4000 give 3000, which is positive, so the fish are spawned and a
              // table-wide freeze with chair id -1 is applied from serverTime to unFrozen.
              long frozenTime = roomInfo.table.unFrozen - roomInfo.table.serverTime;
              if( frozenTime > 0 )  // was frozen
              {
                  FishFactory.Instance.SpwanImmediately(roomInfo.table.fishes);
                  S_Frozen frozenInfo = new S_Frozen();
                  frozenInfo.chairId = -1;
                  frozenInfo.FrozenTime = roomInfo.table.serverTime;
                  frozenInfo.endTime = roomInfo.table.unFrozen;
                  _frozenControl.onTableFrozen(frozenInfo);
              }
              else
              {
                  FishFactory.Instance.SpwanImmediately(roomInfo.table.fishes);
              }
          }
          _tableID = roomInfo.table.id;

          if (Context!=null)
          {
              _roomType = Context.RoomType;
          }
          GetEveryColorInfo();

          if( GrandProgres != null )
          {
              GrandProgres.Init( roomInfo.table.rewardLine );
          }
          // Reports a table-entry event chosen by room type 1, 2 or 3. Any other room type reports
          // the room-1 event, because that is the initial value.
          GameContext gameContext = Global.Instance.Context as GameContext;
          if (gameContext is GameContext)
          {
              GameConfig.EventType type = GameConfig.EventType.Fishing1Enter;
              switch (gameContext.RoomType)
              {
                  case 1:
                      type = GameConfig.EventType.Fishing1Enter;
                      break;
                  case 2:
                      type = GameConfig.EventType.Fishing2Enter;
                      break;
                  case 3:
                      type = GameConfig.EventType.Fishing3Enter;
                      break;
              }
              Utility.ReportPlayerBehavior((int)type, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
          }
      }
  
      /// <summary>
      /// Table-id matching and fish deserialization run on a thread-pool thread. Spawning is posted
      /// back to Unity's main thread, where the freeze state is applied to the batch before the
      /// factory spawns it. A batch with no tableId, or one arriving before _tableID is set, is
      /// accepted.
      /// </summary>
      protected override void onTableSendFish(JsonObject json)
      {
          ThreadPool.QueueUserWorkItem(o => {
              if (json.ContainsKey("tableId") && !string.IsNullOrEmpty(_tableID))
              {
                  string tableID = json["tableId"].ToString();
                  if (tableID != _tableID)
                  {                       
                      Debug.Log( string.Format("onTableSendFish send fish table id is {0}, current table id is {1}",tableID,_tableID));
                      return;
                  }
              }
              List<S_Fish> fishes = JsonConvert.DeserializeObject<List<S_Fish>>(json["fishes"].ToString());
              MainThreadDispatcher.Post( () => {
                  if (FishFactory.Instance != null)
                  {
                      _frozenControl.ProcessFishOnFrozen(fishes);
                      FishFactory.Instance.Spwan(fishes);
                  }
              });
          });
      }
  
      /// <summary>
      /// Starts a scene change by making every fish leave quickly and dropping queued spawns; the
      /// coroutine then waits for them to finish leaving.
      /// </summary>
      protected override void onTableChangeScene(JsonObject json)
      {
          int scene = Convert.ToInt32(json["scene"].ToString());
          foreach (KeyValuePair<int, Fish> keyValuePair in FishFactory.Instance.FishPool)
          {
              keyValuePair.Value.AccelerateLeave();
          }
          FishFactory.Instance.ClearSpwanBuffer();
          StartCoroutine(ChangeScene(scene));
      }
  
      /// <summary>
      /// Shows the group-fish text and sets IsChangingScene. It then polls every frame until no
      /// fish in the pool is in the Leaving state, switches the scene, and clears the flag only
      /// after the scene change's reported duration has passed.
      /// </summary>
      private IEnumerator ChangeScene(int scene)
      {
          Transform groupFishCommingText = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.GroupFishComming);
          IsChangingScene = true;
          bool isWaiting = true;
          while (isWaiting)
          {
              isWaiting = false;
              foreach (KeyValuePair<int, Fish> keyValuePair in FishFactory.Instance.FishPool)
              {
                  if (keyValuePair.Value.FishStatus == Fish.FishStatusEnum.Leaving)
                  {
                      isWaiting = true;
                  }
              }
              yield return null;
          }
          FXFactory.Instance.DeSpwan(groupFishCommingText);
          float waitTime = SceneManager.ChangeScene(scene);
          yield return new WaitForSeconds(waitTime);
          IsChangingScene = false;
      }
  
      /// <summary>
      /// Replays another chair's or the local player's bullet with the money after the shot. In
      /// grand PVP the message also carries the chair's remaining bullet count.
      /// </summary>
      protected override void onChairFire(JsonObject json)
      {
          S_Bullet bullet = JsonConvert.DeserializeObject<S_Bullet>(json["sendBullet"].ToString());
          long money = Convert.ToInt64(json["money"].ToString());
          Cannon cannon = GetCannonByChairID(bullet.chairId);
          if (cannon != null)
          {
              cannon.Server_SendBullet(bullet, money);
              if (IsGrandPVP){
                  int bulletCount = Convert.ToInt32( json["bulletCount"].ToString() );
                  cannon.GrandBulletCount = bulletCount;
              }
          }
      }
  
      /// <summary>
      /// Only failed sends are handled; successful results need no client action here.
      /// </summary>
      protected override void HandleSendBulletResult(JsonObject json)
      {
          S_SendBulletResult SendBulletResult = JsonConvert.DeserializeObject<S_SendBulletResult>(json.ToString());
          if (SendBulletResult.error)
          {
              Cannon cannon = GetCannonByChairID(SendBulletResult.chairId);
              if (cannon != null)
              {
                  cannon.Server_SendBulletError(SendBulletResult);
              }
          }
      }
  
      private void InitRoomBullet(S_Bullet bullet)
      {
          Cannon cannon = GetCannonByChairID(bullet.chairId);
          if (cannon != null)
          {
              cannon.Server_InitBullet(bullet);
          }
      }
  
      #region Chair message handler
  
      protected override void onSitDownChair(JsonObject json)
      {
          _cannonControl.onSitDownChair(json);
      }
  
      protected override void onLeaveUpChair(JsonObject json)
      {
          _cannonControl.onLeaveUpChair(json);
      }
  
      /// <summary>
      /// After the cannon controller applies the change, an open equipment dialog is refreshed if
      /// the chair that changed is the local player's.
      /// </summary>
      protected override void onChairChangeCannon(JsonObject json)
      {
          _cannonControl.onChairChangeCannon(json);
          int chairID = Convert.ToInt32(json["chairId"].ToString());
          Cannon cannon = GetCannonByChairID(chairID);
          if (cannon != null && cannon.IsMe &&
              _equipment != null && _equipment.gameObject.activeSelf)
          {
              _equipment.SetState();
          }
      }
  
      #endregion
  
      #region PropButton
  
      /// <summary>
      /// Indexes the bag by item id, then fills button i from item id i + 1. The price always comes
      /// from the item template, while a button whose item is not in the bag gets a count of 0 and
      /// keeps its previous VIPLevel.
      /// </summary>
      private void InitPropButtons()
      {
          Dictionary<int, S_BagItem> bagInfo = new Dictionary<int, S_BagItem>();
          if (Global.Instance != null && Global.Instance.BagInfo != null && Global.Instance.BagInfo != null )
          {
              foreach (S_BagItem item in Global.Instance.BagInfo)
              {
                  bagInfo[item.id] = item;
              }
          }
          for (int i = 0; i < PropButtons.Count; i++)
          {
              int key = i + 1;
              
              PropButtons[i].Price = ConfigManager.ItemTemplateConfig[key].jewel;
              if (bagInfo.ContainsKey(key))
              {
                  PropButtons[i].Count = bagInfo[key].count;
                  PropButtons[i].VIPLevel = bagInfo[key].vipLevel;
              }
              else
              {
                  PropButtons[i].Count = 0;
              }
          }
      }
  
      /// <summary>
      /// Re-assigns each button's VIPLevel to its current value, so whatever the property setter
      /// does is run again with no change in value.
      /// </summary>
      private void RefreshPropButtonState()
      {
          for (int index = 0; index < PropButtons.Count; index++)
          {
              PropButtons[index].VIPLevel = PropButtons[index].VIPLevel;
          }
      }
  
      #endregion
  
      #region Props
  
      public Fish TargetFish
      {
          get { return _lockingControl.TargetFish; }
      }
  
      protected override void onTableFrozen(JsonObject json)
      {
          _frozenControl.OnServerNotify(json);
      }
  
      protected override void onTableLockFish(JsonObject json)
      {
          _lockingControl.OnServerNotify(json);
      }
  
      protected override void onTableCrazy(JsonObject json)
      {
          _crazyControl.OnServerNotify(json);
      }
  
      protected override void onTableChairSummon(JsonObject json)
      {
          _lampControl.OnServerNotify(json);
      }
  
      protected override void onTableChairBomb(JsonObject json)
      {
          _bombControl.OnServerNotify(json);
      }
  
      protected override void onTableChairFinger(JsonObject json)
      {
          _goldFingerControl.OnServerNotify(json);
      }
  
      #endregion
  
      #region Cannon
  
      /// <summary>
      /// Steps the local cannon's energy up by one and wraps from the maximum to 0. Example: with a
      /// maximum of 5, a current level of 5 requests level 0.
      /// </summary>
      public void IncreaseCannonLevel()
      {
          if (Me.CurrentEnergyCannon == Me.MaxEnergyCannon)
          {
              ChangeChairCannon(Me.CannonType, 0);
          }
          else
          {
              ChangeChairCannon(Me.CannonType, Me.CurrentEnergyCannon + 1);
          }
      }
  
      /// <summary>
      /// Steps down by one and wraps from 0 to the maximum, mirroring IncreaseCannonLevel.
      /// </summary>
      public void DecreaseCannonLevel()
      {
          if (Me.CurrentEnergyCannon == 0)
          {
              ChangeChairCannon(Me.CannonType, Me.MaxEnergyCannon);
          }
          else
          {
              ChangeChairCannon(Me.CannonType, Me.CurrentEnergyCannon - 1);
          }
      }
  
      #endregion
  
      #region Button Hander
  
      public void OnSettingButtonClicked()
      {
          SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
          DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Setting);
      }
  
      public virtual void OnQuiteButtonClicked()
      {
          SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
          DialogFactory.Instance.Spwan( DialogFactory.PrefabTypeEnum.ExitCommend );
      }
  
      private Equipment _equipment;
  
      /// <summary>
      /// Keeps the equipment component so onChairChangeCannon can refresh it while it is open.
      /// </summary>
      public void ShowEquipment()
      {
          Transform trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Equipment);
          trans.SetParent(DialogParent, false);
          _equipment = trans.GetComponent<Equipment>();
      }

      /// <summary>
      /// Unlock dialog opened by UnLockCannonMulti; onUnlockEnergy reloads it when the unlock
      /// result arrives while it is active.
      /// </summary>
      private Transform _unlockDialog = null;

      /// <summary>
      /// Destination chosen before leaving the table. OnLeaveTableCallBack routes by it, and
      /// Default sends the player to the main page.
      /// </summary>
      public NewActivity.GoButtonMeaning JumpFlag;

      /// <summary>
      /// Unlocks the next cannon level directly if the player already holds enough diamonds.
      /// Otherwise it opens the unlock dialog for the current maximum. A behaviour event is
      /// reported in both cases.
      /// </summary>
      public void UnLockCannonMulti()
      {
          int nextLevel = Me.MaxEnergyCannon + 1;
          var nextConfig = ConfigManager.GetCannonMultiConfig(nextLevel);
          if (nextConfig.needJew <= Me.Diamond)
          {
              UnlockEnergy();
          }
          else
          {
              _unlockDialog = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.UnlockCannonMulti);
              _unlockDialog.SetParent(DialogParent, false);
              _unlockDialog.GetComponent<UnlockCannonMulti>().Reload(Me.MaxEnergyCannon, Me.CannonType);
          }
          Utility.ReportPlayerBehavior(151, Me.RoleConfig.uid, Me.RoleConfig.vip,
              Me.RoleConfig.energyCannon, Me.RoleConfig.level);
      }

      #endregion
  
      public bool IsHeighNetWorkQuality
      {
          get { return _netWorkQualityControl.IsHeighNetWorkQuality; }
      }
  
      public void CheckNetWorkQualityEx()
      {
          _netWorkQualityControl.CheckNetWorkQualityEx();
      }
  
      protected override void NetWorkStateChanged(NetWorkState state)
      {
          _netWorkQualityControl.NetWorkStateChanged(state);
      }

      /// <summary>
      /// Does nothing in private rooms. Otherwise it shows the price warning for 2 seconds, waits 3
      /// more, then plays the boss effect and alarm and puts the boss snapshot into the coming
      /// text, about 5 seconds in all.
      /// </summary>
      public IEnumerator BossComing(Sprite snapShot, int price)
      {
          Debug.Log("BossComing Begin");
          if (Context !=null && Context.RoomType == ConfigManager.GameConfig.PrivateRoomType)
          {
              yield break;
          }
          Transform warning = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.BossCommingWarning);
          VisualTreeHelper.FindChild<Text>(warning).text = price.ToString();
          yield return new WaitForSeconds(2);
          Debug.Log("DialogFactory.Instance.DeSpwan(warning)");
          DialogFactory.Instance.DeSpwan(warning);
          yield return new WaitForSeconds(3);
          FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.BossComming);
          Transform commingText = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.BossCommingText);
          SoundControler.Instance.PlaySound(SoundTypeEnum.Alarm);
          VisualTreeHelper.FindChild(commingText, "SnapShot").GetComponent<SpriteRenderer>().sprite = snapShot;
          Debug.Log("BossComing end");
      }
  
      /// <summary>
      /// When going to the main page, OnLeaveTableCallBack is scheduled one second later whatever
      /// the server replies, and the leave request is sent right after scheduling.
      /// </summary>
      public override void Quit(bool isToMainPage = true)
      {
          if(isToMainPage) {
              LeanTween.delayedCall(gameObject, 1, () => {
                  Debug.Log("delay call leave table");
                  Debug.Log(gameObject);
                  OnLeaveTableCallBack(null);
              });
  
              LeaveTable();
          } else {
              SceneControler.Go2Login();
          }
      }
  
      protected override void OnLeaveTableCallBack(JsonObject json = null)
      {
          // this != null uses Unity's overloaded equality, which is false for a destroyed
          // component, so a controller destroyed before the delayed call fires falls through to
          // the main page.
          if( this != null && JumpFlag != NewActivity.GoButtonMeaning.Default )
          {
              Transform simpleDialog = null;
              switch( JumpFlag )
              {
              // Bomb and gold-finger targets replace the global context with that room type and go
              // through the loading scene; the mini-game targets open a scene transition dialog
              // instead.
              case NewActivity.GoButtonMeaning.BoomHappy:
                  GameContext bombHappyGameContext = new GameContext();
                  bombHappyGameContext.RoomType = ConfigManager.GameConfig.HappyBombRoomType;
                  Global.Instance.Context = bombHappyGameContext;
                  SceneControler.Go2GameLoading();
                  break;
              case NewActivity.GoButtonMeaning.GoGoldFinger:
                  GameContext goldFingerGameContext = new GameContext();
                  goldFingerGameContext.RoomType = ConfigManager.GameConfig.GoldFingerRoomType;
                  Global.Instance.Context = goldFingerGameContext;
                  SceneControler.Go2GameLoading();
                  break;
              case NewActivity.GoButtonMeaning.CenterWar:
                  simpleDialog = DialogFactory.Instance.Spwan( DialogFactory.PrefabTypeEnum.SceneTransition );
                  simpleDialog.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.CenterWar);
                  break;
              case NewActivity.GoButtonMeaning.GoSlotMachine:
                  simpleDialog = DialogFactory.Instance.Spwan( DialogFactory.PrefabTypeEnum.SceneTransition );
                  simpleDialog.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.SlotMachine);
                  break;    
              case NewActivity.GoButtonMeaning.GoRBWar:
                  simpleDialog = DialogFactory.Instance.Spwan( DialogFactory.PrefabTypeEnum.SceneTransition );
                  simpleDialog.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.RBWar);
                  break;
              case NewActivity.GoButtonMeaning.GoLottery:
                  simpleDialog = DialogFactory.Instance.Spwan( DialogFactory.PrefabTypeEnum.SceneTransition );
                  simpleDialog.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.Lottery);
                  break;
              case NewActivity.GoButtonMeaning.GoBullFight:
                  simpleDialog = DialogFactory.Instance.Spwan( DialogFactory.PrefabTypeEnum.SceneTransition );
                  simpleDialog.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.BullFight);
                  break;
              case NewActivity.GoButtonMeaning.BombGoldFingerEntrance:
                  simpleDialog = DialogFactory.Instance.Spwan( DialogFactory.PrefabTypeEnum.SceneTransition );
                  simpleDialog.GetComponent<SceneTransition>().Go2Scene(SceneControler.PageEnum.FruitMachine);
                  break;
              case NewActivity.GoButtonMeaning.GoGame:
                  break;
              // All competition and private-room targets go to the main page with
              // AdivceCompetitive set, so the main page is told to advise a competition.
              case NewActivity.GoButtonMeaning.Competitive:
              case NewActivity.GoButtonMeaning.PrivateRoom:
              case NewActivity.GoButtonMeaning.PKCompetitive:
              case NewActivity.GoButtonMeaning.GoGrandCompetitive:
                  {
                      Global.Instance.AdivceCompetitive = true;
                      SceneControler.Go2MainPage();
                      break;
                  }
              default:
                  break;
              }
              // The fish factory is destroyed on every non-default route, including GoGame, so no
              // fish outlive the table.
              if( FishFactory.Instance != null)
                  Destroy(FishFactory.Instance.gameObject);
          }
          else
              SceneControler.Go2MainPage();
      }
  
      protected override void onBrokenSafe(JsonObject json)
      {
          _cannonControl.onBrokenSafe(json);
      }
  
      protected override void onChairLevelUp(JsonObject json)
      {
          Debug.Log(json.ToString());
          _levelUpControl.onChairLevelUp(json);
      }
  
      #region UnLockCannonDrawer
  
      /// <summary>
      /// Opens the drawer for the next cannon level only while its object is active. Any exception
      /// during lookup or opening is swallowed, so the drawer just stays as it was.
      /// </summary>
      public void OpenUnlockCannonDrawer()
      {
          try
          {
              if (Me != null)
              {
                  int nextLevel = Me.MaxEnergyCannon + 1;
                  if (Drawer.gameObject.activeSelf)
                  {
                      Drawer.Open(ConfigManager.GetCannonMulti( nextLevel),
                          ConfigManager.GetCannonMultiConfig(nextLevel).needJew,
                          Me.Diamond,
                          ConfigManager.GetCannonMultiConfig(nextLevel).gold);
                  }
              }
          }
          catch (Exception)
          {
          }
      }
  
      /// <summary>
      /// Refreshes the drawer for the level after the current maximum. As with opening, any
      /// exception is ignored and the drawer keeps its old values.
      /// </summary>
      public void UpdateDrawerInfo()
      {
          try
          {
              if (Me != null && Drawer != null)
              {
                  int nextLevel = Me.MaxEnergyCannon + 1;
                  Drawer.UpdateInfo(
                          ConfigManager.GetCannonMulti(nextLevel),
                          ConfigManager.GetCannonMultiConfig(nextLevel).needJew,
                          Me.Diamond,
                          ConfigManager.GetCannonMultiConfig(nextLevel).gold);
              }
          }
          catch (Exception)
          {
          }
      }
  
      public void OnClickOpenUnlockCannonDrawer()
      {
          if (Drawer.IsOpen)
          {
              Drawer.IsOpen = false;
          }
          else
          {
              OpenUnlockCannonDrawer();
          }
      }
      #endregion

      #region Chat
      /// <summary>
      /// Only failed sends show a message. Known codes map to fixed texts, two codes use the
      /// server's own message field, and any other code shows the unknown-error text formatted with
      /// the code.
      /// </summary>
      protected override void SendChatMessageCallBack(JsonObject json)
      {
          Debug.Log(json.ToString());
          S_CallBackPacketHeader CallBackPacket = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
          if (CallBackPacket.error)
          {
              string errorMsg = string.Format(Word.UNKNOWN_ERROR, CallBackPacket.code);
              switch ((ServerErrorCode)CallBackPacket.code)
              {
                  case ServerErrorCode.FA_ERROR_HAVE_NO_ROLE_IN_MANAGER:
                  case ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION:
                  case ServerErrorCode.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER:
                      errorMsg = Word.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER;
                      break;
                  case ServerErrorCode.FA_ERROR_PARAMS:
                      errorMsg = Word.FA_ERROR_PARAMSL;
                      break;
                  case ServerErrorCode.YOU_CAN_NOT_DO_THIS_OP:
                      errorMsg = Word.YOU_CAN_NOT_DO_THIS_OP;
                      break;
                  case ServerErrorCode.FA_SYSTEM_ERROR_MESSAGE:
                      errorMsg = json["message"].ToString();
                      break;
                  case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                      errorMsg = CallBackPacket.msg;
                      break;
                  case ServerErrorCode.YOU_VIP_LEVEL_TOO_LOW:
                      errorMsg = Word.VIP_LEVEL_TOO_LOW_TO_TALK;
                      break;
                  case ServerErrorCode.YOU_LEVEL_TOO_LOW:
                      errorMsg = Word.LEVEL_TOO_LOW_TO_TALK;
                      break;

              }
              MessageBox.ShowDialog(errorMsg, MessageBox.StyleEnum.OK, null);
          }
      }
      #endregion

      /// <summary>
      /// Incoming chat is ignored unless the chat bit at ChatOffset is set in the global MiniMask.
      /// Example: with ChatOffset 3, the mask must have bit value 8 set.
      /// </summary>
      protected override void onTableMsgChat(JsonObject json)
      {
          if((Global.Instance.MiniMask & (1 << ConfigManager.GameConfig.ChatOffset)) == 0)
          {
              return ;
          }
          int ChairID = Convert.ToInt32(json["chairId"].ToString());
          Cannon shooter = _cannonControl.GetCannonByChairID(ChairID);
          if (shooter != null)
          {
              string nickName = shooter.NickName;
              // The message text is read from the key "massage" as the server sends it. The line
              // is stored in the history whether or not it is the local player's.
              string smg = json["massage"].ToString();
              var chat = new ChatData() {NickName = nickName, Message = smg};
              _chatHistory.Add(chat);
              // Only the local player's own chat reports a behaviour event, picked by room type 1,
              // 2 or 3 with room 1 as the fallback.
              if (shooter.IsMe)
              {
                  GameContext gameContext = Global.Instance.Context as GameContext;
                  if (gameContext is GameContext)
                  {
                      GameConfig.EventType type = GameConfig.EventType.Fishing1Chat;
                      switch (gameContext.RoomType)
                      {
                          case 1:
                              type = GameConfig.EventType.Fishing1Chat;
                              break;
                          case 2:
                              type = GameConfig.EventType.Fishing2Chat;
                              break;
                          case 3:
                              type = GameConfig.EventType.Fishing3Chat;
                              break;
                      }
                      Utility.ReportPlayerBehavior((int) type, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level,
                          (int) Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
                  }
              }
          }
      }

      public void ShowChatDialog()
      {
          Transform trans = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.Chat);
          trans.SetParent( DialogParent, false);
          trans.GetComponent<Chat>().Refresh(_chatHistory);
      }

      #region IAP

      /// <summary>
      /// Opens the shop chain and reports event index 0; the other indexes used in this class are 1
      /// for header clicks, 2 for the fruit machine and 3 for center war.
      /// </summary>
      public virtual void OnReChangeButtonClicked()
      {
          SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
          ShowShopDialog(true);
          OnReporterAllFishEvent(0);
      }

      /// <summary>
      /// Looks up the event code by index and by current page, with room type 1, 2 or 3 on the
      /// normal game page. A code of 0, which is also what any other page or room leaves, means
      /// nothing is reported.
      /// </summary>
      public void OnReporterAllFishEvent(int type)
      {
          int eventCode = 0;
          if (SceneControler.CurrentPage == SceneControler.PageEnum.GamePage)
          {
              switch (Context.RoomType)
              {
                  case 1:
                      eventCode = ConfigManager.GameConfig.FishingEventConfig[type][FishingType.Fishing_1];
                      break;
                  case 2:
                      eventCode = ConfigManager.GameConfig.FishingEventConfig[type][FishingType.Fishing_2];
                      break;
                  case 3:
                      eventCode = ConfigManager.GameConfig.FishingEventConfig[type][FishingType.Fishing_3];
                      break;
              }
          }
          else if (SceneControler.CurrentPage == SceneControler.PageEnum.BoomHappyGame)
          {
              eventCode = ConfigManager.GameConfig.FishingEventConfig[type][FishingType.BombHappy];
          }
          else if (SceneControler.CurrentPage == SceneControler.PageEnum.GolderFinger)
          {
              eventCode = ConfigManager.GameConfig.FishingEventConfig[type][FishingType.GoldFinger];
          }
          else if (SceneControler.CurrentPage == SceneControler.PageEnum.GrandPVP)
          {
              eventCode = ConfigManager.GameConfig.FishingEventConfig[type][FishingType.GrandCompetive];
          }

          if (eventCode != 0)
          {
              Utility.ReportPlayerBehaviorNew(eventCode, Global.Instance.PlayerInfo);
          }
      }
  
      public void OnLimitedRechargeButtonClicked()
      {
          SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
          DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.LimitedRecharge);
      }
  
      /// <summary>
      /// Builds the pay dialog queue: first-pay only on the player's first day, then preferential
      /// recharge, then the shop. The global context is overwritten with the gold shop bar value,
      /// so reads of it as GameContext in this class give null until it is set again.
      /// </summary>
      protected void ShowShopDialog(bool isGoodShop)
      {
          var dialogTypes = new List<DialogFactory.PrefabTypeEnum>();
          if (Global.Instance.PlayerInfo.dayFirst)
          {
              dialogTypes.Add(DialogFactory.PrefabTypeEnum.FirstPay);
          }
          dialogTypes.Add(DialogFactory.PrefabTypeEnum.PreferentialRecharge);
          dialogTypes.Add(DialogFactory.PrefabTypeEnum.Shop);
          Global.Instance.Context = Global.ShopBarType.GOLD;
          StartCoroutine(YeildShowPayDialog(dialogTypes));
      }

      #endregion

      #region LuckyDraw
  
      /// <summary>
      /// Stops auto fire so the local cannon does not keep firing behind the lucky draw dialog.
      /// </summary>
      public void ShowLuckyDraw()
      {
          var dialog = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GameLuckyDraw);
          this.Me.IsAutoFire = false;
      }
      /// <summary>
      /// Type 0 with id 0 drops diamonds, type 0 with id 1 drops gold, and type 1 drops an item;
      /// any other combination drops nothing. The drop, and the new gold and diamond totals, are
      /// applied one second after the effect starts.
      /// </summary>
      public void ShowLuckyDrawResult(S_LuckyDrawRewardItem reward, long money, long diamon)
      {
          DropInfo drop = new DropInfo();
          drop.items = new List<DropItem>();
          if (reward.type == 0 && reward.id == 0)
          { 
              drop.jewel = reward.count;
          } 
          else if (reward.type == 0 && reward.id == 1)
          {
              drop.gold = reward.count;
          }
          else if (reward.type == 1)
          { 
              drop.items.Add(new DropItem{ id = reward.id, count = reward.count});
          }
          FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.luckyDraw_FX2);
          LeanTween.delayedCall ( gameObject, 1f, ()=> {
              gameObject.GetComponent<DropManager>().Drop(drop, Vector2.zero, (Vector2)Me.transform.position);
              Me.Gold = money;
              Me.Diamond = diamon;
          } );
      }
  
      #endregion
  
      #region Instruction
      public void ShowSpeciesInstructions()
      {
          ShowSpeciesInstructions(null);
      }

      /// <summary>
      /// Picks the fish-species dialog by room: low, middle (also used for gold finger), and the
      /// high dialog for the high room and every other room type. The optional parent is passed on
      /// to the dialog.
      /// </summary>
      public void ShowSpeciesInstructions(DialogFactory.PrefabTypeEnum? parent)
      {
          Transform trans = null;
          if (_roomType == ConfigManager.GameConfig.LowRoomType)
          {
              trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Low);
          }
          else if (_roomType == ConfigManager.GameConfig.MiddleRoomType ||
                   _roomType == ConfigManager.GameConfig.GoldFingerRoomType)
          {
              trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Middle);
          }
          else if (_roomType == ConfigManager.GameConfig.HighRoomType)
          {
              trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Heigh);
          }
          else
          {
              trans = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Heigh);
          }
          if (trans != null)
          {
              trans.GetComponent<DialogBase>().Parent = parent;
          }
      }
  
      #endregion
  
      #region LuckyDraw
  
      protected override void onUpdatePool(JsonObject json)
      {
          onGetGoldenInfo(json);
      }
  
      /// <summary>
      /// Acts as a toggle: closes the ticket drawer if it is open, otherwise asks the server for
      /// pool info, whose reply opens it.
      /// </summary>
      public void OnClickTicketsDrawer()
      {
          if (LuckyDrawer.IsOpen)
          {
              LuckyDrawer.IsOpen = false;
          }
          else
          {
              GetGoldenInfo();
          }
      }
  
      /// <summary>
      /// Opens the ticket drawer with the pool and count from the server and keeps the count.
      /// Nothing happens if no drawer is assigned.
      /// </summary>
      protected override void onGetGoldenInfo(JsonObject json)
      {
          int pool = Convert.ToInt32(json["pool"].ToString());
          int count = Convert.ToInt32(json["count"].ToString());
          if (LuckyDrawer != null)
          {
              LuckyDrawer.Open(pool, count, 5);
              LuckDrawCount = count;
          }
      }

      #endregion

      #region Role Refresh
      /// <summary>
      /// Gold and diamonds are adjusted by deltas, not replaced, while VIP is replaced. For the
      /// local player, prop buttons and cannon energy are refreshed as well.
      /// </summary>
      protected override void onRefreshRole(JsonObject json)
      {
          S_RoleRefresh Info = JsonConvert.DeserializeObject<S_RoleRefresh>(json.ToString());
          Cannon cannon = GetCannonByChairID(Info.chairId);
          if (Info != null && cannon != null)
          {
              cannon.Gold += Info.modifyMoney;
              cannon.Diamond += Info.modifyJewel;
              cannon.VIP = Info.role.vip;
              if (cannon.IsMe)
              {
                  RefreshPropButtonState();
                  cannon.ResetCannonEnergy();
              }
          }
      }
      #endregion

      #region GiftToPlayer

      protected override void onGiftToPlayer(JsonObject json)
      {
          _gift2PlayerControl.onGiftToPlayer(json);
      }
      #endregion

      #region LotteryColorReward
  
      protected override void onPlayerColorReward(JsonObject json)
      {
          StartCoroutine(LotteryReward( json ));
      }
      #endregion

      /// <summary>
      /// Checks the VIP level first, then a noble requirement when the any-door feature is on for
      /// this page or room. Only after both checks pass does it stop auto fire, save gold globally
      /// and open the lottery.
      /// </summary>
      public void OnLotteryButtonClick(){
          if (Global.Instance.PlayerInfo.vip_level < Global.Instance.CasinoVIPLimit){
              DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.VIPQuickPay);
              return;
          }
          if ( this.IsAnyDoorWork && Global.Instance.PlayerInfo.isNoble == false){
              DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.NobleGift);
              return;
          }
          _cannonControl.Me.IsAutoFire = false;
          Global.Instance.PlayerInfo.money = Me.Gold;
          // The camera is set on the loaded prefab asset itself before it is instantiated, so the
          // new clone carries that camera.
          GameObject original = Resources.Load("Lottery") as GameObject;
          original.GetComponent<Canvas>().worldCamera = Camera.main;
          _lottery = GameObject.Instantiate( original,Vector3.zero, Quaternion.identity) as GameObject ;
          _lottery.GetComponent<Lottery>().SetPreScene(true);
          if (SceneControler.CurrentPage == SceneControler.PageEnum.GolderFinger)
          {
              Utility.ReportPlayerBehavior( 48, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
          }
  
          GameContext gameContext = Global.Instance.Context as GameContext;
          if (gameContext is GameContext)
          {
              GameConfig.EventType type = GameConfig.EventType.Fishing1Lottey;
              switch (gameContext.RoomType)
              {
                  case 1:
                      type = GameConfig.EventType.Fishing1Lottey;
                      break;
                  case 2:
                      type = GameConfig.EventType.Fishing2Lottey;
                      break;
                  case 3:
                      type = GameConfig.EventType.Fishing3Lottey;
                      break;
              }
              Utility.ReportPlayerBehavior((int)type, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
          }
      }
      public Cannon GetCannonByUID(int uid)
      { 
          return _cannonControl.GetCannonByUID(uid);
      }


  /// <summary>
  /// Replaces the chair's gold with the total reported after the color multiplier.
  /// </summary>
  protected override void onPlayerColorMulti(JsonObject json)
  {
      PlayerColorMulti info = JsonConvert.DeserializeObject<PlayerColorMulti>( json.ToString() );
      Cannon cannon = _cannonControl.GetCannonByUID( info.uid );
      if( cannon != null )
      {
          cannon.Gold = info.money; 
      }
  }
  /// <summary>
  /// A message with a result applies the money only when the result code is 200; a message without
  /// one applies a plain money field if present. Only the local player's gold is updated.
  /// </summary>
  protected override void onPlayerMiniMulti( JsonObject json )
  {
      if( json.ContainsKey("result") ){
          S_FruitMachineReslut result = JsonConvert.DeserializeObject<S_FruitMachineReslut>( json["result"].ToString() );
          if( result.code == 200 && Me != null ){
              Me.Gold = result.money;
          }
      }else
      {
          if(Me != null && json.ContainsKey("money"))
          {
              Me.Gold = Convert.ToInt64(json["money"].ToString());
          }
      }
  }

  protected override void onMiniBalancePlayer(JsonObject json)
  {
      if (Me != null && json.ContainsKey("money"))
      {
          Me.Gold = Convert.ToInt64(json["money"].ToString());
      }
  }
  protected override void onPlayerColorMultiContinue( JsonObject json )
  {
      S_PlayerColorMultiContinue info = JsonConvert.DeserializeObject<S_PlayerColorMultiContinue>( json.ToString() ); 
      Cannon cannon = _cannonControl.GetCannonByUID( info.uid );
      if( cannon != null )
      {
          cannon.Gold = info.money;
      }
  }

  /// <summary>
  /// Sets the winner's gold. The win animation plays only when the winner is the local player and
  /// no lottery window is open, and the animation object is destroyed once its coroutine finishes.
  /// </summary>
  private IEnumerator LotteryReward( JsonObject json )
  {
      int uid = Convert.ToInt32(json["uid"].ToString());
      long reward = Convert.ToInt64(json["total"].ToString());
      long money = Convert.ToInt64(json["money"].ToString());
      Cannon cannon = _cannonControl.GetCannonByUID( uid );
      if( cannon != null ){
          cannon.Gold = money;
      }
      if ( uid == Global.Instance.UID && _lottery == null ){
          var winAnimationPrefeb = Resources.Load("Parts/LotteryWinAnimation") as GameObject;
          winAnimationPrefeb.GetComponent<Canvas>().worldCamera = Camera.main;
          var winAnimation = GameObject.Instantiate(winAnimationPrefeb) as GameObject;
          yield return StartCoroutine(winAnimation.GetComponent<LotteryWinAnimation>().Show(Utility.ConvertNumber2String(reward)));
          GameObject.Destroy(winAnimation);
      }
  }

      /// <summary>
      /// Only an error response with code 11005 keeps the client bullet; every other response,
      /// successes included, discards that bullet id.
      /// </summary>
      protected override void onCheckBulletCallBack( JsonObject json )
      {
          S_CallBackPacketHeader header = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
          ulong clientId = Convert.ToUInt64(json["clientId"].ToString());
          if (!header.error || header.code != 11005)
          {
              BulletFactory.Instance.Discarded(clientId);
          }
      }

      /// <summary>
      /// The header passes a chair id that is converted to the client's seat numbering before the
      /// cannon lookup; the click is reported as event index 1 even when no cannon is found.
      /// </summary>
      public void OnHeaderClicked(int chairID)
      {
          int clientChairID = SelfSeatCalibration.Instance.GetClientChairID( chairID );
          Cannon cannon = _cannonControl.GetCannonByChairID( clientChairID ); 
          if( cannon != null )
          {
              cannon.ShowDetailInfo(); 
          }
          OnReporterAllFishEvent(1);
      }

      /// <summary>
      /// The server timer is divided by 1000 to get the seconds that LotteryCountDown uses.
      /// Example: 90400 becomes 90.4 seconds.
      /// </summary>
      protected override void onGetEveryColorInfo(JsonObject json)
      {
          LotteryRoomInfo info = JsonConvert.DeserializeObject<LotteryRoomInfo>( json["everyCache"].ToString() );
          LotteryCountDownTime = info.timer / 1000f; 
      }

      /// <summary>
      /// A positive balance refills the current cannon energy to the maximum. A balance of zero or
      /// less shows the bank waiting state when brokenSafe is set, then always requests broken-safe
      /// pay data.
      /// </summary>
      protected override void OnCheckMoney(JsonObject json)
      {
          Debug.Log( json.ToString() );
          S_CheckMoney info = JsonConvert.DeserializeObject<S_CheckMoney>(json.ToString());
          if (!info.error)
          {
              if (info.money > 0)
              {
                  Me.Gold = info.money; 
                  Me.CurrentEnergyCannon = Me.MaxEnergyCannon;
              } else {
                  if( info.brokenSafe )
                  {
                      Me.ShowBankWaiting();
                  }
                  Debug.Log("checkmoney");
                  GetBrokenSafePay(true, false); 
              }
          }
      }
  
      protected override void onLockFishNotify()
      {
          if( _lockingControl != null )
          {
              _lockingControl.ShowAimGuaid();
          }
      }

      /// <summary>
      /// Adds the red packet amount to the opener's gold. For the local player, the red packet
      /// object found by its configured name is also told how much was grabbed.
      /// </summary>
      protected override void onOpenRedPacket(JsonObject json)
      {
          int uid = Convert.ToInt32(json["uid"].ToString());
          long modify = Convert.ToInt64(json["modify"].ToString());
          Cannon cannon = _cannonControl.GetCannonByUID(uid);
          if (cannon != null)
          {
              cannon.Gold += modify;
              if (cannon.IsMe)
              {
                  GameObject redPacket = GameObject.Find(ConfigManager.GameConfig.RedPacketGameObjectName);
                  if (redPacket != null)
                  {
                      redPacket.GetComponent<RedPacket>().CrabSuccess(modify);
                  }
              }
          }
      }
  
      protected override void onBullBalancePlayer(JsonObject json)
      {
          S_BullFightBalancePlayer info = JsonConvert.DeserializeObject<S_BullFightBalancePlayer>(json.ToString());
          if (info != null)
          {
              Cannon cannon = _cannonControl.GetCannonByUID(info.uid);
              if (cannon != null)
              {
                  cannon.Gold = info.money;
              }
          }
      }
  
      protected override void onDiceBalancePlayer(JsonObject json)
      {
          S_DiceBalancePlayer info = JsonConvert.DeserializeObject<S_DiceBalancePlayer>(json.ToString());
          if (info != null)
          {
              Cannon cannon = _cannonControl.GetCannonByUID(info.uid);
              if (cannon != null)
              {
                  cannon.Gold = info.money;
              }
          }
      }

      public void OnAutoFireButtonClicked()
      {
          if( Me != null ){
              Me.OnClickAutoFire();
          }
      }

      /// <summary>
      /// Skipped while the lottery window is open and shown only when gameType is false. The trade
      /// id chooses the diamond or gold quick-pay dialog, with gold as the default, and both are
      /// filled through a GoldQuickPay component.
      /// </summary>
      protected override void onGetBrokenSafePay(JsonObject json)
      {
          Debug.Log( json );
          if( this._lottery != null ){
              return;
          }
          var info = JsonConvert.DeserializeObject<S_BorkenSafePayInfo>(json.ToString());
          DialogFactory.PrefabTypeEnum type=DialogFactory.PrefabTypeEnum.GoldQuickPay;
          if (info.gameType == false)
          {
              switch (info.tradeId)
              {
                  case (int)ShopItemTemplate.QuickShopID.FishCoin4:
                  case (int)ShopItemTemplate.QuickShopID.CoinPackage1:
                  case (int)ShopItemTemplate.WebShopID.FishCoin4:
                      type = DialogFactory.PrefabTypeEnum.DiamonQuickPay;
                      break;
                  case (int)ShopItemTemplate.QuickShopID.FishingCoin0:
                  case (int)ShopItemTemplate.QuickShopID.CoinPackage2:
                  case (int)ShopItemTemplate.WebShopID.FishingCoin0:
                      type = DialogFactory.PrefabTypeEnum.GoldQuickPay;
                      break;
                  default:
                      break;
              }
              Transform dialog = DialogFactory.Instance.Spwan(type);
              if (dialog != null)
              {
                  dialog.GetComponent<GoldQuickPay>().SetData(info);
              }
          }
      }

      /// <summary>
      /// Item ids 1 to 7 add to the prop button at index id - 1, and all other ids are ignored.
      /// Diamonds and gold are added to the local cannon, and nothing changes when the player is
      /// not seated.
      /// </summary>
      private void SynchronousRewardInfo(DropInfo reward)
      {
          if (Me != null)
          {
              foreach (DropItem item in reward.items)
              {
                  if (item.id > 0 && item.id < 8) {
                      int buttonIndex = item.id - 1;
                      PropButtons[buttonIndex].Count += item.count;
                  }
              }
              Me.Diamond += reward.jewel;
              Me.Gold += reward.gold;
          }
      }

      /// <summary>
      /// Applies other players' lucky draw balances only; the local player's own result is applied
      /// by ShowLuckyDrawResult after its animation.
      /// </summary>
      protected override void onUseLuckDraw(JsonObject json)
      {
          Debug.Log("Gamecontrol " + json.ToString());
          int UID = Convert.ToInt32( json["uid"].ToString() );
          long money = Convert.ToInt64(json["money"].ToString());
          long jewel = Convert.ToInt64(json["jewel"].ToString());
          if (UID != Global.Instance.UID )
          {
              Cannon cannon = _cannonControl.GetCannonByUID( UID ); 
              if( cannon != null )
              {
                  cannon.Gold = money;
                  cannon.Diamond = jewel;
              }
          }
      }
      
      /// <summary>
      /// Saves the current gold into the global player info before opening center war, so the mini
      /// game starts from the up-to-date balance. The prefab's camera is set before it is
      /// instantiated, and event index 3 is reported.
      /// </summary>
      public void OnCenterWarButtonClicked(){
          _cannonControl.Me.IsAutoFire = false;
          Global.Instance.PlayerInfo.money = Me.Gold;
          GameObject original = Resources.Load("Dialog/CenterWar") as GameObject;
          original.GetComponent<CenterWarControler>().GameCamera = Camera.main;
          var go = GameObject.Instantiate( original, Vector3.zero, Quaternion.identity) as GameObject;
          go.GetComponent<CenterWarControler>().SetPreInfo(true);
          OnReporterAllFishEvent(3);
      }

      /// <summary>
      /// Same pattern as center war: stop auto fire, save gold, create the fruit machine, and
      /// report event index 2.
      /// </summary>
      public void OnFruite777ButtonClicked()
      {
          _cannonControl.Me.IsAutoFire = false;
          Global.Instance.PlayerInfo.money = Me.Gold;
          GameObject original = Resources.Load("FruitMachine") as GameObject;
          _fruitmachine = GameObject.Instantiate(original, Vector3.zero, Quaternion.identity) as GameObject;
          _fruitmachine.GetComponent<FruitMachine>().SetData(true);
          OnReporterAllFishEvent(2);
      }
  
      #region LockFish
  
      /// <summary>
      /// Ends a running lock the same way a target leaving the screen does.
      /// </summary>
      public void StopFireOnLocking()
      {
          if (_lockingControl.IsInProgress)
          {
              _lockingControl.OnTargetFishOutScreen();
          }
      }
  
      #endregion

      #region 大奖赛

      /// <summary>
      /// Shows the competition end dialog and quits to the main page after the server's timer in
      /// seconds.
      /// </summary>
      protected override void onTableRankOff(JsonObject json)
      {
          int timer = Convert.ToInt32(json["timer"].ToString());
          DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GrandCompetitiveGameEnd);
          LeanTween.delayedCall(gameObject, timer, () =>
          {
              Quit(true);
          });
      }
      /// <summary>
      /// Shows the balance when the player has no buy count left, or when the balance dialog is
      /// already open. Otherwise it offers the competition shop first.
      /// </summary>
      protected override void onRankFishBalance( JsonObject json )
      {
          Debug.Log( json.ToString() );
          Me.IsAutoFire = false;
          S_RankFishBalanceInfo info = JsonConvert.DeserializeObject<S_RankFishBalanceInfo>( json.ToString() );
          if (info.buyCount ==0 || _grandCompetitiveBalance != null)
          {
              this.ShowGrandCompetitiveBalance( info );
          }
          else
          {
              this.ShowGrandCompetitiveShop( info );
          }

      }

      /// <summary>
      /// Keeps at most one balance dialog. A later call updates the open one, and its close handler
      /// clears the reference so the next call opens a new one.
      /// </summary>
      private void ShowGrandCompetitiveBalance(S_RankFishBalanceInfo info)
      {
          if( _grandCompetitiveBalance == null )
          {
              var trans = DialogFactory.Instance.Spwan( DialogFactory.PrefabTypeEnum.GrandCompetitiveBalance );
              _grandCompetitiveBalance = trans.GetComponent<GrandCompetitiveBalance>();
              _grandCompetitiveBalance.SetData( info );
              _grandCompetitiveBalance.OnClose = () => {
                  _grandCompetitiveBalance = null;              
              };
          }
          else
          {
              _grandCompetitiveBalance.SetData( info );
          }
      }

      protected override void onBuyPlayerScoreChance(JsonObject json)
      {
          Debug.Log( json.ToString() );
          S_BuyPlayerScoreChangeInfo info = JsonConvert.DeserializeObject<S_BuyPlayerScoreChangeInfo>(json.ToString());
          if( info != null )
          {
              Cannon cannon = _cannonControl.GetCannonByUID(info.uid);
              if (cannon != null)
              {
                  cannon.Gold = info.money;
                  cannon.Diamond = info.jewel;
              }
              // Only the local player's purchase is passed to the open balance dialog; other
              // players just get new gold and diamonds.
              if( cannon != null && cannon.IsMe && _grandCompetitiveBalance != null )
              {
                  _grandCompetitiveBalance.onBuyPlayerScoreChance( info ); 
              }
          }
      }
      /// <summary>
      /// The shop's completion handler clears the reference and shows the balance only when the
      /// shop asks for it.
      /// </summary>
      private void ShowGrandCompetitiveShop(S_RankFishBalanceInfo info)
      {
          _GrandCompetitiveShop = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GrandCompetitiveShop);
          if( _GrandCompetitiveShop != null )
          {
              _GrandCompetitiveShop.GetComponent<GrandCompetitiveShop>().SetData( info );
              _GrandCompetitiveShop.GetComponent<GrandCompetitiveShop>().OnCompleted = (bool needBalance) => {
                  _GrandCompetitiveShop = null;
                  if( needBalance )
                  {
                      ShowGrandCompetitiveBalance( info );
                  }
              };
          }
      }


      /// <summary>
      /// The local player also gets the new diamonds and reward line. Every matched chair gets the
      /// new score, bullet count and gold.
      /// </summary>
      protected override void onBuyPlayerRankChance(JsonObject json)
      {
          Debug.Log( json.ToString() );
          S_RankFishBuyChanceResultInfo info = JsonConvert.DeserializeObject<S_RankFishBuyChanceResultInfo>(json.ToString());
          if( info != null )
          {
              Cannon cannon = _cannonControl.GetCannonByUID( info.uid ) ;
              if( cannon != null )
              {
                  if( cannon.IsMe ){
                      cannon.Diamond = info.jewel;
                      GrandProgres.Init( info.rewardLine );
                      
                  }
                  cannon.GrandScore = info.score;
                  cannon.GrandBulletCount = info.bullet;
                  cannon.Gold = info.money;
              }
          }
      }
      protected override void onBuyPlayerRankChanceCallBack( JsonObject json )
      {
          if( _GrandCompetitiveShop != null )
          {
              _GrandCompetitiveShop.GetComponent<GrandCompetitiveShop>().OnBuyPlayerRankChanceCallBack( json );
          }
      }

      /// <summary>
      /// Polls once a second until none of the local player's bullets are in flight, so the balance
      /// check sees final scores.
      /// </summary>
      public IEnumerator CheckGrandBalance()
      {
          while (BulletFactory.Instance.SelfBulletCount > 0 )
          {
              yield return new WaitForSeconds(1);
          }
          GrandCompetitiveBalanceCheck();
      }

      protected override void onRankScoreReward(JsonObject json)
      {
          Debug.Log( json.ToString() );
          S_RankScoreReward info = JsonConvert.DeserializeObject<S_RankScoreReward>(json.ToString());
          if( info != null )
          {
              Cannon cannon = _cannonControl.GetCannonByUID( info.uid ) ;
              if( cannon != null )
              {
                  if( cannon.IsMe ){
                      GetComponent<DropManager>().Drop(info.rewardInfo, Vector2.zero, (Vector2) cannon.transform.position);
                  }
                  cannon.Gold = info.money;
                  cannon.Diamond = info.jewel;
              }
          }

      }

      /// <summary>
      /// For the local player, it reopens the start dialog and refreshes the diamonds and reward
      /// line; score and bullet count are reset for any matched chair.
      /// </summary>
      protected override void onResetPlayerRank(JsonObject json)
      {
          Debug.Log( json.ToString() );
          S_ResetPlayerRankInfo info = JsonConvert.DeserializeObject<S_ResetPlayerRankInfo>(json.ToString());
          if( info != null )
          {
              Cannon cannon = _cannonControl.GetCannonByUID( info.uid ) ;
              if( cannon != null )
              {
                  if( cannon.IsMe ){
                      DialogFactory.Instance.Spwan( DialogFactory.PrefabTypeEnum.GrandCompetitiveGameStart );
                      cannon.Diamond = info.jewel;
                      GrandProgres.Init( info.rewardLine );

                  }
                  cannon.GrandScore = info.score;
                  cannon.GrandBulletCount = info.bullet;
              }
          }
      }

      /// <summary>
      /// On an error, it destroys the fish, resets the rank, and reloads a grand PVP table through
      /// the loading scene.
      /// </summary>
      protected override void onResetPlayerRankCallBack(JsonObject json)
      {
          Debug.Log( json.ToString() );
          S_CallBackPacketHeader header = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
          if( header.error )
          {
              if (FishFactory.Instance != null)
              {
                  Destroy(FishFactory.Instance.gameObject);
              }
              ResetPlayerRank();
              GameContext gameContext = new GameContext();
              gameContext.RoomType = ConfigManager.GameConfig.GrandPVPType;
              Global.Instance.Context = gameContext;
              SceneControler.Go2GameLoading();
          }
      }
      #endregion

      #region YilBatch
      /// <summary>
      /// Only two error codes get feedback: not enough fish multiple shows a cannon note, and an
      /// app server error shows the server's message.
      /// </summary>
      protected override void ChangeChairCannonCallBack(JsonObject json)
      {
          S_CallBackPacketHeader header = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
          if (header != null && header.error)
          {
              switch (header.code)
              {
                  case (int)ServerErrorCode.FISH_MULTI_NOT_ENOUGH:
                      Me.DisplayChangeCannonNote((ServerErrorCode)header.code);
                      break;
                  case (int)ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                      MessageBox.ShowDialog(header.msg, MessageBox.StyleEnum.OK, null);
                      break;
              }
          }
      }
      #endregion
      #region Reward
      /// <summary>
      /// The local player's reward goes through the base handler. Other players only get their gold
      /// and diamonds replaced.
      /// </summary>
      protected override void onPlayerSysReward(JsonObject json)
      {
          S_GlobalReward info = JsonConvert.DeserializeObject<S_GlobalReward>(json.ToString());
          if (info.uid == Global.Instance.UID)
          {
              base.onPlayerSysReward(json);
          }
          else
          {
              var cannon = _cannonControl.GetCannonByUID(info.uid);
              if (cannon != null)
              {
                  cannon.Gold = info.money;
                  cannon.Diamond = info.jewel;
              }
          }
      }
      #endregion

      /// <summary>
      /// Not enough money opens the broken-safe pay flow; too early and server-message errors show
      /// a message box.
      /// </summary>
      protected override void OnBuyPlayerScoreChanceCallBack(JsonObject json)
      {
          S_CallBackPacketHeader header = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
          if( header.error )
          {
              switch( (ServerErrorCode)header.code )
              {
                  case ServerErrorCode.YOU_CAN_NOT_DO_THIS_YET:
                      MessageBox.ShowDialog(Word.YOU_CAN_NOT_DO_THIS_YET, MessageBox.StyleEnum.OK, null);
                      break;
                  case ServerErrorCode.NOT_ENOUGH_MONEY:
                      Debug.Log("buyscore");
                      GetBrokenSafePay(true, false);
                      break;
                  case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                      MessageBox.ShowDialog(header.msg, MessageBox.StyleEnum.OK, null);
                      break;
              }
          }
      }
      protected override void onPlayerSetRoleMultiCallBack(JsonObject json)
      {
          Debug.Log( json.ToString() ); 
      }

      #region 渔场大亨

      protected override void onPlayerQuestUpdate( JsonObject json )
      {
          Debug.Log( json.ToString() );
          var info = JsonConvert.DeserializeObject<S_PlayerQuestInfo> (json["quest"].ToString());
          if( FishingTaskControler != null )
          {
              FishingTaskControler.UpdateQuestInfo( info );
          }
      }

      /// <summary>
      /// Only the local player's reward is handled. The loot is dropped from the task panel to the
      /// cannon and added to the balances, and the task panel is closed even when there is no loot.
      /// </summary>
      protected override void onPlayerQuestReward( JsonObject json )
      {
          Debug.Log( json.ToString() );
          S_PlayerQuestRewardInfo info = JsonConvert.DeserializeObject<S_PlayerQuestRewardInfo>( json.ToString() );
          if( info.uid == Global.Instance.UID && FishingTaskControler != null )
          {
              if( info.lootInfo != null )
              {
                  GetComponent<DropManager>().Drop(info.lootInfo,  (Vector2)FishingTaskControler.RewardDropPosition, 
                                                   (Vector2) Me.transform.position); 
                  SynchronousRewardInfo(info.lootInfo);
              }
              FishingTaskControler.IsOpen = false;
          }
      }

      /// <summary>
      /// A new quest fills the task panel and opens it.
      /// </summary>
      protected override void onSendPlayerQuest( JsonObject json )
      {
          Debug.Log( json.ToString() );
          S_PlayerQuestInfo info = JsonConvert.DeserializeObject<S_PlayerQuestInfo>(json["quest"].ToString());
          if( FishingTaskControler != null )
          {
              FishingTaskControler.SendQuestInfo( info );
              FishingTaskControler.IsOpen = true;
          }
      }
      #endregion

      /// <summary>
      /// Shows each pay dialog in turn and waits each frame while it is showing. The chain stops
      /// early when a dialog reports a loading timeout or a payment, so later offers are skipped.
      /// </summary>
      public IEnumerator YeildShowPayDialog( List<DialogFactory.PrefabTypeEnum> dialogTypes )
      {
          if( dialogTypes != null )
          {
              bool needBreak = false;
              foreach(var item in dialogTypes)
              {
                  Transform trans = DialogFactory.Instance.Spwan( item );
                  DialogBase dialog = trans.GetComponent<DialogBase>();
                  dialog.CrazyLoadingTimeOutHandler = () => {
                      needBreak = true;  
                  };
                  while( dialog.IsShowing )
                  {
                      yield return null; 
                  }
                  if( needBreak )
                  {
                      break; 
                  }
                  if( dialog.HasPay )
                  {
                      break;
                  }
              }
          }

      }
      
      protected override void onWorldHornChat(JsonObject json )
      {
          if ( this.LoudSpeakerControler != null){
          }
      }

      /// <summary>
      /// Looks up whether the any-door feature is on for the current page, and for the normal game
      /// page also by room; pages or rooms not listed give false.
      /// </summary>
      public bool IsAnyDoorWork{
          get{
              bool result = false;
              if (SceneControler.CurrentPage == SceneControler.PageEnum.BoomHappyGame)
              {
                  result = Utility.GetIsAnyDoorWork(AnyDoorWorkGameType.HappyBomb);
              }
              else if (SceneControler.CurrentPage == SceneControler.PageEnum.GamePage)
              {
                  if (_roomType == ConfigManager.GameConfig.LowRoomType)
                  {
                      result = Utility.GetIsAnyDoorWork(AnyDoorWorkGameType.GameLow);
                  }
                  else if (_roomType == ConfigManager.GameConfig.MiddleRoomType)
                  {
                      result = Utility.GetIsAnyDoorWork(AnyDoorWorkGameType.GameMiddle);
                  }
                  else if (_roomType == ConfigManager.GameConfig.HighRoomType)
                  {
                      result = Utility.GetIsAnyDoorWork(AnyDoorWorkGameType.GameHigh);
                  }
              }
              else if (SceneControler.CurrentPage == SceneControler.PageEnum.GolderFinger)
              {
                  result = Utility.GetIsAnyDoorWork(AnyDoorWorkGameType.GoldFingerGame);
              }
              else if (SceneControler.CurrentPage == SceneControler.PageEnum.PVPGame)
              {
                  result = Utility.GetIsAnyDoorWork(AnyDoorWorkGameType.Competitive);
              }
              else if (SceneControler.CurrentPage == SceneControler.PageEnum.GrandPVP)
              {
                  result = Utility.GetIsAnyDoorWork(AnyDoorWorkGameType.GrandCompetitve);
              }
              return result;
          }
      }

      #region 限制炮台发射
      private bool _unCanFire = false;
      /// <summary>
      /// Setting this flag, to true or false, also turns off auto fire and ends any running lock.
      /// </summary>
      public bool UnCanFire
      {
          get
          {
              return _unCanFire;
          }
          set
          {
              _unCanFire = value;
              Me.IsAutoFire = false;
              if (_lockingControl.IsInProgress)
              {
                  _lockingControl.OnTargetFishOutScreen();                  
              }

          }
      }
      /// <summary>
      /// Ignored while firing is already blocked. Otherwise it blocks firing per the server flag,
      /// schedules unblocking after half a second, and builds the play time text from hours,
      /// minutes and seconds. Example: 3725 seconds gives 1 hour, 2 minutes and 5 seconds, so all
      /// three parts appear.
      /// </summary>
      protected override void onPlcTimeTips(JsonObject json)
      {
          Debug.Log(json.ToString());
          var isForce = Convert.ToBoolean(json["onChaireFlag"].ToString());
          if (UnCanFire)
          {
              return;
          }
          UnCanFire = Convert.ToBoolean(json["onChaireFlag"].ToString());
          LeanTween.delayedCall(0.5f, () =>
          {
              UnCanFire = false;
          });
          int time = Convert.ToInt32(json["playTime"].ToString());
          TimeSpan timeSpan = TimeSpan.FromSeconds(time);
          string temp = string.Empty;
          if (timeSpan.Hours > 0)
          {
              temp = timeSpan.Hours + "小时";
          }
          if (timeSpan.Minutes > 0)
          {
              temp += timeSpan.Minutes + "分钟";
          }
          if (timeSpan.Seconds > 0)
          {
              temp += timeSpan.Seconds + "秒";
          }
          string mySting = string.Empty;
          // A time of 0 shows the plain addiction tip, else the timed text; phone-authenticated
          // players get the authenticated variant, and only players without phone authentication
          // get the addiction dialog after closing.
          if (Global.Instance.PlayerInfo.authPhone)
          {
              mySting = time == 0 ? Word.AddictionTips_AlreadyAuth : string.Format(Word.AddictionTimeOut, temp);
          }
          else
          {
              mySting = time == 0 ? Word.AddictionTips : string.Format(Word.AddictionTimeOut, temp);
          }

          MessageBox.ShowDialog(mySting, MessageBox.StyleEnum.OK, delegate (bool isOK)
          {
              if (!Global.Instance.PlayerInfo.authPhone)
              {
                  DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Addiction);
              }
          });
      }
      /// <summary>
      /// Runs the base handler first, then uses the same half-second block as the time tips, with
      /// the tip text chosen by phone authentication.
      /// </summary>
      protected override void onPlcIncomeTips(JsonObject json)
      {
          Debug.Log(json);
          base.onPlcIncomeTips(json);
          var isForce = Convert.ToBoolean(json["onChaireFlag"].ToString());
          if (UnCanFire)
          {
              return;
          }
          UnCanFire = Convert.ToBoolean(json["onChaireFlag"].ToString());
          LeanTween.delayedCall(0.5f, () =>
          {
              UnCanFire = false;
          });
          string tips = Global.Instance.PlayerInfo.authPhone ? Word.AddictionTips_AlreadyAuth : Word.AddictionTips;
          MessageBox.ShowDialog(tips, MessageBox.StyleEnum.OK, delegate(bool isOK)
          {
              if (!Global.Instance.PlayerInfo.authPhone)
              {
                  DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Addiction);
              }
          });
      }
      #endregion

      #region 迷你游戏
      /// <summary>
      /// Bits 0, 10 and 11 of the mask show the lottery, center war and fruit machine buttons.
      /// Example: a mask of 1025 sets bits 0 and 10, so lottery and center war are shown and the
      /// fruit machine is hidden.
      /// </summary>
      protected override void onOpenMiniTips(JsonObject json)
      {
          Debug.Log(json);
          if (json.ContainsKey("miniTableMask"))
          {
              var mask = Convert.ToInt32(json["miniTableMask"].ToString());
              LotteryButton.SetActive(!((mask & 1) == 0));
              CenterWarButton.SetActive(!((mask & (1 << 10)) == 0));
              FruitMachineButton.SetActive(!((mask & (1 << 11)) == 0));
          }
      }
      #endregion

      #region 场次说明
      public void OnDiagramClick()
      {
          SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
          DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Diagram);
      }
      #endregion

      #region 认证
      /// <summary>
      /// Stops auto fire and shows the blocked period from the first two entries of the list;
      /// confirming opens the user licence check dialog.
      /// </summary>
      protected override void onPlcTimePeriodTips(JsonObject json)
      {
          Debug.Log(json);
          if (json.ContainsKey("timePeriod"))
          {
              Me.IsAutoFire = false;
              var time = JsonConvert.DeserializeObject<List<String>>(json["timePeriod"].ToString());
              MessageBox.ShowDialog(string.Format(Word.FA_PARTOF_TIME_CANNOT_GAME, time[0], time[1]), MessageBox.StyleEnum.AddictionOrCancel, (bool isok)
                  =>
              {
                  if (isok)
                  {
                      DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.CheckUserLisence);
                  }
              });
          }
      }
      #endregion
  
  }
