// Kind of a BusinessCommand flow.
public enum BusinessTypeEnum
{
    None,
}
