using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot-machine reward pool dialog.
/// Shows the pool and the first prize winners of today and of the last day.
/// </summary>
public class SlotRewardPool : MonoBehaviour
{
    public Text PoolText;
    public Sprite DefaultAvatar;
    public Image TodayAvatar;
    public Text TodayNickNameText;
    public Text TodayCoinText;
    public Image LastAvatar;
    public Text LastNickNameText;
    public Text LastCoinText;

    public void SetData(S_GetRewardPool info)
    {
        if (info == null)
        {
            return;
        }
        PoolText.text = info.poolCoin.ToString();
        ShowWinner(info.todayFirstPrize, TodayAvatar, TodayNickNameText, TodayCoinText);
        ShowWinner(info.lastFirstPrize, LastAvatar, LastNickNameText, LastCoinText);
    }

    /// <summary>
    /// No winner leaves the name and coin empty and the default avatar.
    /// </summary>
    private void ShowWinner(SlotRewardListItem winner, Image avatar, Text nickName, Text coin)
    {
        avatar.sprite = DefaultAvatar;
        nickName.text = winner == null ? string.Empty : winner.name;
        coin.text = winner == null ? string.Empty : Utility.ConvertNumber2String(winner.coin);
        if (winner != null && !string.IsNullOrEmpty(winner.avatar))
        {
            AsyncImageDownload.CreateSingleton().SetAsyncImage(winner.avatar, avatar, null, true);
        }
    }

    public void OnCloseButtonClicked()
    {
        SlotMachineFactory.Instance.DeSpwan(transform);
    }
}
