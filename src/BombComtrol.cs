/*
 * Drives the bomb prop for one table. A click checks the VIP gate, the diamond price and the
 * cooldown, then starts the cooldown and shows a hint; a pointer press while that cooldown runs
 * sends the release with a target point. When the server announces a bomb from any seat, the aim,
 * bomber, explosion and multiplier effects play at that spot and the seat's diamonds are synced.
 * _BombState goes Default, PreWarm, Action only for the local player's own bomb and returns to
 * Default when the cooldown ends, so no second target is sent meanwhile.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;
using SimpleJson;

public class BombComtrol : SkillControlBase
{
    private CannonsControl _cannonControl;
    public BombComtrol(CannonsControl cannonControl, PropButton propButton)
        : base(propButton)
    {
        _cannonControl = cannonControl;
    }

    private ActionStateEnum _BombState = ActionStateEnum.Default;

    public ActionStateEnum BombState
    {
        get
        {
            return _BombState;
        }
    }

    public override void OnButtonClicked()
    {
        if (!_propButton.IsEnable)
        {
            MessageBox.ShowDialog(string.Format(Word.VIPLevelNotEnough, _propButton.VIPLevel), MessageBox.StyleEnum.CancelOrImmediatelyPay,
               (bool isok) => {
                    if (isok)
                    {
                        // Confirming the dialog selects the gold tab in the shared context before
                        // the shop dialog is spawned.
                        Global.Instance.Context = Global.ShopBarType.GOLD; DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Shop);
                    }
                });
            return;
        }

        // Blocks only when the player has neither a stocked bomb nor enough diamonds for the
        // template price; either one is enough to go on.
        if (_cannonControl.Me.Diamond < ConfigManager.ItemTemplateConfig[(int)GameConfig.PropType.BOMB].jewel && _propButton.Count == 0)
        {
            GameControler.Instance.GetBrokenSafePay(false, false);
            return;
        }

        if (_propButton.IsInProgress)
        {
            return;
        }

        // The cooldown starts on the click itself, before any target is chosen; HandlePointerDown
        // treats that running progress as the sign that a target is awaited.
        GameControler.Instance.StartCoroutine(
            Display_CD_Progress(
                TimeStampManager.Now,
                TimeStampManager.Now + ConfigManager.GameConfig.BombCDTime));

        _cannonControl.Me.ShowNote(Word.BombNote);
    }

    public override void OnServerNotify(JsonObject json)
    {
        var bomb = JsonConvert.DeserializeObject<S_Bomb>(json.ToString());
        var cannon = _cannonControl.GetCannonByChairID(bomb.chairId);
        if (bomb != null && cannon != null)
        {
            DisplayBombAnimation(bomb);
            SynchronousDiamondInfo(cannon, bomb.jewel);
        }
    }

    public override bool HandlePointerDown()
    {
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        point = new Vector3(point.x, point.y, 0);

        // The pointer's world point, flattened to z = 0, is mapped to server coordinates and then
        // through the seat calibration before its x and y are sent.
        Vector2 serverPos = ScreenCalibration.CalibratPosClient2Server(point);
        var screenPos = SelfSeatCalibration.Instance.CalibratePosition2World(serverPos);

        // Returns true only when a release was sent: the cooldown is running and the local
        // player's own bomb is not already animating.
        if (_propButton.IsInProgress && _BombState == ActionStateEnum.Default)
        {
            GameControler.Instance.ReleaseSkill((int)GameConfig.PropType.BOMB, screenPos.x, screenPos.y);
            return true;
        }
        return false;
    }

    public void DisplayBombAnimation(S_Bomb bomb)
    {
        // 轰炸机动画
        Vector3 mousePos = new Vector2(bomb.position.x, bomb.position.y);

        // The server position is mapped back to client space and then to the local seat view,
        // before any effect is placed.
        mousePos = ScreenCalibration.CalibratPosServer2Client(mousePos);

        mousePos = SelfSeatCalibration.Instance.CalibratePosition2Local(mousePos);

        _cannonControl.Me.HiddenNote();

        SoundControler.Instance.PlaySound(SoundTypeEnum.Bomb);

        if (_cannonControl.IsChairBelongToMe(bomb.chairId))
        {
            _BombState = ActionStateEnum.PreWarm;
        }

        // All delayed calls share the button's GameObject, so they stop when the table closes; a
        // new bomb leaves the previous one's pending explosion and cleanup running.
        var bombAim = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.BombAim);
        bombAim.transform.position = mousePos;

        // Timeline from the notify: aim effect at 0 s, bomber effect at 1 s, then shake,
        // multiplier and explosion sound at 2 s, and removal of the bomber and multiplier at 7 s.
        LeanTween.delayedCall(_propButton.gameObject, 1f, () =>
        {
            var bombAnimation = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.Bomb);
            bombAnimation.position = mousePos;

            // Declared outside the 2 s callback so the 7 s cleanup can see the multiplier; it
            // stays null if that callback has not run.
            Transform goldFingerMulti = null;

            LeanTween.delayedCall(_propButton.gameObject, 1f, () =>
            {
                CameraShake.shakeCamera();
                goldFingerMulti = FXFactory.Instance.Spwan(FXFactory.FXTypeEnum.GoldFingerMulti);
                goldFingerMulti.position = mousePos;
                goldFingerMulti.GetComponent<GoldFingerAnimation>().Show(bomb.multi);

                if (_cannonControl.IsChairBelongToMe(bomb.chairId))
                {
                    _BombState = ActionStateEnum.Action;
                }

                SoundControler.Instance.PlaySound(SoundTypeEnum.Explosion);

            });

            LeanTween.delayedCall(_propButton.gameObject, 6f, () =>
            {
                FXFactory.Instance.DeSpwan(bombAnimation);

                if (goldFingerMulti != null)
                {
                    FXFactory.Instance.DeSpwan(goldFingerMulti);
                }
            });
        });
    }

    public override void OnCDCompleted()
    {
        // Setting Default here is what lets HandlePointerDown send a target again.
        _BombState = ActionStateEnum.Default;
    }
}
