/*
 * Binds one S_Friend to a scroller row, showing its name, UID, online state, avatar and unread
 * flag. Selection and the action button change their sprites depending on
 * FriendChat.Instance.CurrentTab. Selecting a row calls ItemSelected, and the action button either
 * opens an extension prefab on the friends tab or calls FriendChat.FriendAction.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendItem : EnhancedUI.ListItemBase
{
    public Image Avatar;
    public Image OnLineTag;
    public Text NameText;
    public Image Background;
    public Sprite OnLineSprite;
    public Sprite OffLineSprite;
    public Sprite NormalBackSprite;
    public Sprite SelectedBackSprite;
    public GameObject UnReadFlag;
    // 好友数据
    public S_Friend FriendData;
    public Image ActionImage;
    public Sprite InCreaseSprite;
    public Sprite InCreaseSpriteHigh;
    public Sprite DecreaseSrpite;
    public Sprite DecreaseSrpiteHigh;
    public Text UIDText;
    public Sprite DefaultHeaderSprite;

    private bool _isSelected;

    /// <summary>
    /// 是否选中
    /// </summary>
    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }

        // Writes only restyle the row, and only true calls ItemSelected. Deselecting a row
        // therefore never re-triggers the selection handler.
        set
        {
            _isSelected = value;

            Background.sprite = value ? SelectedBackSprite : NormalBackSprite;

            if (FriendChat.Instance.CurrentTab == FriendChat.TabEnum.MyFriend)
            {
                ActionImage.sprite = value ? InCreaseSpriteHigh : InCreaseSprite;
            }
            else
            {
                ActionImage.sprite = value ? DecreaseSrpiteHigh : DecreaseSrpite;
            }

            if (value)
            {
                ItemSelected();
            }
        }
    }

    /// <summary>
    /// 聊天socialid
    /// </summary>
    public string SocialID
    {
        get
        {
            return FriendData != null ? FriendData.socialId : null;
        }
    }

    /// <summary>
    /// 是否未读
    /// </summary>
    public bool UnRead
    {
        get
        {
            return FriendData.unRead;
        }
        // Writes through to FriendData, so the flag survives when the row is rebound or the list
        // is searched.
        set
        {
            FriendData.unRead = value;
            UnReadFlag.SetActive(value);
        }
    }

    /// <summary>
    /// Invisiable you should not call SetData
    /// </summary>
    /// <param name="objectData"></param>
    public override void SetData(object objectData)
    {
        // IsSelected is applied from the data flag, which onGetSocialListByType sets on the first
        // friend. The action sprite is then set to its normal form.
        FriendData = objectData as S_Friend;
        if (FriendData != null)
        {
            NameText.text = FriendData.nickname;
            OnLineTag.sprite = FriendData.online ? OnLineSprite : OffLineSprite;
        }
        IsSelected = FriendData.IsSelected;
        UnRead = FriendData.unRead;
        ActionImage.sprite = FriendChat.Instance.CurrentTab == FriendChat.TabEnum.MyFriend ? InCreaseSprite : DecreaseSrpite;
        Avatar.sprite = DefaultHeaderSprite;
        AsyncImageDownload.CreateSingleton().SetAsyncImage(FriendData.avatar, Avatar,
            delegate (string url)
            {
                // Runs when the download finishes and compares against the row's data at that
                // moment, so a reused row does not show an image requested for an earlier friend.
                return (url == FriendData.avatar);
            }, true);
        UIDText.text = string.Format("UID:{0}", FriendData.uid);
    }

    public void OnClick()
    {
        IsSelected = true;
    }

    public GameObject ExtandPrefab;
    private GameObject ExtandObject;
    private float OffsetX = 20f;
    /// <summary>
    /// Selects the row first so that FriendChat holds it when the action runs. On the friends tab
    /// the extension prefab is placed under the dialog, 20 units right of the action image.
    /// </summary>
    public void OnAddButtonClick()
    {
        IsSelected = true;

        if (FriendChat.Instance.CurrentTab == FriendChat.TabEnum.MyFriend)
        {
            ExtandObject = GameObject.Instantiate(ExtandPrefab, Vector3.zero, Quaternion.identity, FriendChat.Instance.transform);
            ExtandObject.transform.position = new Vector3(ActionImage.transform.position.x + OffsetX, ActionImage.transform.position.y, 0);
        }
        else
        {
            FriendChat.Instance.FriendAction();
        }
    }
}
