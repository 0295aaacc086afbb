/*
 * Drives the frenzy prop: a click checks the VIP gate and the diamond price, sends the release
 * with no target point and reports analytics events. The server notify marks the named seat's
 * cannon as in frenzy, syncs its diamonds and, for the local seat only, runs the cooldown from the
 * server's start and end times. In bomb-park mode the local player also sees a notice on the
 * button for 1.5 seconds.
 */
using UnityEngine;
using Newtonsoft.Json;
using SimpleJson;

public class CrazyControl : SkillControlBase
{

    private CannonsControl _cannonControl;

    public CrazyControl(CannonsControl cannonControl, PropButton propButton)
        : base(propButton)
    {
        _cannonControl = cannonControl;
    }

    public override void OnButtonClicked()
    {
        if (!_propButton.IsEnable)
        {
            // The message text depends on bomb-park mode; unlike the bomb prop, only an OK dialog
            // is shown and no shop is offered.
            string text = GameControler.Instance.IsBombPark?Word.Bomb_Crazy_VIP_Not_Enough: Word.Crazy_VIP_Not_Enough;
            MessageBox.ShowDialog(string.Format(text,_propButton.VIPLevel),
                MessageBox.StyleEnum.OK);
            return;
        }

        if (_cannonControl.Me.Diamond < ConfigManager.ItemTemplateConfig[(int)GameConfig.PropType.FRENZY].jewel && _propButton.Count == 0)
        {
            GameControler.Instance.GetBrokenSafePay(false, false);
        }
        else if (!_propButton.IsInProgress)
        {
            SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
            GameControler.Instance.ReleaseSkill((int)GameConfig.PropType.FRENZY, 0, 0);

            if (SceneControler.CurrentPage == SceneControler.PageEnum.GolderFinger)
            {
                Utility.ReportPlayerBehavior((int)GameConfig.EventType.Event_Carzy_From_GlodFinger,
                    Global.Instance.UID,
                    Global.Instance.PlayerInfo.vip_level,
                    (int)Global.Instance.PlayerInfo.energy,
                    Global.Instance.PlayerInfo.level);
            }

            var gameContext = Global.Instance.Context as GameContext;
            if (gameContext != null)
            {
                // Room types not listed in the switch keep the Normal event, Fishing1PropCarzy.
                var eventType = GameConfig.EventType.Fishing1PropCarzy;

                switch (gameContext.RoomType)
                {
                    case (int)GameConfig.RoomType.Normal:
                        eventType = GameConfig.EventType.Fishing1PropCarzy;
                        break;
                    case (int)GameConfig.RoomType.Advanced:
                        eventType = GameConfig.EventType.Fishing2PropCarzy;
                        break;
                    case (int)GameConfig.RoomType.Gupao:
                        eventType = GameConfig.EventType.Fishing3PropCarzy;
                        break;
                }

                Utility.ReportPlayerBehavior((int)eventType,
                Global.Instance.UID,
                Global.Instance.PlayerInfo.vip_level,
                (int)Global.Instance.PlayerInfo.energy,
                Global.Instance.PlayerInfo.level);
            }
        }
    }

    public override void OnServerNotify(JsonObject json)
    {
        var crazy = JsonConvert.DeserializeObject<S_Crazy>(json.ToString());
        var cannon = _cannonControl.GetCannonByChairID(crazy.chairId);
        if (crazy != null && cannon != null)
        {
            cannon.IsCrazy = true;

            // Other seats' frenzies change only their cannon and diamonds; the cooldown display
            // belongs to the local button.
            if (cannon.IsMe)
            {
                GameControler.Instance.StartCoroutine(Display_CD_Progress(crazy.CrazyTime, crazy.endTime));
            }

            SynchronousDiamondInfo(cannon, crazy.jewel);

        }
        if (GameControler.Instance.IsBombPark && cannon != null && cannon.IsMe)
        {
            var notice = VisualTreeHelper.FindChild(_propButton.transform, "CrazyNotice");
            notice.gameObject.SetActive(true);
            // Each local frenzy notify shows the notice again and schedules its own hide after
            // DelayTime.
            LeanTween.delayedCall(DelayTime, () =>
            {
                notice.gameObject.SetActive(false);
            });
        }
    }

    private static readonly float DelayTime = 1.5f;
}
