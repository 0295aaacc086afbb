/*
 * Fills one reward card's name, icon and amount from a reward record.
 */
using UnityEngine;
using UnityEngine.UI;

public class LuckyDrawItem : MonoBehaviour
{
    public Text Name;
    public Text Number;
    public Image Icon;

    public void Refresh(S_LuckyDrawRewardItem rewardItem)
    {
        // Type 0 with id 0 or 1 gets a fixed name and sprite, and type 1 gets a name and Props
        // sprite by id; any other combination leaves the name and icon unchanged.
        if(rewardItem.type == 0 && rewardItem.id == 0)
        {
            Name.text = Word.DiamonName;
            Icon.sprite = Resources.Load<Sprite>("Props/1001");
        }
        else if (rewardItem.type == 0 && rewardItem.id == 1)
        {
            Name.text = Word.GoldName;
            Icon.sprite = Resources.Load<Sprite>("Props/1000");
        }
        else if(rewardItem.type == 1)
        {
            Name.text = Word.GetLuckDrawRewardName(rewardItem.id);
            Icon.sprite = Resources.Load<Sprite>(string.Format("Props/{0}", rewardItem.id));
        }
        // Id 16 is formatted as a telephone fare whatever its type.
        if(rewardItem.id == 16)
        {
            Number.text = Utility.ConvertTelephoneFare2String((int)rewardItem.count);
        }
        else
        {
            Number.text = rewardItem.count.ToString();
        }
    }
}
