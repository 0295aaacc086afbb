//所有掉落的道具的索引，前两个是初始道具
public enum DropTypeEnum
{
    Lock = 1,//钻石
    Frozen,//冰球
    Lamp,//礼花
    Bomb,//定时炸弹
    Crazy,//摇摇乐

    GoldFinger,//手指

    BronzeStone,//青铜矿石
    SilverStone,//白银矿石
    GoldStone,//黄金矿石
    PlatinumStone,//白金矿石
    BlackIron,//黑铁矿石
    RedIron,//红铁矿石
    JinGangStone,//金刚矿石
    YinSha,//银沙石

    //水晶
    CrystalRed = 233,//红水晶
    /// <summary>
    /// Crystals run 233–236. CrystalTypeEnum copies these values, and the bomb values start at 237.
    /// </summary>
    CrystalYellow,
    CrystalGreen,
    CrystalPurple,


	//下面的道具不会出现再棋盘上
	Gold = 1000,
	Diamond = 1001,
	Fragment = 1002,
	
}
