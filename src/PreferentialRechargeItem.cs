/*
 * Renders one discount recharge slide: background, title, prices, a gold picture and one
 * attachment per reward. Slides at even indexes use the first background, the blue title and font,
 * and the normal attachment prefab. Odd indexes use the second background, the red title and font,
 * and the high prefab. Rewards with ids 233 through 236 are grouped into a single attachment. The
 * background sprite is built from a TextAsset, and Dispose destroys its texture before a new fill
 * and when the object is destroyed. The pay button forwards this slide's data to the parent
 * PreferentialRecharge.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using EnhancedUI;

using Object = UnityEngine.Object;

public class PreferentialRechargeItem : MonoBehaviour
{
    #region 控件
    public Image BackgroundImage;
    public TextAsset BackSprite1Asset;
    public TextAsset BackSprite2Asset;

    public Transform AttachmentParent;
    public GameObject AttachmentPrefab;
    public GameObject AttachmentHighPrefab;
    public Text TitleText;
    public Font BlueRechargeFont;
    public Font RedRechargeFont;
    public Image TitleImage;
    public Sprite BlueTitleImage;
    public Sprite RedTitleImage;
    public Text OriginalPriceText;
    public Text PresentPriceText;
    public Image GoldSnapShotImage;
    public List<Sprite> GoldSnapShots; //索引0:6000,索引1:21000超值
    public Text GoldCountText;
    #endregion

    private S_DiscountPayArrayItem _data;

    /// <summary>
    /// Remembers the sprite this item built, so Dispose only destroys that texture.
    /// </summary>
    private Sprite _createdSprite;

    #region SetTextAttrContent SetImageContent
    public void SetData(S_DiscountPayArrayItem data,int index) {
        // Frees the texture built by the previous call before a new one is made.
        Dispose();
        _data = data;
        // For example, index 3 is odd and takes BackSprite2Asset.
        _createdSprite = index % 2 == 0 ? Utility.ConvertWebp2Sprite(BackSprite1Asset, 100f) : Utility.ConvertWebp2Sprite(BackSprite2Asset, 100f);
        BackgroundImage.sprite = _createdSprite;
        TitleImage.sprite = (index) % 2 == 0 ? BlueTitleImage : RedTitleImage;
        TitleText.font = (index) % 2 == 0 ? BlueRechargeFont : RedRechargeFont;
        TitleText.text = data.payAmount.ToString();

        //缩放标题
        TitleText.transform.localScale = data.payAmount > 99 ? new Vector3(0.75f, 0.75f, 0.75f) : Vector3.one;
        PresentPriceText.text = string.Format(Word.PresentPriceLimit, data.payAmount);
        OriginalPriceText.text = data.content;

        List<DropItem> allItem = new List<DropItem>();
        // Gold shows only as the picture and text below, not as an attachment. When it is zero
        // those two keep whatever they showed before.
        if (data.goldAmount != 0) {

            //金币类型
            if (data.payAmount == 3 || data.payAmount == 12 || data.payAmount == 30)
            {
                GoldSnapShotImage.sprite = GoldSnapShots[0];
            }
            else if (data.payAmount == 88 || data.payAmount == 168)
            {
                GoldSnapShotImage.sprite = GoldSnapShots[1];
            }
            else {
                GoldSnapShotImage.sprite = GoldSnapShots[2];
            }


            
            GoldCountText.text = string.Format(Word.GoodGold, Utility.ConvertNumber2String(data.goldAmount));
        }
        if (data.jewelAmount != 0) {
            // Jewels become one reward under the configured diamond drop id.
            allItem.Add(new DropItem { id = ConfigManager.GameConfig.DiamondDropID, count = (int)data.jewelAmount });
        }
        if (data.items != null) {
            allItem.AddRange(data.items);
        }

        //过滤礼物
       List<DropItem> gitfs = new List<DropItem>();
       // Ids 233 to 236 inclusive are collected first and removed in a second loop, since the list
       // can't change while foreach walks it.
       foreach (DropItem item in allItem) {
           if (item.id <= 236 && item.id >= 233) {
               gitfs.Add(item);
           }
       }
        foreach (DropItem item in gitfs) {
            allItem.Remove(item);
        }

        // Picks the prefab by index parity: even indexes use AttachmentPrefab, odd ones
        // AttachmentHighPrefab.
        GameObject prefab = (index) % 2 == 0 ? AttachmentPrefab : AttachmentHighPrefab;
        foreach (DropItem item in allItem)
        {
            GameObject go = Instantiate(prefab, AttachmentParent, false) as GameObject;
            if (go != null)
            {
                go.GetComponent<Attachment>().SetData(item.id, item.count,true, string.Empty);
            }
        }

       // All collected items share one attachment under the client crystal id, titled with
       // CrystalStoneGift.
       if (gitfs.Count > 0) {
           string giftTitle = Word.CrystalStoneGift;
           GameObject go = Instantiate(prefab, AttachmentParent, false) as GameObject;
           if (go != null) {
               go.GetComponent<Attachment>().SetData(ConfigManager.GameConfig.ClientCrystalID, giftTitle, gitfs, false, string.Empty);
           }
       }
    }

    #endregion
    public void OnPayButtonClicked() {
        PreferentialRecharge component = VisualTreeHelper.FindParent<PreferentialRecharge>(transform);
        if (component != null)
        {
            component.OnPayButtonClick(_data);
        }
    }

    private void OnDestroy()
    {
        Dispose();
    }

    private void Dispose() {
        try
        {
            // Destroys the texture of the background sprite that SetData built, never the one set
            // in the scene. This runs both before reuse and on destroy, and errors are only logged.
            if (BackgroundImage != null && BackgroundImage.sprite != null && BackgroundImage.sprite == _createdSprite && BackgroundImage.sprite.texture != null)
            {
                DestroyImmediate(BackgroundImage.sprite.texture, true);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
}
