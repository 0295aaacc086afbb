/*
 * Shows one milestone reward for consecutive sign-in days. SetData makes the slot clickable and
 * animated only when the streak has reached DayNumber and the WhichDay bit is not yet set in
 * nextRewardCount. It shows the claimed flag once that bit is set and resolves the displayed item
 * from the server type and id.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 每日签到的奖励过程 
/// </summary>
public class SingnInContinueReward : MonoBehaviour
{
    /// <summary>
    /// 道具图片
    /// </summary>
    public Image PropImage;

    /// <summary>
    /// 道具数量
    /// </summary>
    public Text AmountText;

    /// <summary>
    /// 签到成功的标志
    /// </summary>
    public Image AlreadyFlag;

    /// <summary>
    /// 第几天，用于标识是否已签到
    /// </summary>
    public ContinueDayEnum WhichDay;

    /// <summary>
    /// 第几天
    /// </summary>
    public int DayNumber;

    public Animator JumpAnimator;

    /// <summary>
    /// 倒数几天
    /// </summary>
    public GameObject GetDayNum;


    public void SetData(S_SignInDayReardInfo info, S_SignInPageInfo pageInfo)
    {
        bool hasReceiveReward = (pageInfo.nextRewardCount & (int)WhichDay) != 0;
        // For example DayNumber 3 with dateCount 2 keeps the slot disabled and shows the countdown
        // object.
        bool hasEnableReward = (pageInfo.dateCount >= DayNumber);
        bool enable = !hasReceiveReward && hasEnableReward;

        //签到天数改变则 倒数图标发生改变
        GetDayNum.SetActive(!hasEnableReward);

        GetComponent<Button>().enabled = enable;
        JumpAnimator.enabled = enable;
        AlreadyFlag.gameObject.SetActive(hasReceiveReward);

        DropItem dropItem = new DropItem();
        // Type 0 is a currency: itemId 1 maps to display id 1000 and any other value to 1001,
        // while other types use itemId directly.
        if (info.type == 0)
        {
            if (info.itemId == 1)
            {
                dropItem.id = 1000;
            }
            else
            {
                dropItem.id = 1001;
            }
        }
        else
        {
            dropItem.id = info.itemId;
        }
        dropItem.count = info.itemCount;
        PropImage.sprite = ResourcesManager.LoadPropsSprite(dropItem.id);
        //话费
        if (dropItem.id == ConfigManager.GameConfig.TelephoneFare)
        {
            // The telephone-fare icon is drawn wider than the square 40 by 40 used for other
            // items.
            PropImage.GetComponent<RectTransform>().sizeDelta = new Vector2(56, 40);
            AmountText.text = Utility.ConvertTelephoneFare2String(dropItem.count);
        }
        else
        {
            PropImage.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 40);
            AmountText.text = string.Format("X{0}", Utility.ConvertNumber2String(dropItem.count));
        }
    }
}
