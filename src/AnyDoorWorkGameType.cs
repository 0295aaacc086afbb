/// <summary>
/// Members have no explicit values, so each one is its position from GameLow = 0 up to CenterWar =
/// 13. Inserting or reordering members shifts the number of every member after it.
/// </summary>
public enum AnyDoorWorkGameType
{
    /// <summary>
    /// 初级
    /// </summary>
    GameLow,


    /// <summary>
    /// 中级
    /// </summary>
    GameMiddle,

    /// <summary>
    /// 高级
    /// </summary>
    GameHigh,


    /// <summary>
    /// 竞技初级场
    /// </summary>
    Competitive,

    /// <summary>
    /// 竞技大奖场
    /// </summary>
    GrandCompetitve,

    /// <summary>
    /// PK场 
    /// </summary>
    PKCompetitive,

    /// <summary>
    /// 私人场
    /// </summary>
    PrivateRoom,

    /// <summary>
    /// 点石成金场
    /// </summary>
    GoldFingerGame,

    /// <summary>
    /// 快乐炸弹场
    /// </summary>
    HappyBomb,

    /// <summary>
    /// 金牛争霸斗地主
    /// </summary>
    Bullfight,

    /// <summary>
    /// 王子与公主大厅
    /// </summary>
    SlotMachine,

	/// <summary>
    /// 财满盆盈大厅
    /// </summary>
    WaterSlotMachine,

	/// <summary>
	/// 红蓝军共享血量场
	/// </summary>
	RBWar,

	/// <summary>
	/// 金牛乱斗中级场
	/// </summary>
	CenterWar,
}
