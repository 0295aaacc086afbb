// Missing own class, written from its callers: a red-black war player, the bull-fight role plus the rank list type.

/// <summary>
/// Same fields as S_BullFightRoleInfo; type is filled in by the client from the rank reply.
/// </summary>
public class S_RBWarRoleInfo : S_BullFightRoleInfo
{
	public int type;
}
