/*
 * Shows the PVP sign-up dialog: four room buttons on the left and, on the right, the fee, reward
 * and open time for the 2-player and 4-player match of the selected room. SetData regroups the
 * flat config list into one entry per room and then selects the first room. Room buttons switch
 * the right side. The join buttons check gold, VIP level and the open time before the chosen
 * config is stored in Global and the loading scene starts. Sign-up music plays while the dialog is
 * open, and the default music comes back when the player joins or closes.
 */
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PKEntrance : DialogBase
{
    /// <summary>
    /// Rooms are numbered 1 to 4 in the config, while buttons and SourceData use indexes 0 to 3.
    /// </summary>
    const int MinRoomID = 1; //房间的索引的最小值
    const int MaxRoomID = 4; //房间的索引的最大值
    #region 定制的数据结构
    /// <summary>
    /// One room with at most one config for each player count. A null slot means that match is not
    /// offered.
    /// </summary>
    private class S_PKEntranceItem
    {
        public int Room; //1,2,3,4
        public S_PVPTabConfigItem Player2;
        public S_PVPTabConfigItem Player4;
    }
    #endregion
    #region 控件
    public List<PKEntranceButton> PKButtons; //左侧的四个房间按钮
    public List<Text> EnterFeeTexts;    //报名费Text
    public List<Text> RewardTexts;      //奖励Text
    public List<Text> OpenTimeTexts;    //开放时间Text
    public List<Text> VIPTexts;         //VIP相关Text
    #endregion

    /// <summary>
    /// Holds either nothing or exactly four entries, in room order, so index i belongs to room i +
    /// 1.
    /// </summary>
    private List<S_PKEntranceItem> SourceData = new List<S_PKEntranceItem>();

    private S_PKEntranceItem _SelectedConfig = null; //当前选中的配置

    protected override void OnCreate()
    {
        //播放PVP报名界面专属的背景音乐
        if (SoundControler.Instance.SoundType != SoundTypeEnum.PVPSignUp)
        {
            SoundControler.Instance.PlaySound(SoundTypeEnum.PVPSignUp);
        }
    }

    protected override void OnDispose()
    {
    }

    /// <summary>
    /// type is the 0-based button index. For example, 2 highlights the third button and shows room
    /// 3.
    /// </summary>
    public void OnPKEntranceButtonClicked(int type)
    {
        foreach (PKEntranceButton item in PKButtons)
        {
            item.IsSelected = false;
        }
        PKButtons[type].IsSelected = true;

        //刷新右侧界面
        UpdateRightContent(type);
    }

    /// <summary>
    /// 刷新右侧的界面
    /// </summary>
    /// <param name="roomIndex"></param>
    private void UpdateRightContent(int roomIndex) {
        // Out-of-range indexes, such as any index after SetData got empty data, leave the right
        // side and _SelectedConfig unchanged.
        if (roomIndex < 0 || roomIndex >= SourceData.Count) {
            return;
        }
        _SelectedConfig = SourceData[roomIndex];

        // Index 0 of each text list shows the 2-player config and index 1 the 4-player one. A match
        // the room lacks shows empty texts; a set one must hold at least one reward.
        EnterFeeTexts[0].text = _SelectedConfig.Player2 == null ? string.Empty : string.Format(Word.PKCompetitiveFee, Utility.ConvertNumber2String(_SelectedConfig.Player2.gold));
        EnterFeeTexts[1].text = _SelectedConfig.Player4 == null ? string.Empty : string.Format(Word.PKCompetitiveFee, Utility.ConvertNumber2String(_SelectedConfig.Player4.gold));

        RewardTexts[0].text = _SelectedConfig.Player2 == null ? string.Empty : string.Format(Word.PKCompetitiveReward, Utility.ConvertNumber2String(_SelectedConfig.Player2.reward[0].count));
        RewardTexts[1].text = _SelectedConfig.Player4 == null ? string.Empty : string.Format(Word.PKCompetitiveReward, Utility.ConvertNumber2String(_SelectedConfig.Player4.reward[0].count));

        OpenTimeTexts[0].text = _SelectedConfig.Player2 == null ? string.Empty : Utility.GetOpenTime(_SelectedConfig.Player2.openTime);
        OpenTimeTexts[1].text = _SelectedConfig.Player4 == null ? string.Empty : Utility.GetOpenTime(_SelectedConfig.Player4.openTime);
    }

    public void SetData(List<S_PVPTabConfigItem> data) {
        BuildSourceData(data);
    }

    /// <summary>
    /// 将原始数据装换为本界面可以使用的数据结构
    /// </summary>
    /// <param name="data"></param>
    private void BuildSourceData(List<S_PVPTabConfigItem> data)
    {
        // Cleared first, so null or empty data leaves no rooms at all and no room gets selected.
        SourceData.Clear();
        if (data == null || data.Count == 0) {
            return;
        }
        for (int i = MinRoomID; i <= MaxRoomID; i++)
        {
            S_PKEntranceItem temp = new S_PKEntranceItem();
            temp.Room = i;
            // Configs whose room is outside 1 to 4, or whose count is neither 2 nor 4, are
            // ignored. If two configs share a room and count, the later one wins.
            foreach (S_PVPTabConfigItem item in data)
            {
                if (item.room == i)
                {
                    if (item.count == 2)
                    {
                        temp.Player2 = item;
                    }
                    else if (item.count == 4) {
                        temp.Player4 = item;
                    }
                }
            }
            SourceData.Add(temp);
        }
        // Selects room 1 once the data is rebuilt.
        OnPKEntranceButtonClicked(0);
    }

    /// <summary>
    /// 进入竞技场
    /// </summary>
    /// <param name="type"></param>
    public void OnJoinInButtonClick(int type) {
        // A type of 0 picks the 2-player config. Any other value picks the 4-player config.
        S_PVPTabConfigItem config = type == 0 ? _SelectedConfig.Player2 : _SelectedConfig.Player4;
        // A match the selected room lacks can't be joined.
        if (config == null) {
            return;
        }
        //财富或者星级达不到的条件

        if (Global.Instance.PlayerInfo.money < config.gold){
            MessageBox.ShowDialog(Word.TooPoorOnGold, MessageBox.StyleEnum.OK, null);
            return;
        }

        // A VIP level of at least 1 is required for every room.
        if (Global.Instance.PlayerInfo.vip_level < 1) {
            MessageBox.ShowDialog(Word.VIP_TOO_LOW, MessageBox.StyleEnum.OK, null);
            return;
        }

        // 时间达不到的条件
        if (config.openTime != null && config.openTime.Count != 0) {
            S_PVPTime time = config.openTime[0];
            if (time != null) {
                if (Utility.CheckInTime(time.start.hour, time.start.min, time.end.hour, time.end.min) == false) {
                    MessageBox.ShowDialog(Word.PVPCurrentTimeIsNotSuite, MessageBox.StyleEnum.OK, null);
                    return;
                }
            }
        }

        // The chosen config is stored globally before the scene switch.
        Global.Instance.SelectedPVPConfig = config;
        SceneControler.Go2GameLoading();

        //上报玩家操作行为
        if (config.count == 2)
        {
            Utility.ReportPlayerBehavior(29, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
        }
        else if (config.count == 4) {
            Utility.ReportPlayerBehavior(30, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
        }

        //播放战斗前的默认背景音乐．
        SoundControler.Instance.PlaySound(SoundTypeEnum.Main);
    }

    /// <summary>
    /// 规则按钮被点击了
    /// </summary>
    public void OnRuleButtonClicked()
    {
        // The rule dialog's Parent is set to this dialog type, and this dialog closes while the
        // rules are shown.
        Transform prefab = DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.PKRule);
        prefab.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.PKEntrance;
        Close();
    }

    /// <summary>
    /// 关闭按钮被点击了
    /// </summary>
    public void OnCloseButtonClick() {
        // Sets the default music back before closing, replacing the sign-up music.
        SoundControler.Instance.PlaySound(SoundTypeEnum.Main);
        Close();
    }
}
