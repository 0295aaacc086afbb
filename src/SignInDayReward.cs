/*
 * Renders one day of the weekly sign-in strip. SetData reads the page's bit masks to decide
 * whether this day is today, already claimed or missed, toggles the matching marks, mask and box
 * effect, then builds a reward list (gold, then jewel, then items) and shows at most its first two
 * entries. Dispose only clears the missed mark.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SignInDayReward : MonoBehaviour
{
    public SignInDayEnum WhichDay;

    public Image Background;
    public Image Pickup;
    public Image Unpickup;
    public List<Image> RewardProps;
    public List<Text> RewardText;

    public Material GrayMaterial;

    private bool _isHighLight;

    public GameObject MaskBoard;

    public GameObject BoxEffect;

    public List<Text> RewardName;

    private bool _hasReceiveReward;

    private bool _isMiss;

    public bool IsHighLight
    {
        get { return _isHighLight; }
        set
        {
            _isHighLight = value;
            Pickup.gameObject.SetActive(_isHighLight);
        }
    }

    /// <summary>
    /// Drives the same Pickup object as IsHighLight, and SetData assigns it second, so Pickup ends
    /// up following the claimed state.
    /// </summary>
    private bool HasReceiveReward
    {
        get { return _hasReceiveReward; }
        set
        {
            _hasReceiveReward = value;
            Pickup.gameObject.SetActive(value);
        }
    }

    private bool IsMiss
    {
        get { return _isMiss; }
        set
        {
            _isMiss = value;
            Unpickup.gameObject.SetActive(value);
        }
    }

    public void Dispose()
    {
        this.IsMiss = false;
    }

    public void SetData(S_SignInWeeklyRewardItem info, S_SignInPageInfo pageInfo)
    {
        // WhichDay is compared as a single bit: weekDate 2 gives curDate 4, so the day valued 4 is
        // today and lower-valued days lie in the past.
        int curDate = 1 << pageInfo.weekDate;
        IsHighLight = curDate == (int)this.WhichDay ? true : false;
        // A day is claimed when its bit is set in rewardCount; rewardCount 5, for example, marks
        // the days valued 1 and 4.
        HasReceiveReward = ((pageInfo.rewardCount & (int)this.WhichDay) != 0);
        // Missed means earlier than today and unclaimed.
        IsMiss = !HasReceiveReward && ((int)this.WhichDay < curDate);
        MaskBoard.SetActive(HasReceiveReward || IsMiss);
        BoxEffect.SetActive(IsHighLight && !(HasReceiveReward || IsMiss));

        List<DropItem> list = new List<DropItem>();
        if (info.reward.gold > 0)
        {
            list.Add(new DropItem() { id = 1000, count = (int)info.reward.gold });
        }
        if (info.reward.jewel > 0)
        {
            list.Add(new DropItem() { id = 1001, count = (int)info.reward.jewel });
        }
        if (info.reward.items != null && info.reward.items.Count > 0)
        {
            list.AddRange(info.reward.items);
        }

        // Only two reward slots exist, so entries past index 1 are ignored; RewardProps,
        // RewardText and RewardName need two elements each.
        for (int i = 0; i < list.Count; i++)
        {
            if (i >= 2)
            {
                break;
            }
            RewardProps[i].sprite = ResourcesManager.LoadPropsSprite(list[i].id);
            if (list[i].id == ConfigManager.GameConfig.TelephoneFare)
            {
                RewardProps[i].GetComponent<RectTransform>().sizeDelta = new Vector2(80, 55);
                RewardText[i].text = Utility.ConvertTelephoneFare2String(list[i].count);
            }
            else
            {
                RewardProps[i].GetComponent<RectTransform>().sizeDelta = new Vector2(54, 54);
                RewardText[i].text = string.Format("X{0}", Utility.ConvertNumber2String(list[i].count));
            }


            RewardName[i].text = ConfigManager.GameConfig.RewardNameMap[list[i].id];
        }
    }
}
