/// <summary>
/// Kind of a BusinessCommand flow.
/// </summary>
public enum BusinessTypeEnum
{
    None,
}
