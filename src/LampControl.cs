/*
 * Handles the lamp (summon) prop skill. A click checks VIP access and diamonds and, if no CD is
 * running, asks the server to release the skill and reports analytics. Nothing else changes
 * locally until the server answers. OnServerNotify spawns a lamp that travels from the summoning
 * cannon to the point where the summoned fish will be. It starts the CD only for the local player
 * and syncs that cannon's diamonds.
 */
using UnityEngine;
using SimpleJson;
using Newtonsoft.Json;

public class LampControl : SkillControlBase
{
    private CannonsControl _cannonControl;

    private GameObject LampPrefab;

    public LampControl(CannonsControl cannonControl,GameObject lampPrefab,PropButton propButton) : base(propButton)
    {
        _cannonControl = cannonControl;
        LampPrefab = lampPrefab;
    }
    
    public override void OnButtonClicked()
    {
        if (!_propButton.IsEnable)
        {
            MessageBox.ShowDialog(string.Format(Word.VIPLevelNotEnough, _propButton.VIPLevel), MessageBox.StyleEnum.CancelOrImmediatelyPay,
                (bool isok) =>
                {
                    if (isok)
                    {
                        Global.Instance.Context = Global.ShopBarType.GOLD;
                        DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.Shop);
                    }
                });
            return;
        }
        // Diamonds only block the click when the prop stock is empty. With Count above zero the
        // click goes on whatever the balance. A shortfall opens the broken-safe pay flow.
        if (_cannonControl.Me.Diamond < ConfigManager.ItemTemplateConfig[(int)ItemType.Lamp].jewel && _propButton.Count == 0)
        {
            GameControler.Instance.GetBrokenSafePay(false, false);
            return;
        }
        // A running CD makes the click do nothing, so repeated taps do not resend the request.
        if (!_propButton.IsInProgress)
        {
            SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
            GameControler.Instance.ReleaseSkill((int)BtnClickSkill.Lamp, 0, 0, 0);
            if (SceneControler.CurrentPage == SceneControler.PageEnum.GolderFinger)
            {
                Utility.ReportPlayerBehavior((int)GameConfig.EventType.GolderFingerLamp,
                    Global.Instance.UID, Global.Instance.PlayerInfo.vip_level,
                    (int)Global.Instance.PlayerInfo.energy,
                    Global.Instance.PlayerInfo.level);
            }
            GameContext context = Global.Instance.Context as GameContext;
            if (context != null)
            {
                // Starts as the room-1 event, so room types other than 1 to 3 are reported as room
                // 1.
                GameConfig.EventType eType = GameConfig.EventType.Fishing1PropLamp;
                switch(context.RoomType)
                {
                    case 1:
                        eType = GameConfig.EventType.Fishing1PropLamp;
                        break;
                    case 2:
                        eType = GameConfig.EventType.Fishing2PropLamp;
                        break;
                    case 3:
                        eType = GameConfig.EventType.Fishing3PropLamp;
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
        S_Summon lampData = JsonConvert.DeserializeObject<S_Summon>(json.ToString());
        Cannon cannon = _cannonControl.GetCannonByChairID(lampData.chairId);
        if (lampData != null && cannon != null)
        {
            //召唤
            GameObject newLamp = GameObject.Instantiate(LampPrefab, ConfigManager.GameConfig.InVisiablePosition, Quaternion.identity) as GameObject;
            // The destination is worked out from the fish type, path, speed multiplier and
            // creation time in the message, so the point comes from the message alone.
            Vector3 targetPosition = (Vector3)Fish.GetPosition(lampData.fishType, lampData.fishPathId, lampData.speedMulti, lampData.fishCreateTime);
            newLamp.GetComponent<Lamp>().Move(cannon.transform.position, targetPosition);
            if (cannon.IsMe)
            {
                // The CD runs from the server's SummonTime plus the configured LampCDTime, not
                // from the local clock.
                GameControler.Instance.StartCoroutine(Display_CD_Progress(lampData.SummonTime, lampData.SummonTime + ConfigManager.GameConfig.LampCDTime));
            }
            SynchronousDiamondInfo(cannon, lampData.jewel);
        }
    }
}
