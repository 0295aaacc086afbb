/// <summary>
/// Plain holder of one row: time, nickname, card and reward.
/// </summary>
public class S_WaterSlotRankItemInfo {
	public long time;
	public string nickname;
	public string card;
	public long reward;
}
