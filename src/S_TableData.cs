/*
 * Plain holders for a pawn item, a gift between two chairs with both sides' money and jewel, and a
 * role refresh with modify values.
 */
using UnityEngine;

public class S_PawnItem
{
    public int id;
    public int count;
    public string name;
    public int price;
}

public class S_TableGift
{
    public int chairId;
    public int toChairId;
    public int giftId;
    public int count;
    public long giverMoney;
    public long giverJewel;

    public long targetMoney;
    public long targetJewel;
}

public class S_RoleRefresh
{
    public int chairId;
    public S_Role role;
    public long modifyMoney;
    public long modifyJewel;
}
