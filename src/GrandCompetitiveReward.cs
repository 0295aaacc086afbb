/*
 * Lists personal ranking rewards and handles claiming one. OnCreate requests the list, and
 * onGetRankFishRewardList fills the scroller from the "rankRewardList" array. onGetRankFishReward
 * turns a claim response into drop items, shows them on a RewardCanvas and requests the list
 * again, so claimed rows update.
 */
using UnityEngine;
using EnhancedUI;
using Newtonsoft.Json;
using SimpleJson;
using System.Collections.Generic;

public class GrandCompetitiveReward : DialogBase 
{
    public EnhancedScroller ListBox;
    private List<S_GrandCompetitiveRewardItem> _rewards;
    private const float ItemHeight = 90f;

    protected override void OnCreate()
    {
        GetPersonalRankRewardList();
    }

    protected override void onGetRankFishRewardList(JsonObject json)
    {
        Debug.Log(json.ToString());
        _rewards = JsonConvert.DeserializeObject<List<S_GrandCompetitiveRewardItem>>(json["rankRewardList"].ToString());

        ListBox.Refresh(_rewards.ToObjects(), ItemHeight);
    }

    protected override void OnDispose()
    {
        ListBox.Reset();
    }

    protected override void onGetRankFishReward(JsonObject json)
    {
        Debug.Log(json.ToString());
        S_GrandCompetitiveRewardInfo info = JsonConvert.DeserializeObject<S_GrandCompetitiveRewardInfo>(json.ToString());

        List<DropItem> rewardDropList = new List<DropItem>();
        // Zero gold or jewel amounts add no drop; gold is cast to int for the drop count.
        if (info.rewardInfo.gold != 0)
        {
            rewardDropList.Add(new DropItem
            {
                id = ConfigManager.GameConfig.GoldDropID,
                count = (int)info.rewardInfo.gold
            });

        }
        if (info.rewardInfo.jewel != 0)
        {
            rewardDropList.Add(new DropItem
            {
                id = ConfigManager.GameConfig.DiamondDropID,
                count = info.rewardInfo.jewel
            });

        }
        if (info.rewardInfo.items != null)
        {
            rewardDropList.AddRange(info.rewardInfo.items);
        }
        // The reward canvas is loaded from Resources at "UI/RewardCanvas", and a new instance is
        // made for each claim.
        GameObject rewardPrefab = Resources.Load("UI/RewardCanvas") as GameObject;
        GameObject rewardObjInstance = Instantiate(rewardPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        // Player money and jewels are set to the totals from the response only inside this
        // callback, after which OnPlayerInfoChanged is called.
        rewardObjInstance.GetComponent<RewardCanvas>().SetData(rewardDropList, () =>
        {
            Global.Instance.PlayerInfo.money = info.money;
            Global.Instance.PlayerInfo.jewel = info.jewel;
            Global.Instance.OnPlayerInfoChanged();
        });

        // The list is requested again at once so the claimed entry's new status is shown.
        GetPersonalRankRewardList();
    }
}
