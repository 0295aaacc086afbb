//水晶类型
public enum CrystalTypeEnum
{
    /// <summary>
    /// Aliases CrystalRed, and values track DropTypeEnum, so casts between them keep the crystal.
    /// </summary>
    CrystalStart = (int)DropTypeEnum.CrystalRed,
    //水晶
    CrystalRed = (int)DropTypeEnum.CrystalRed,//红水晶
    CrystalYellow,
    CrystalGreen,
    CrystalPurple,


    //最大的水晶类型
    CrystalMax = (int)DropTypeEnum.CrystalPurple,
}
