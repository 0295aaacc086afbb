/// <summary>
/// Plain holder of an error flag, an integer code and a long rule value.
/// </summary>
public class S_BankerCallBackPacketHeader
{
    public bool error;
    public int code;
    public long rule;
}
