/// <summary>
/// Plain holder of a rank, score, type, process and score string.
/// </summary>
public class S_SelfRank {
	public int rank;
	public long score;
	public int type;
	public int process;
	public string scoreString;
}
