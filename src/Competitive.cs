/*
 * Drives a PVP room-selection dialog. SetData binds one config entry to each entrance widget and
 * selects the highest-index unlocked room. OnRoomTypeSelectedChanged copies the chosen entry's
 * size, fee, three rewards, name and hours into the labels. OnEnterButtonClick checks gold, VIP
 * level and opening time, then stores the entry in Global and loads the game scene. The selected
 * entry lives in _selectedConfig, which the enter check reads, so a room must be selected before
 * entering.
 */
using Newtonsoft.Json;
using SimpleJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Competitive : DialogBase
{
    public Text PeopleAccountText;
    public Text EntranceFeeText;
    public Text FirstRewardText;
    public Text SecondRewardText;
    public Text ThirdRewardText;
    public Text EntranceNameText;
    public Text TimeText;
    public Text ButtonText;
    public GameObject StartButton;

    public List<PVPEntrance> Entrances;
    
    private List<S_PVPTabConfigItem> _config;
    /// <summary>
    /// Set only by OnRoomTypeSelectedChanged.
    /// </summary>
    private S_PVPTabConfigItem _selectedConfig;

    protected override void OnCreate()
    {
        // Switches to the sign-up music while the dialog is open; OnDispose switches back to the
        // main theme.
        SoundControler.Instance.PlaySound(SoundTypeEnum.PVPSignUp);
    }

    protected override void OnDispose()
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Main);
    }

    public void SetData(List<S_PVPTabConfigItem> data)
    {
        _config = data;
        if (_config != null)
        {
            // Entrances and _config are paired by index, so entrance i shows _config[i].
            for (int i = 0; i < Entrances.Count; i++)
            {
                Entrances[i].SetData(_config[i]);
            }
        }

        // Scans from the last entrance down, so the highest unlocked room becomes the default;
        // e.g. with rooms 0-1 unlocked and 2-3 locked, room 1 is selected.
        for (int i = Entrances.Count - 1; i >= 0; i--)
        {
            if (!Entrances[i].IsLocked)
            {
                OnRoomTypeSelectedChanged(i);
                break;
            }
        }
    }

    /// <summary>
    /// 点击规则按钮之后的回调
    /// </summary>
    public void OnRuleButtonClicked()
    {
        Transform competitiveRuleTf = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.CompetitiveRule);
        competitiveRuleTf.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.Competitive;
        Close();
    }

    /// <summary>
    /// 房间选择种类改变后的回调
    /// </summary>
    /// <param name="roomID"></param>
    public void OnRoomTypeSelectedChanged(int roomID)
    {
        // Clears every highlight first so that exactly one entrance ends up selected.
        foreach (PVPEntrance entrance in Entrances)
        {
            entrance.IsSelected = false;
        }

        // A locked room can still be shown, but its start button is hidden, so it can't be entered
        // from here.
        this.StartButton.SetActive(!Entrances[roomID].IsLocked);
        Entrances[roomID].IsSelected = true;
        _selectedConfig = _config[roomID];
        PeopleAccountText.text = _selectedConfig.count.ToString();
        EntranceFeeText.text = Utility.ConvertNumber2String(_selectedConfig.gold);

        // The reward list must hold at least three entries, for first to third place.
        FirstRewardText.text = Utility.ConvertNumber2String(_selectedConfig.reward[0].count);
        SecondRewardText.text = Utility.ConvertNumber2String(_selectedConfig.reward[1].count);
        ThirdRewardText.text = Utility.ConvertNumber2String(_selectedConfig.reward[2].count);

        EntranceNameText.text = _selectedConfig.name;
        TimeText.text = Utility.GetOpenTime(_selectedConfig.openTime);
        // A zero fee shows the free-entry caption and any other fee shows the normal one.
        ButtonText.text = _selectedConfig.gold == 0 ? Word.Competitive_Entrans_Free : Word.Competitive_Entrants;
    }

    /// <summary>
    /// 把面板清除
    /// </summary>
    private void Clean()
    {
        PeopleAccountText.text = string.Empty;
        FirstRewardText.text = string.Empty;
        SecondRewardText.text = string.Empty;
        ThirdRewardText.text = string.Empty;
        EntranceNameText.text = string.Empty;
        TimeText.text = string.Empty;
    }

    /// <summary>
    /// 点击入场按钮后的回调
    /// </summary>
    public void OnEnterButtonClick()
    {
        // The checks run in the order gold, VIP level, opening hours; the first failure shows its
        // message and stops.
        if (Global.Instance.PlayerInfo.money < _selectedConfig.gold)
        {
            MessageBox.ShowDialog(Word.TooPoorOnGold, MessageBox.StyleEnum.OK, null);
            return;
        }

        if (Global.Instance.PlayerInfo.vip_level < _selectedConfig.vipMinJoin)
        {
            string text2 = string.Format(Word.KS_NOT_ENOUGH_VIP_LEVLE, _selectedConfig.vipMinJoin);
            MessageBox.ShowDialog(text2, MessageBox.StyleEnum.OK, null);
            return;
        }

        // Only the first opening window is checked; a null or empty list means no time limit.
        if (_selectedConfig.openTime != null && _selectedConfig.openTime.Count > 0)
        {
            S_PVPTime time = _selectedConfig.openTime[0];
            if (time != null && !Utility.CheckInTime(time.start.hour, time.start.min, time.end.hour, time.end.min))
            {
                MessageBox.ShowDialog(Word.PVPCurrentTimeIsNotSuite, MessageBox.StyleEnum.OK, null);
                return;
            }
        }

        // The chosen config is handed over through Global before the loading scene starts.
        Global.Instance.SelectedPVPConfig = _selectedConfig;
        SceneControler.Go2GameLoading();

        GameConfig.EventType type = GameConfig.EventType.KSPrimaryJoinNums;
        // Maps room id 1-4 to its join-count event; e.g. id 3 reports KSSeniorJoinNums, and any
        // other id keeps the primary-room default set above.
        switch (_selectedConfig.id)
        {
            case 1:
                type = GameConfig.EventType.KSPrimaryJoinNums;
                break;            
            case 2:
                type = GameConfig.EventType.KSMiddleJoinNums;
                break;
            case 3:
                type = GameConfig.EventType.KSSeniorJoinNums;
                break;
            case 4:
                type = GameConfig.EventType.KSMasterJoinNums;
                break;            
        }

        Utility.ReportPlayerBehavior((int)type, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }
}
