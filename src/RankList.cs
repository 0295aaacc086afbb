/*
 * Shows the main leaderboard. On open it clears the header and list, requests ranking 0, and
 * reports a Rank behavior event. The callback fills the player's own row, puts the first-place
 * player in the header, and loads the rest into the scroller with one-based ranks.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class RankList : DialogBase {

    #region Unity Variable
    public Image Avatar;
    public Text NameText;
    public Text LevelText;
    public Text GoldText;
    public GameObject RankListItemPrefab;
    public RankListItem SelfRank;
    public EnhancedUI.EnhancedScroller ListBox;
    #endregion

    #region varible
    private const int FIRST_INDEX = 0;
    #endregion

    #region 事件

    protected override void OnCreate()
    {
        Clear();
        GetRankList(FIRST_INDEX);
        Loading.Show(false);
        Utility.ReportPlayerBehavior((int)GameConfig.EventType.Rank, Global.Instance.UID, Global.Instance.PlayerInfo.vip_level, (int)Global.Instance.PlayerInfo.energy, Global.Instance.PlayerInfo.level);
    }

    protected override void OnDispose()
    {

    }

    protected override void onGetRankList(SimpleJson.JsonObject json)
    {
        // 因为后台存储的排名都是从1开始的，然而服务器显示总是-1，因次这里做补正
        Loading.Hidden();
        // "process" becomes the cap used by RankListItem when the player's rank is 0.
        int rank = Convert.ToInt32(json["rank"].ToString()) ;
        Global.Instance.MaxRankNum = Convert.ToInt32(json["process"].ToString());

        S_RankListItem self = new S_RankListItem();
        self.Index = rank;
        self.nickName = Global.Instance.PlayerInfo.nickname;
        self.level = Global.Instance.PlayerInfo.level;
        self.score = (ulong)Global.Instance.PlayerInfo.money;
        SelfRank.SetData(self);

        if (json != null && json.ContainsKey("rankList"))
        {
            var rankList = JsonConvert.DeserializeObject<List<S_RankListItem>>(json["rankList"].ToString());
            // Ranks are shown one-based here, unlike GlobalRank's zero-based Index.
            for (int i = 0; i < rankList.Count; i++)
            {
                rankList[i].Index = i + 1;
            }
            //设置第一名
            var FirstItem = rankList[FIRST_INDEX];
            NameText.text = FirstItem.nickName;
            LevelText.text = FirstItem.level.ToString();
            GoldText.text = FirstItem.score.ToString();
            //加载头像
            AsyncImageDownload.CreateSingleton().SetAsyncImage(FirstItem.avatar, Avatar, null, true);
            //不用等待头像就可以构造列表
            ListBox.Reload(rankList.ToObjects<S_RankListItem>(),90,0);

        }
        
        
       

    
    }

    #endregion

    #region Unity OnclickEvent
    private void Dispose()
    {
        base.Dispose();

        ListBox.Reset();

        GetComponent<DialogOpenAnimation>().End();
    }

    public void Clear()
    {
        ListBox.Reset();
        Avatar.sprite = null;
        NameText.text = string.Empty;
        LevelText.text = string.Empty;
        GoldText.text = string.Empty;
    }

    /// <summary>
    /// The reward dialog's Parent is set to RankList, so that dialog knows which dialog it was
    /// opened from.
    /// </summary>
    public void ShowRankReward() {
      var obj =  DialogFactory.Instance.Spwan(DialogFactory.PrefabTypeEnum.RankReward);
      this.Close();
      obj.GetComponent<DialogBase>().Parent = DialogFactory.PrefabTypeEnum.RankList;
    }
    #endregion

    #region private
    #endregion
}
