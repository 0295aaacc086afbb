/*
 * Fills one rank entry's detail view. The latest avatar URL is kept in _avatar, so the download
 * callback returns true only while its URL still equals the one from the most recent Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class BullFightRankDetail : MonoBehaviour
{
	public Image Avatar;
	
	public Text NickNameText;
	
	public Text MoneyText;

	public Text DetailText;

	string _avatar;

	public void Refresh(string nickName,long money,string avatarUrl, string msg)
	{
		_avatar = avatarUrl;
		NickNameText.text = nickName ;
		MoneyText.text = Utility.ConvertNumber2String (money);
		AsyncImageDownload.CreateSingleton().SetAsyncImage (avatarUrl, Avatar, url => {
			return url == _avatar;
		}, true);
		DetailText.text = msg;
	}


}
