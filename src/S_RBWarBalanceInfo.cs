using System.Collections.Generic;

/// <summary>
/// The red-black war settlement push and its per-player parts.
/// The bull-fight settlement plus the winning flags per door and the round's top winner.
/// cardFace holds the black hand first, then the red one.
/// </summary>
public class S_RBWarBalanceInfo : S_BullFightGameBalance
{
	public List<int> flags;
	public int hasFirst;
	public S_RBWarFirstPlayer firstPlayer;
}

/// <summary>
/// Same fields as S_BullFightBalancePlayer.
/// </summary>
public class S_RBWartBalancePlayer : S_BullFightBalancePlayer
{
}

/// <summary>
/// The shown reward is multi plus reward.
/// </summary>
public class S_RBWarFirstPlayer : S_FirstRewardPlayer
{
	public long multi;
}
