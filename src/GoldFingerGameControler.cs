/*
 * Adapts the shared game controller to the frog room by overriding its server response hooks.
 * Entering a table requests the weekly rank and reports a player behaviour, and the rank reply
 * opens the rank panel. Clicking the frog entrance requests the compose page, whose reply opens
 * the frog dialog and keeps it in _forg. Stone config and compose replies are passed to that
 * dialog only while it is open, and its close handler clears the reference. The error callbacks
 * turn server codes into Word texts.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using SimpleJson;

/// <summary>
/// 金蟾游戏控制器
/// </summary>
public class GoldFingerGameControler : GameControler
{
	public GoldFingerFrogEntrance ForgEntrance;
	public GFWeeklyRank WeeklyRank;
    private GoldFingerFrog _forg;    
    private bool _isForbitPressed;

    protected override void OnAwake()
    {
        // Gives the shared fish-death control this scene's frog entrance.
        _fishDieControl.FrogEntrance = ForgEntrance;
    }

    protected override void OnEnterTable(S_RoomCache roomInfo)
    {
        base.OnEnterTable(roomInfo);
        // Page 1 of the weekly rank is requested on every table entry, just as the rank button
        // does.
        GetScoreListInfo(1);
        Utility.ReportPlayerBehavior((int)BehavorType.inGoldFinger, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

	public void OnClickWeeklyRankButton()
	{
		this.GetScoreListInfo(1);
	}

    public override void OnPlayMusic()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.GoldFingerBGM);
    }

    protected override void OnGetScoreListInfoCallBack(JsonObject json)
    {
        S_CallBackPacketHeader header = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (header.error)
        {
            // Codes with no specific message fall back to the unknown-error text with the code
            // filled in, so a dialog is shown for every error.
            string err = String.Format(Word.UNKNOWN_ERROR, header.code);
            switch ((ServerErrorCode)(header.code))
            {
                case (ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION):
                    err = Word.FA_HAVE_NO_TYPE_IN_SESSION;
                    break;
                case (ServerErrorCode.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER):
                    err = Word.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER;
                    break;
                case ServerErrorCode.FA_ERROR_PARAMS:
                    err = Word.FA_ERROR_PARAMSL;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    err = header.msg;
                    break;
                default:
                    break;
            }
            MessageBox.ShowDialog(err, MessageBox.StyleEnum.OK);
        }
    }

    protected override void onGetScoreListInfo(JsonObject json)
    {
        S_GFScoreList scoreList = JsonConvert.DeserializeObject<S_GFScoreList>(json.ToString());
		this.WeeklyRank.gameObject.SetActive(true);
		this.WeeklyRank.SetData(scoreList);
    }

    public override void onGetPlayerBag(JsonObject json)
    {
        // The base handler runs first, and then the frog entrance's crystal count is refreshed
        // from Global.Instance.BagInfo.
        base.onGetPlayerBag(json);
        //水晶数显示
        ForgEntrance.InitCrystalCount(Global.Instance.BagInfo);
    }
    public void OnClickFrogEntrance()
    {
        GetComposePage();
    }

    protected override void onGetComposePage(JsonObject json)
    {
        // Auto fire is turned off for the local cannon when the frog dialog opens.
        _cannonControl.Me.IsAutoFire = false;
        Transform frog = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.GoldFingerFrog);
        _forg = frog.GetComponent<GoldFingerFrog>();
        if (_forg != null)
        {
            _forg.SetData(json);
            // Clearing _forg on close keeps later stone replies from reaching a closed dialog.
            _forg.CloseHandler = delegate
            {
                _forg = null;
            };
        }
    }

    protected override void OnGetComposePageCallBack(JsonObject json)
    {
        S_CallBackPacketHeader header = JsonConvert.DeserializeObject<S_CallBackPacketHeader>(json.ToString());
        if (header.error)
        {
            // Unlike the rank error handler, codes not listed here leave the message empty, and no
            // dialog is shown.
            string errorString = string.Empty;
            switch ((ServerErrorCode)header.code)
            {
                case (ServerErrorCode.FA_HAVE_NO_TYPE_IN_SESSION):
                    errorString = Word.FA_HAVE_NO_TYPE_IN_SESSION;
                    break;
                case (ServerErrorCode.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER):
                    errorString = Word.FA_ERROR_HAVE_NO_TABLE_IN_MANAGER;
                    break;
                case (ServerErrorCode.FA_ERROR_HAVE_NO_ENTITY_IN_MANAGER):
                    errorString = Word.FA_ERROR_HAVE_NO_ENTITY_IN_MANAGER;
                    break;
                case (ServerErrorCode.FA_ERROR_PARAMS):
                    errorString = Word.FA_ERROR_PARAMSL;
                    break;
                case ServerErrorCode.CODE_APP_SERVER_ERROR_MSG:
                    errorString = header.msg;
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(errorString))
            {
                MessageBox.ShowDialog(errorString, MessageBox.StyleEnum.OK);
            }
        }
    }

    protected override void OnCheckStoneComposeCallBack(JsonObject json)
    {
        if (_forg != null)
        {
            _forg.OnCheckStoneComposeCallBack(json);
        }
    }

    protected override void onGetGoldStoneConfig(JsonObject json)
    {
        if (_forg != null)
        {
            _forg.OnFrogStoneDealWith(json);
        }
    }

    protected override void OnUseStoneComposeCallBack(JsonObject json)
    {
        if (_forg != null)
        {
            _forg.OnUseStoneComposeCallBack(json);
        }
    }

    protected override void onUseStoneCompose(JsonObject json)
    {
        S_StoneComposeInfo info = JsonConvert.DeserializeObject<S_StoneComposeInfo>(json.ToString());
        // For another player's UID, only that cannon's shown gold and diamonds are updated, and a
        // UID with no cannon is ignored; only the local player's reply reaches the frog dialog and
        // is reported as a successful crystal wish.
        if (info.uid != Global.Instance.UID)
        {
            //不是自己的炮，其他人的炮，需要修改炮台的金钱
            Cannon target = _cannonControl.GetCannonByUID(info.uid);
            if (target != null)
            {
                target.Gold = info.money;
                target.Diamond = info.jewel;
            }
        }
        else
        {
            if (_forg != null)
            {
                _forg.onUseStoneCompose(json);
            }
            Utility.ReportPlayerBehavior((int)BehavorType.CrystalWishSuccess, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
        }
    }

    //点击金蟾魔法礼包
    public void OnMagicGiftButtonClick()
    {
        OnGetGiftBag(ConfigManager.GameConfig.MagicGiftType);
    }

    #region rpc response
    protected override void onGetBombZooPay(JsonObject json)
    {
        S_GiftBagInfo info = JsonConvert.DeserializeObject<S_GiftBagInfo>(json.ToString());
        Transform music = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.MagicGift);
        // The magic gift dialog is told that its data comes from the magic gift entry.
        music.GetComponent<HappyGift>().SetData(info.list, (int)HappyGift.FromEnum.FromMagicGift);
    }
    protected override void OnPointerPressed()
    {
        // While the weekly rank is open, a press only closes it, and further presses are ignored
        // for 0.5 s; otherwise the base press handling runs.
        if (!_isForbitPressed)
        {
            if (this.WeeklyRank.gameObject.activeSelf)
            {
                this.WeeklyRank.gameObject.SetActive(false);
				_isForbitPressed = true;
				LeanTween.delayedCall(gameObject, 0.5f, delegate()
				{
					_isForbitPressed = false;
				});
            }
            else
            {
                base.OnPointerPressed();
            }
        }
    }
    #endregion

    //点击金蟾规则
    public void OnGoldFingerRuleClick()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        Transform ruleDlgTm = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.BombGoldRule);
        // The rule dialog opens with item index 0 selected.
        ruleDlgTm.GetComponent<BombGoldRule>().SetSeletedItemIndex(0);
    }
}
