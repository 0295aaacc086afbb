/// <summary>
/// Number formatting of the side-game tables; the same units as Utility (万, 亿).
/// </summary>
public static class BullFightUtility
{
    public static string ConvertNumber2String(long number)
    {
        return Utility.ConvertNumber2String(number);
    }
}
