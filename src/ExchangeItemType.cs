/// <summary>
/// Exchange item types; type 2 is the telephone fare (ConverterItem: 0 items, 1 props, other fare).
/// </summary>
public enum ExchangeItemType
{
    EIT_PHONE_RED_BAG = 2,
}
