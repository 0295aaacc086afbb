/*
 * A seat view for one player. PlayerTakeSeat copies a role's fields into properties whose setters
 * update the name, avatar, gold and VIP widgets. PlayerLeaveSeat resets those widgets to an empty
 * seat. RoleInfo doubles as the occupied flag for UID and ShowPopupNumber, and each setter skips
 * any widget left unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RBWarSeat : MonoBehaviour {
	public Text NickNameText;
	public Image AvatarImage;
	public Text GoldText;
	public Image GoldBackground;
	public Transform PopupNumberPosition;
	public Animator AnimatorControler;
	public Sprite AvatarPlaceHolder;
	public Image VIPBackground;
	public Text VIPText;
	public Transform ChatPopupPosition;
	public int UID {
		get {
			// An empty seat reports uid 0.
			return this.RoleInfo == null ? 0 : this.RoleInfo.uid;
		}
	}
	public S_RBWarRoleInfo RoleInfo;
	private string _nickName;
	private string NickName {
		get {
			return this._nickName;
		}
		set {
			this._nickName = value;

			if (this.NickNameText != null) {
				this.NickNameText.text = value;
			}
		}
	}

	private string _avatar = "empty";
	public string Avatar {
		get {
			return this._avatar;
		}
		set {
			// Null shows the placeholder. A new address shows the placeholder while the image
			// downloads. The same address a second time triggers no reload.
			if (value == null) {
				if (this.AvatarImage != null) {
					this.AvatarImage.sprite = AvatarPlaceHolder;
				}
			} else if (_avatar != value) {

				if (this.AvatarImage != null) {
					this.AvatarImage.sprite = AvatarPlaceHolder;
					AsyncImageDownload.CreateSingleton().SetAsyncImage (value, this.AvatarImage, null, true);
				}
			}
			this._avatar = value;
		}
	}
	protected long _money = 0;
	public virtual long Money {
		get {
			return this._money;
		}
		set {
			this._money = value;

			if (this.GoldText != null) {
				this.GoldText.text = Utility.ConvertNumber2String (value);
			}

			if (this.GoldBackground != null) {
				// The gold background shows only for a positive balance, so leaving the seat with
				// Money 0 hides it.
				this.GoldBackground.gameObject.SetActive(value>0);
			}
		}
	}

	private int _vip = -1;
	public int VIP {
		get {
			return this._vip;
		}
		set {
			_vip = value;
			if (VIPText != null) {
			   // VIP 0 blanks the text and hides the background; any other value shows as text
			   // such as "VIP3".
			   VIPText.text = value == 0 ? string.Empty : string.Format("VIP{0}",value);
			}

			if(VIPBackground != null) {
				VIPBackground.gameObject.SetActive(value!=0);
			}
		}
	}
	public virtual void PlayerTakeSeat(S_RBWarRoleInfo role) {
		RoleInfo = role;
		Avatar = role.avatar;
		Money = role.money;
		this.VIP = role.vip;
		NickName = role.nickName;
	}

	public virtual void PlayerLeaveSeat() {
		Avatar = null;
		Money = 0;
		RoleInfo = null;
		this.VIP = 0;
		NickName = string.Empty;
	}

	public void ShowPopupNumber(long modify) {
		if (this.PopupNumberPosition == null) {
			return;
		}

		// An empty seat or a zero change shows no popup. A gain spawns the win prefab with "+" and
		// a loss spawns the lose prefab with "-", and both show the absolute amount.
		if (RoleInfo == null) {
			return;
		}

		if (modify == 0) {
			return;
		}

		Transform trans = null;
		string num = string.Empty;
		if (modify > 0) {
			trans = RBWarFactory.Instance.Spwan (RBWarFactory.PrefabTypeEnum.WinPopupNum);
			num = string.Format ("+{0}",BullFightUtility.ConvertNumber2String((long)Mathf.Abs(modify)));
		} else {
			trans = RBWarFactory.Instance.Spwan (RBWarFactory.PrefabTypeEnum.LosePopupNum);
			num = string.Format ("-{0}",BullFightUtility.ConvertNumber2String((long)Mathf.Abs(modify)));
		}
		
		trans.transform.position = this.PopupNumberPosition.position;
		trans.GetComponent<PopupNumber>().Show(num);
	}

	public void OnClicked() {
	}

	public void Shake() {
		if (this.AnimatorControler != null) {
			this.AnimatorControler.SetTrigger ("Shake");
		}
	}
}
