using System.Collections.Generic;

/// <summary>
/// Red-black war bet pushes (own bet and the batched cache).
/// Same fields as S_BullFightMulti: coin is the player's stake on the door, modify the chip just bet.
/// </summary>
public class S_RBPlayerMultiInfo : S_BullFightMulti
{
}

/// <summary>
/// multiArray is each door's table total, indexed by door type.
/// </summary>
public class S_RBWarMultiCacheInfo
{
	public List<long> multiArray;
	public List<S_RBWarMultiCacheItem> multiCache;
}

/// <summary>
/// multiInfo counts the chips of each size (RBWarSelfSeat.Multis order) the chair put on the door.
/// </summary>
public class S_RBWarMultiCacheItem
{
	public int chairId;
	public int type;
	public long money;
	public List<long> multiInfo;
}
