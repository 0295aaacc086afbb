/*
 * Shows one bullet purchase option: its bullet count, price and VIP badge. When the option is not
 * enabled, a dark mask covers it and its button is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GrandCompetitiveShopBullet : MonoBehaviour
{
    public Text TitleText;
    public Text BullteCountText;
    public Text PriceText;
    public GameObject DarkMask;
    public Image VIPImage;

    public List<Sprite> VIPSprite;

    public GameObject Line;

    public void SetData(S_RankFishBuyInfo data, bool isEnable)
    {

        VIPImage.gameObject.SetActive(data.vip > 0);
        if (data.vip > 0 && data.vip < VIPSprite.Count)
        {
            // VIP level n uses sprite n - 1, so level 2 shows sprite 1. A level at or above the
            // list size leaves the badge visible with its previous sprite.
            VIPImage.sprite = VIPSprite[data.vip - 1];
        }
        else if (data.vip == 0)
        {
            VIPImage.gameObject.SetActive(false);
        }
        DarkMask.SetActive(isEnable == false);
        GetComponent<Button>().enabled = isEnable;
        PriceText.text = data.money == 0 ? Word.Free : Utility.ConvertNumber2String(data.money);
        Debug.Log(data.vip + ":::" + isEnable);
        // The line is shown only for an option that is both free and enabled.
        Line.SetActive(data.money == 0 && isEnable);

        BullteCountText.text = string.Format(Word.GrandCompetitiveBulletCount, data.count);
    }
}
