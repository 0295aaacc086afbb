//炸弹类型，Jackpot对应一个中奖倍率，消除一块钻石对应的倍率是1，替换列对应两个倍率
//炸弹最低倍率是n，n为行数，当有连续多个炸弹同时爆炸时，倍率本身有上限m，m=行数^2
//列的最低倍率是1，有三列，每列高度是5，那么15=5^2
//十字的最低倍率是2，有两个列，每列高度5，那么2+(5-1)*2=10
public enum BombTypeEnum
{
    //炸弹
    BombT = (int)CrystalTypeEnum.CrystalMax + 1,//横伤，无论如何只会炸开一个小球，然后道具横着一行都被融化
    /// <summary>
    /// BombT is CrystalMax + 1 = 237, so BombY is 238, BombJ 239, BombB 240 and BombZ 241.
    /// </summary>
    BombY,//竖伤，竖着一列都被融化
    BombJ,//十字伤，融化竖着以及横着

    BombB,//连爆炸弹，这个会根据附近爆炸的炸弹数量来决定倍率
    BombZ,//折叠炸弹，这个炸弹不会炸开，只会因为下落而导致大规模被替换
}
