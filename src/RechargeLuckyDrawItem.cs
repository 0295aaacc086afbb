/*
 * Shows one lucky-draw reward by choosing a name and an icon from its type and id, and formatting
 * its count.
 */
using UnityEngine;
using UnityEngine.UI;

public class RechargeLuckyDrawItem : MonoBehaviour
{
    public Image SnapShotImage;
    public Text NameText;
    public Text CountText;

    public void SetData(S_LuckyDrawRewardItem rewardItem)
    {
        // Type 0 with id 0 is diamond and type 0 with id 1 is gold, each with a fixed icon path.
        // Type 1 loads the icon named by its id. Any other combination leaves the name and icon as
        // they were.
        if (rewardItem.type == 0 && rewardItem.id == 0)
        {
            NameText.text = Word.DiamonName;
            SnapShotImage.sprite = Resources.Load<Sprite>("Props/1001"); ;
        }
        else if (rewardItem.type == 0 && rewardItem.id == 1)
        {
            NameText.text = Word.GoldName;
            SnapShotImage.sprite = Resources.Load<Sprite>("Props/1000"); ;
        }
        else if (rewardItem.type == 1)
        {
            NameText.text = Word.GetLuckDrawRewardName(rewardItem.id);
            SnapShotImage.sprite = Resources.Load<Sprite>(string.Format("Props/{0}", rewardItem.id));
        }
        // Telephone-fare rewards use their own count format; they are matched by id alone,
        // whatever their type.
        if (rewardItem.id == ConfigManager.GameConfig.TelephoneFare)
        {
            CountText.text = Utility.ConvertTelephoneFare2String(rewardItem.count);
        }
        else
        {
            CountText.text = Utility.ConvertNumber2String(rewardItem.count);
        }
    }
}
