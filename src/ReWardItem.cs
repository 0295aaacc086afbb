/*
 * Reward cell that picks an icon sprite from Resources by reward type and id, and formats the
 * count text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReWardItem : MonoBehaviour
{
    public Image RewardIcon;

    public Text RewardNumber;

    void Start()
    {
	
    }

    void Update()
    {
	
    }

    public void SetDate(S_LuckyDrawRewardItem info)
    {
        // Type 0 with id 0 or 1 loads a fixed icon, type 1 loads Props/<id>, and any other
        // combination keeps the current sprite.
        if (info.type == 0 && info.id == 0)
        {
            RewardIcon.sprite = Resources.Load<Sprite>("Props/1001");//现金
        }
        else if (info.type == 0 && info.id == 1)
        {
            RewardIcon.sprite = Resources.Load<Sprite>("Props/1000");//优惠
        }
        else if (info.type == 1)
        {
            RewardIcon.sprite = Resources.Load<Sprite>(string.Format("Props/{0}", info.id));
        }             

        // Id 16, of any type, is formatted with ConvertTelephoneFare2String; every other id uses
        // ConvertNumber2String.
        if (info.id == 16)
        {
            RewardNumber.text = Utility.ConvertTelephoneFare2String(info.count);
        }
        else
        {
            RewardNumber.text = Utility.ConvertNumber2String(info.count);
        }
    }
}
