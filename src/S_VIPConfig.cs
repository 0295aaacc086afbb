/*
 * Plain holders for per-level VIP rewards, with the current level and experience counters beside
 * them.
 */
using System.Collections.Generic;

public class S_VIPConfig
{
    public int id;
    public DropInfo reward;
}

public class S_VIPConfigs
{
    public List<S_VIPConfig> vipConfig;
    public int vipLevel;
    public int currVipExp;
    public int nextVipExp;
    public int needExp;
}
