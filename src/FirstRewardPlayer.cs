/*
 * Fills one result row with a player's avatar, name, VIP level and reward, then passes its own
 * transform to SlotMachineFactory.DeSpwan two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstRewardPlayer : MonoBehaviour {

	public Image Avatar;
	public Text VIPText;
	public Text NickNameText;
	public Text RewardText;
    public GameObject BaoZhuang;

	public void SetData(S_FirstRewardPlayer role,bool burstBanker)
	{
		// A null role leaves the row unchanged and schedules no despawn.
		if (role == null) {
			return;
		}

        this.BaoZhuang.gameObject.SetActive(burstBanker);
		AsyncImageDownload.CreateSingleton().SetAsyncImage (role.avatar, this.Avatar,null,false);
		this.NickNameText.text = role.nickname;
		this.VIPText.text = string.Format ("VIP {0}", role.vip);
		RewardText.text = Utility.ConvertNumber2String (role.reward);
        LeanTween.delayedCall(this.gameObject, 2f, () => {
            SlotMachineFactory.Instance.DeSpwan(this.transform);
        });
	}
}
