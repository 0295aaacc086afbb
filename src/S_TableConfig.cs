/// <summary>
/// Plain holder of multiplier, level and gold bounds for a table.
/// </summary>
public class S_TableConfig
{
    public int id;
    public int minMulti;
    public int maxMulti;
    public int minLevel;
    public int maxLevel;
    public long minGold;
}
