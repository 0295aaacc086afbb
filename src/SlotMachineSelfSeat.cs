using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The local player's slot-machine panel (SlotMachineControl.SelfSeat).
/// Shows the player's nickname, avatar and money, and switches the chip that picks the bet size.
/// The first chip is selected until the player picks another.
/// </summary>
public class SlotMachineSelfSeat : BetSwitch
{
    public Text NickNameText;
    public Image AvatarImage;
    public Sprite AvatarPlaceHolder;
    public Text GoldText;
    public Text PopupNumberText;

    public string NickName
    {
        set { NickNameText.text = value; }
    }

    public string Avatar
    {
        set
        {
            AvatarImage.sprite = AvatarPlaceHolder;
            if (!string.IsNullOrEmpty(value))
            {
                AsyncImageDownload.CreateSingleton().SetAsyncImage(value, AvatarImage, null, true);
            }
        }
    }

    private long _money;
    public long Money
    {
        get { return _money; }
        set
        {
            _money = value;
            GoldText.text = Utility.ConvertNumber2String(value);
        }
    }

    /// <summary>
    /// Shows "+n" or "-n" for two seconds; a zero change shows nothing.
    /// </summary>
    public void ShowPopupNumber(long modify)
    {
        if (modify == 0)
        {
            return;
        }
        PopupNumberText.text = string.Format(modify > 0 ? "+{0}" : "-{0}", Utility.ConvertNumber2String(modify > 0 ? modify : -modify));
        PopupNumberText.gameObject.SetActive(true);
        LeanTween.cancel(PopupNumberText.gameObject);
        LeanTween.delayedCall(PopupNumberText.gameObject, 2f, () => { PopupNumberText.gameObject.SetActive(false); });
    }
}
