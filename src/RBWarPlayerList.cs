/// <summary>
/// The red-black war list of players without a seat.
/// </summary>
public class RBWarPlayerList : NoSeatPlayers {
	protected override void DeSpwan() {
		RBWarFactory.Instance.DeSpwan(transform);
	}
}
