using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The local player's slot-machine panel (SlotMachineControl.SelfSeat).
/// Shows the player's nickname, avatar and money, and holds the chip buttons that pick the bet
/// size. The first chip is selected until the player picks another.
/// </summary>
public class SlotMachineSelfSeat : MonoBehaviour
{
    /// <summary>
    /// Bet size of each chip; indexes match ChipButtons.
    /// </summary>
    public static readonly List<long> ChipMoneys = new List<long> { 1000, 10000, 100000, 500000, 1000000 };

    public Text NickNameText;
    public Image AvatarImage;
    public Sprite AvatarPlaceHolder;
    public Text GoldText;
    public Text PopupNumberText;
    public List<SlotMachineChipButton> ChipButtons = new List<SlotMachineChipButton>();

    private int _selectedIndex = 0;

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

    public long CurrentBetLevelMoney
    {
        get { return (_selectedIndex >= 0 && _selectedIndex < ChipMoneys.Count) ? ChipMoneys[_selectedIndex] : 0; }
    }

    public void OnChipButtonClicked(int index)
    {
        SoundControler.Instance.PlaySound(SoundTypeEnum.Click);
        _selectedIndex = index;
        for (int i = 0; i < ChipButtons.Count; i++)
        {
            ChipButtons[i].CurrentState = i == index ? SlotMachineChipButton.StateEnum.Selected : SlotMachineChipButton.StateEnum.Normal;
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
