/*
 * Fills the banker profile popup from a role: it shows the placeholder avatar and then requests
 * the real avatar only when one is given, followed by the nickname, "ID:" with the uid, "VIP" with
 * the level and the formatted money. Closing hands the popup's transform back to the slot-machine
 * factory.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot-machine banker profile popup.
/// </summary>
public class SlotPlayerDetail : MonoBehaviour
{
    public Image Avatar;
    public Sprite PlaceHolderSprite;
    public Text NickNameText;
    public Text UIDText;
    public Text VIPText;
    public Text MoneyText;

    /// <summary>
    /// Null role leaves the popup unchanged.
    /// </summary>
    public void Show(S_BullFightRoleInfo role)
    {
        if (role == null)
        {
            return;
        }
        Avatar.sprite = PlaceHolderSprite;
        if (!string.IsNullOrEmpty(role.avatar))
        {
            AsyncImageDownload.CreateSingleton().SetAsyncImage(role.avatar, Avatar, null, true);
        }
        NickNameText.text = role.nickName;
        UIDText.text = string.Format("ID:{0}", role.uid);
        // Unlike the seat badge, VIP 0 still shows here as "VIP0".
        VIPText.text = string.Format("VIP{0}", role.vip);
        MoneyText.text = Utility.ConvertNumber2String(role.money);
    }

    public void OnCloseButtonClicked()
    {
        SlotMachineFactory.Instance.DeSpwan(transform);
    }
}
