/*
 * Next-day gift dialog. On create it requests the gift page. The reply fills up to four reward
 * slots and either offers claiming or shows a countdown to the reward time. The one action button
 * claims when claiming is allowed and otherwise closes the dialog. After a claim, the reward
 * canvas callback applies money, jewels and the tomorrow flag. The dialog then either closes, when
 * the reply says the series ended, or redraws itself for the next gift with claiming turned off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;


public class TomorrowGift : DialogBase
{
    public Transform GiftParent;
    public GameObject AttachmentPrefab;
    public Text LeftTimeText;
    public Text ActionImage;
    public Sprite KnownSprite;
    public Sprite GetSprite;
    private const int MaxGiftCount = 4;
    public GameObject TimeBackground;
    private Coroutine _countDownCoroutine;
    private S_TommowGiftPageInfo _info;

    protected override void OnCreate()
    {
        IsShowCrazyLoading = true;
        GetTommowGiftPage();
    }

    protected override void OnDispose()
    {
        // Stopping the countdown keeps it from writing to LeftTimeText after disposal.
        ClearAllChild();
        if (_countDownCoroutine != null)
        {
            StopCoroutine(_countDownCoroutine);
            _countDownCoroutine = null;
        }
    }

    private void ClearAllChild()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and every child is visited.
        for (int i = 0; i < GiftParent.childCount; i++)
        {
            Destroy(GiftParent.GetChild(i).gameObject);
        }
    }

    protected override void onPlayerTomorrowPage(JsonObject json)
    {
        Debug.Log(json);
        _info = JsonConvert.DeserializeObject<S_TommowGiftPageInfo>(json.ToString());
        UpdatePage(_info);
        IsShowCrazyLoading = false;
    }

    private void UpdatePage(S_TommowGiftPageInfo info)
    {
        // Old slots are cleared first so repeated updates do not stack slots.
        ClearAllChild();
        List<DropItem> lstItems = new List<DropItem>();
        if(info.rewardInfo.gold!=0)
        {
            lstItems.Add(new DropItem() { id = ConfigManager.GameConfig.GoldDropID, count = (int)info.rewardInfo.gold });
        }
        if(info.rewardInfo.jewel!=0)
        {
            lstItems.Add(new DropItem() { id = ConfigManager.GameConfig.DiamondDropID, count = info.rewardInfo.jewel });
        }
        if(info.rewardInfo.items!=null)
        {
            lstItems.AddRange(info.rewardInfo.items);
        }
        // Order is gold, jewels, then items, and only the first four get a slot: gold, jewels and
        // three items shows gold, jewels and two items.
        for (int i = 0; i < lstItems.Count; i++)
        {
            if (i >= MaxGiftCount)
            {
                break;
            }
            GameObject obj = GameObject.Instantiate(AttachmentPrefab, GiftParent, false);
            obj.GetComponent<Attachment>().SetData(lstItems[i].id,lstItems[i].count);
        }
        if (info.canReward)
        {
            TimeBackground.SetActive(false);
            ActionImage.text = "领取奖励";
        }
        else
        {
            TimeBackground.SetActive(true);
            // rewardTime goes through Utility.ConvertIntDateTime and is compared with local
            // DateTime.Now. Any running countdown is stopped first so only one coroutine writes
            // the label.
            DateTime taregt = Utility.ConvertIntDateTime(info.rewardTime);
            DateTime currentTime = DateTime.Now;
            TimeSpan timeGap = taregt - currentTime;
            if (_countDownCoroutine != null)
            {
                StopCoroutine(_countDownCoroutine);
                _countDownCoroutine = null;
            }
            _countDownCoroutine = StartCoroutine(CountDown(timeGap.TotalSeconds));
            ActionImage.text = "我知道了";
        }
    }

    public void OnKnownButtonClicked()
    {
        // _info is set only by a page reply or a claim reply, so this relies on one having
        // arrived.
        if (_info.canReward)
        {
            GetTommowGift();
            Utility.ReportPlayerBehaviorNew(68, Global.Instance.PlayerInfo);
        }
        else
        {
            Close();
        }
    }

    protected override void onGetPlayerTomorrowReward(JsonObject json)
    {
        Debug.Log(json);
        S_TommowRewardInfo info = JsonConvert.DeserializeObject<S_TommowRewardInfo>(json.ToString());
        List<DropItem> lstItems = new List<DropItem>();
        if (info.lootInfo.gold != 0)
        {
            lstItems.Add(new DropItem() { id = ConfigManager.GameConfig.GoldDropID, count = (int)info.lootInfo.gold });
        }
        if (info.lootInfo.jewel != 0)
        {
            lstItems.Add(new DropItem() { id = ConfigManager.GameConfig.DiamondDropID, count = info.lootInfo.jewel });
        }
        if (info.lootInfo.items != null)
        {
            lstItems.AddRange(info.lootInfo.items);
        }

        GameObject rewardPrefabs = Resources.Load("UI/RewardCanvas") as GameObject;
        GameObject canvas = GameObject.Instantiate(rewardPrefabs, Vector3.zero, Quaternion.identity) as GameObject;
        // The totals are applied when the canvas calls back, but the close or redraw below happens
        // at once.
        canvas.GetComponent<RewardCanvas>().SetData(lstItems, delegate {
            Global.Instance.PlayerInfo.money = info.money;
            Global.Instance.PlayerInfo.jewel = info.jewel;
            // The tomorrow flag becomes 0 once the series ends and 1 while more gifts remain.
            Global.Instance.PlayerInfo.tomorrow = info.end ? 0 : 1;
            Global.Instance.OnPlayerInfoChanged();

        });
        if (info.end)
        {
            Close();
        }
        else
        {
            // The claim reply carries the next gift's reward and time, so the page is rebuilt
            // locally with canReward false instead of being requested again.
            S_TommowGiftPageInfo newInfo = new S_TommowGiftPageInfo() { rewardInfo = info.rewardInfo, rewardTime = info.rewardTime, canReward = false };
            _info = newInfo;
            UpdatePage(newInfo);
        }
    }

    private IEnumerator CountDown(double totleSecond)
    {
        // Only Hours, Minutes and Seconds are shown, so whole days are not displayed: 90061
        // seconds (1 day 1:01:01) shows 01:01:01. Each tick lowers the total by one and waits one
        // scaled second.
        TimeSpan span = TimeSpan.FromSeconds(totleSecond);
        while (true)
        {
            LeftTimeText.text = string.Format("{0}:{1}:{2}", ModifyString(span.Hours), ModifyString(span.Minutes), ModifyString(span.Seconds));
            totleSecond--;
            span = TimeSpan.FromSeconds(totleSecond);
            yield return new WaitForSeconds(1f);
        }
    }

    private string ModifyString(int number)
    {
        // Pads single digits to two, e.g. 7 becomes "07".
        if(number<10)
        {
            return "0" + number.ToString();
        }
        return number.ToString();
    }
}
