/*
 * Shows one reward row with its text and a claim button, which is disabled once the reward's
 * status is 1.
 */
using UnityEngine;
using EnhancedUI;
using UnityEngine.UI;

public class GrandCompetitiveRewardItem :ListItemBase 
{
    public Text DisplayText;
    public Text ButtonText;

    private S_GrandCompetitiveRewardItem _rewardItem;
	public Button RecieveButton;

    public Material GrayMaterial;

    public Color NormalColor;
    public Color DisableColor;

    public override void SetData(object objectData)
    {
        _rewardItem = objectData as S_GrandCompetitiveRewardItem;

        if (_rewardItem != null)
        {
            DisplayText.text = _rewardItem.rewardContent;
        }

        // Status 1 means already claimed; any other value shows the claim text and keeps the
        // button active.
        ButtonText.text = (_rewardItem.status == 1) ? Word.AlreadGetReward : Word.GetRewared;

        RecieveButton.interactable = (_rewardItem.status == 1) ? false : true;
    }

	public void OnReceiveButtonClicked()
	{
        // When notify is 1, the reward's notice is shown instead of claiming. Otherwise the date,
        // week and flag are passed to MainPageControler to claim it.
        if (_rewardItem.notify == 1)
        {
            MessageBox.ShowDialog(_rewardItem.notice, MessageBox.StyleEnum.OK, null);
        }
        else
        {
            MainPageControler.Instance.GetPersonalReward(_rewardItem.date,_rewardItem.week,_rewardItem.flag);
        }
    }
}
