/// <summary>
/// Plain holder of an error flag, a code, a message and two integer timing fields.
/// </summary>
public class S_CallBackPacketHeader
{
    public bool error;
    public int code;
    public int second;
    public string msg;
    public int playTime;
}
