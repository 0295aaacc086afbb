/// <summary>
/// Plain holder of a uid, an index, and money and jewel totals.
/// </summary>
public class S_RechargeLuckyDrawResultInfo
{
    public int uid;
    public int index;
    public long money;
    public long jewel;
}
