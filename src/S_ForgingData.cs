/*
 * Plain holders for an unlock requirement that lists S_ForgingMaterial entries with need and hold
 * counts, and for a forging result with a Success flag and a bag list.
 */
using System.Collections.Generic;

public class S_UnlockEnergyInfo
{
    public int needJewel;
    public List<S_ForgingMaterial> needItem;
    public int chance;
    public int cannonMulti;
    public int minEnergy;
    public int stone;
}

public class S_ForgingMaterial
{
    public int id;
    public int need;
    public int hold;
}

public class S_ForgingResult
{
    public bool Success;
    public long money;
    public long jewel;
    public List<S_BagItem> bag; 
    public int energy;
}
