/*
 * Plain holders for drops and bags. DropInfo, reused by many result types here, holds jewel, gold
 * and a DropItem list.
 */
using System.Collections.Generic;

public class DropInfo
{
    public int jewel;
    public long gold;
    public List<DropItem> items;
}

public class S_BagItem
{
    public int id;
    public int count;
    public string name;
    public string des;
    public long gold;
    public long jewel;
    public int vipLevel;
    public int typeMask;
    public bool canUse;
    public int jump;
}

public class S_Bag
{
    public int uid;
    public List<S_BagItem> items;
}
