/*
 * Plain holder of a discounted purchase: trade id, pay type, float amount, jewel and gold counts.
 */
using UnityEngine;

public class S_DiscountPayInfo
{
    public int tradeId;
    public int payType;
    public float payAmount;
    public int jewelAmount;
    public int goldAmount;
}
