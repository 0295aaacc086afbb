/*
 * Fills one row of a scrolling list with a role's avatar, nickname, formatted money and VIP level
 * when given an S_BullFightRoleInfo; any other object leaves the row unchanged.
 */
using EnhancedUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 上庄列表item
/// </summary>
public class BankListItem : ListItemBase
{
    public Image HeaderImage;
    public Text NickNameText;
    public Text GoldText;
    S_BullFightRoleInfo RoleInfo;
    public Sprite PlaceHolder;

    public GameObject VIPBackground;
    public Text VIP;

    public override void SetData(object objectData)
    {
        this.RoleInfo = objectData as S_BullFightRoleInfo;
        if (RoleInfo != null)
        {
            //重置头像
            this.HeaderImage.sprite = PlaceHolder;
            if (RoleInfo != null)
            {
                // The avatar is reset to PlaceHolder first. The callback accepts a finished
                // download only if its URL still matches RoleInfo.avatar, so a row reused for
                // another role does not show a late, stale image.
                AsyncImageDownload.CreateSingleton().SetAsyncImage(this.RoleInfo.avatar, HeaderImage,
                    (string url) =>
                    {
                        return RoleInfo != null && url == RoleInfo.avatar;
                    },
                    true);
            }
            NickNameText.text = this.RoleInfo.nickName;
            GoldText.text = BullFightUtility.ConvertNumber2String(RoleInfo.money);
            VIPBackground.SetActive(RoleInfo.vip > 0);
            this.VIP.text = RoleInfo.vip.ToString();
        }
    }
}
