/// <summary>
/// Plain holder of one rank row; score is a ulong kept beside its string form.
/// </summary>
public class S_RankListItem
{
    public int uid;
    public string nickName;
    public ulong score;
    public string scoreString;
    public int level;
    public int vip;
    public string avatar;

    public int Index;

    public bool IsSelected;
}
