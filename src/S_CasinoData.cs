/// <summary>
/// Two plain holders: an entrance entry with money, vip and lock fields, and an error, code and
/// timer result.
/// </summary>
public class S_CasionEntranceItem
{
    public int id;
    public string name;
    public long money;
    public int vip;
    public bool locked;
    public string msg;
    public int flag;
}

public class S_AuthenCodeInfo
{
    public bool error;
    public int code;
    public int timer;
}
