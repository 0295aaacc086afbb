/// <summary>
/// Profile dialog of the local player at the fishing table; shows Global.Instance.PlayerInfo.
/// </summary>
public class SelfUserInfo : UserInfo
{
    public override void SetData(int uid, int chairId, bool isInGame)
    {
        _uid = uid;
        _chairId = chairId;
        _isInGame = isInGame;
        S_Player p = Global.Instance.PlayerInfo;
        if (p != null)
            Display(p.nickname, p.uid, p.level, p.vip_level, p.money, p.jewel, p.avatar);
    }
}
