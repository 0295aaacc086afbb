/*
 * Plays a lucky draw. SetData stores the tier number and its reward list, and a click on one of
 * the EegItems sends the draw request. The server reply starts a coroutine that places the
 * animation over the clicked item, shows the reward that was won, updates money and jewels, and
 * closes the dialog. CanClick is set on creation and cleared after the first click, so one request
 * is sent per opening.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

public class RechargeLuckyDrawAnimation : DialogBase
{
    public List<Transform> EegItems;
    public GameObject AnimationPrefab;

    private int _selectedID;
    private List<S_LuckyDrawRewardItem> _rewardInfo;
    private int _CurrentFitType;

    private GameObject _animationInstance;
    private bool CanClick;
    public void SetData(int id, List<S_LuckyDrawRewardItem> rewardInfo)
    {
        _CurrentFitType = id;
        _rewardInfo = rewardInfo;
    }

    public void OnItemClicked(int id)
    {
        if (!CanClick)
            return;

        // DisplayAnimation later reads _selectedID to position the effect, so it must be stored
        // before the request goes out.
        _selectedID = id;
        StartLuckyDrawInfo(_CurrentFitType);

        CanClick = false;
    }

    protected override void OnCreate()
    {
        CanClick = true;
    }

    protected override void OnDispose()
    {
        // Makes every EegItem visible again, since the draw hides the chosen one.
        Destroy(_animationInstance);

        foreach (Transform item in EegItems)
        {
            item.gameObject.SetActive(true);
        }

        CanClick = false;
    }
    //服务器返回消息
    protected override void onUsePaidLuckDraw(SimpleJson.JsonObject json)
    {
        Debug.Log(json.ToString());
        S_RechargeLuckyDrawResultInfo info = JsonConvert.DeserializeObject<S_RechargeLuckyDrawResultInfo>(json.ToString());
        StartCoroutine(DisplayAnimation(info));
    }

    /// <summary>
    /// 开场皇冠运行动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator DisplayAnimation(S_RechargeLuckyDrawResultInfo info)
    {
        _animationInstance = Instantiate(AnimationPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        _animationInstance.transform.SetParent(transform);
        _animationInstance.transform.localScale = Vector3.one;
        _animationInstance.transform.position = EegItems[_selectedID].position;

        EegItems[_selectedID].gameObject.SetActive(false);

        yield return new WaitForSeconds(2.0f);

        // info.index picks which of the stored rewards was won, so it must be a valid index into
        // the list passed to SetData.
        ShowRewardAnimation(_rewardInfo[info.index],info);

        yield return new WaitForSeconds(2.0f);

        // After the second two-second pause, the server's money and jewel totals are applied and a
        // bag change is raised; the dialog then closes itself.
        Global.Instance.PlayerInfo.money = info.money;
        Global.Instance.PlayerInfo.jewel = info.jewel;
        Global.Instance.OnBagInfoChanged();

        DialogFactory.Instance.DeSpwan(transform);

    }

    private void ShowRewardAnimation(S_LuckyDrawRewardItem info, S_RechargeLuckyDrawResultInfo reward)
    {
        List<DropItem> items = new List<DropItem>();
        // Type 0 marks a currency: id 1 maps to the gold drop ID and id 0 to the diamond drop ID.
        // Any other reward passes its own id through.
        if (info.type == 0 && info.id == 1)
        {
            items.Add(new DropItem() { id = ConfigManager.GameConfig.GoldDropID, count = info.count });
        }
        else if (info.type == 0 && info.id == 0)
        {
            items.Add(new DropItem() { id = ConfigManager.GameConfig.DiamondDropID, count = info.count });
        }
        else
        {
            items.Add(new DropItem() { id = info.id, count = info.count });
        }

        GameObject canvasAsset = Resources.Load("UI/RewardCanvas") as GameObject;

        GameObject newCanvas = Instantiate(canvasAsset, Vector3.zero, Quaternion.identity);

        // The callback given to the reward canvas writes the same balances and raises
        // OnPlayerInfoChanged.
        newCanvas.GetComponent<RewardCanvas>().SetData(items, () =>
        {
            Global.Instance.PlayerInfo.money = reward.money;
            Global.Instance.PlayerInfo.jewel = reward.jewel;
            Global.Instance.OnPlayerInfoChanged();
        });
    }

    public void OnCloseButtonClicked()
    {
        DialogFactory.Instance.DeSpwan(transform);
    }
}
