/*
 * Shows one seat in the private-room lobby: avatar download, nickname, uid, and a master badge
 * whose visibility follows IsMaster.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivateRoomWaitingItem : MonoBehaviour
{
    #region Unity Variable
    public Image AvatarImage;
    public Text NickNameText;
    public Text UIDText;
    public GameObject MasterLogo;
    #endregion

    #region varible
    private bool _isMaster;
    public bool IsMaster
    {
        get { return _isMaster; }
        set
        {
            _isMaster = value;
            MasterLogo.SetActive(value);
        }
    }
    #endregion

    #region 事件


    /// <summary>
    /// A null player leaves the slot showing whatever it showed before.
    /// </summary>
    public void SetData(S_Player player, bool isMaster = false)
    {
        if (player != null)
        {
            AsyncImageDownload.CreateSingleton().SetAsyncImage(player.avatar, AvatarImage, null, true);
            NickNameText.text = player.nickname;
            UIDText.text = player.uid.ToString();
            IsMaster = isMaster;
        }
    }
    #endregion

    #region private
    #endregion
}
