/// <summary>
/// Plain holders for a version check result, a role-changed wrapper, a set of notify flags and a
/// send-bullet result. The version check and send-bullet result share the error and code pair.
/// </summary>
public class S_VersionCheck
{
    public bool error;
    public int code;
    public bool change;
    public string url;
    public bool isOpen;
    public bool payFlag;//付费
    public int status;
    public string comment;
    public int miniMoney;
    public int miniVip;
    public int appMask;
    public int miniMask;
    public int updateType;
    public string updateUrl;
    public string updateNotice;
    public string Contact;
    public int iconFlag;
}

public class S_RoleChanged
{
    public S_Role role;
}

public class S_SinInNobleNotify {
    public bool request;
    public bool isNeed;
    public bool isNoble;
    public bool needNobleReward;
    public bool isNewNotice;
    public bool isDiscount;
    public bool isNewQuest;
    public int playTips;
}

/// <summary>
/// Reports an error flag and code for one chair's bullet, identified by its ulong bulletId.
/// </summary>
public class S_SendBulletResult {
    public bool error;
    public int code;
    public int chairId;
    public ulong bulletId;
}
