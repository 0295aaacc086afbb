/// <summary>
/// Plain holder of a player profile: identity, level and vip, item counts, online state, money,
/// jewel, experience and noble fields.
/// </summary>
public class S_FriendDetail
{
    public int uid;
    public bool isFriendly;
    public string nickname;
    public int sex;
    public int level;
    public string avatar;
    public int vip_level;
    public int cannon;
    public int energy;
    public int bombCount;
    public int beerCount;
    public bool isOnline;
    public long money;
    public long jewel;
    public long curr_exp;
    public long next_exp;
    public bool isNoble;
    public int nobleDate;
}
