/// <summary>
/// Values follow declaration order: GameStart 0, GameBalance 1, GameRest 2.
/// </summary>
public enum CenterWarGameStatusEnum
{	
	/// <summary>
	/// 游戏开始,广播流程时间
	/// </summary>
	GameStart,

	/// <summary>
	/// 游戏结算,广播开牌结果
	/// </summary>
	GameBalance,

	/// <summary>
	/// 游戏休息中,广播本局结果
	/// </summary>
	GameRest,
}
