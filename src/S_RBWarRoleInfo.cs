/// <summary>
/// A red-black war player, the bull-fight role plus the rank list type.
/// Same fields as S_BullFightRoleInfo; type is filled in by the client from the rank reply.
/// </summary>
public class S_RBWarRoleInfo : S_BullFightRoleInfo
{
	public int type;
}
