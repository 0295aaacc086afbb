using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The red-black war profile popup of a seated player.
/// </summary>
public class RBWarPlayerInfo : MonoBehaviour {
	public Image Avatar;
	public Sprite PlaceHolderSprite;
	public Text NickNameText;
	public Text UIDText;
	public Text VIPText;
	public Text LevelText;
	public Text MoneyText;

	/// <summary>
	/// Null info leaves the popup unchanged.
	/// </summary>
	public void SetData(S_RBWarPlayerDetailInfo info) {
		if (info == null) {
			return;
		}
		Avatar.sprite = PlaceHolderSprite;
		if (!string.IsNullOrEmpty(info.avatar)) {
			AsyncImageDownload.CreateSingleton().SetAsyncImage(info.avatar, Avatar, null, true);
		}
		NickNameText.text = info.nickname;
		UIDText.text = string.Format("ID:{0}", info.uid);
		VIPText.text = string.Format("VIP{0}", info.vip);
		LevelText.text = string.Format("Lv.{0}", info.level);
		MoneyText.text = Utility.ConvertNumber2String(info.money);
	}

	public void OnCloseButtonClicked() {
		RBWarFactory.Instance.DeSpwan(transform);
	}
}
