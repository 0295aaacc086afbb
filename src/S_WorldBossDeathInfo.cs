/// <summary>
/// Plain holder of a nickname, a coin amount and a pool amount.
/// </summary>
public class S_WorldBossDeathInfo
{
    public string nickname;
    public long coin;
    public long pool;
}
