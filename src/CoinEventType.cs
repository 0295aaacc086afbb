/// <summary>
/// Rows of GameConfig.FishingEventConfig for the exit dialog (rows 0-3 are used by GameControler).
/// </summary>
public enum CoinEventType
{
    ExitClick = 4,
    ExitCancel = 5,
}
