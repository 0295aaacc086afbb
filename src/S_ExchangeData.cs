/*
 * Plain holders for an exchange list whose items carry count and need values, and an exchange
 * result that carries a bag list.
 */
using System.Collections.Generic;

public class S_ExchangeConfigItem
{
    public int id;
    public int Id;
    public int type;
    public string name;
    public int count;
    public int need;
}

public class S_ExchangeConfig
{
    public int ticketCount;
    public List<S_ExchangeConfigItem> exchange;
}
public class S_ExchangeResult
{
    public long jewel;
    public long money;
    public int itemCount;
    public List<S_BagItem> bag;
}
