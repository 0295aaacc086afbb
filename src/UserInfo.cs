/*
 * Shows another player's profile in a dialog. SetData records the uid, chair and in-game flag and
 * asks for that player's social data. The reply arrives in onGetSocialPlayerByUid, is deserialised
 * with Json.NET and, only if it matches the remembered uid, fills the texts and starts the avatar
 * download. OnDispose resets the uid to 0 and blanks the texts, so a later reply for the earlier
 * uid is dropped.
 */
using Newtonsoft.Json;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Profile dialog of another player (from a cannon or the friend list); asks the server for the
/// player by uid.
/// </summary>
public class UserInfo : DialogBase
{
    public Text NickName;
    public Text UID;
    public Text Level;
    public Text VIP;
    public Text Gold;
    public Text Diamond;
    public Image HeaderImage;

    protected int _uid;
    protected int _chairId;
    protected bool _isInGame;

    public virtual void SetData(int uid, int chairId, bool isInGame)
    {
        _uid = uid;
        _chairId = chairId;
        _isInGame = isInGame;
        GetPlayerSocial(uid);
    }

    protected override void onGetSocialPlayerByUid(JsonObject json)
    {
        // json.ToString() re-serialises the SimpleJson object as text so that Json.NET can map it
        // onto S_SocialInfo.
        S_SocialInfo info = JsonConvert.DeserializeObject<S_SocialInfo>(json.ToString());
        // A late reply for a player no longer shown is dropped.
        if (info == null || info.playerInfo == null || info.playerInfo.uid != _uid)
            return;
        S_FriendDetail p = info.playerInfo;
        Display(p.nickname, p.uid, p.level, p.vip_level, p.money, p.jewel, p.avatar);
    }

    protected void Display(string nickName, int uid, int level, int vip, long gold, long diamond, string avatar)
    {
        NickName.text = nickName;
        UID.text = uid.ToString();
        Level.text = level.ToString();
        VIP.text = vip.ToString();
        Gold.text = Utility.ConvertNumber2String(gold);
        Diamond.text = Utility.ConvertNumber2String(diamond);
        if (!string.IsNullOrEmpty(avatar))
            AsyncImageDownload.CreateSingleton().SetAsyncImage(avatar, HeaderImage, null, true);
    }

    protected override void OnCreate()
    {
    }

    protected override void OnDispose()
    {
        _uid = 0;
        NickName.text = string.Empty;
        UID.text = string.Empty;
        Level.text = string.Empty;
        VIP.text = string.Empty;
        Gold.text = string.Empty;
        Diamond.text = string.Empty;
    }
}
