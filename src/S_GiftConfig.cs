/// <summary>
/// Plain holder of a gift entry: item id, money, jewel, price, coin type, type and mail id.
/// </summary>
public class S_GiftConfig
{
    public int id;
    public string name;
    public int itemId;
    public int money;
    public int jewel;
    public int price;
    public int coinType;
    public int type;
    public int mailId;
}
