/// <summary>
/// Plain holder of a role keyed by chairId: gold, jewel, cannon settings, identity, level, vip,
/// score, bullets and counters.
/// </summary>
public class S_Role
{
    public int chairId;
    public long gold;
    public long jewel;
    public int cannonType;
    public int energyCannon;
    public int uid;
    public string nickName;
    public string avatar;
    public int level;
    public int vip;
    public long score;
    public long bulletCount;
    public int hitExp;
    public int count;
}
