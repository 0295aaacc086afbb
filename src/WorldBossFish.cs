/// <summary>
/// The world boss fish; bullets that hit it open the world-boss net for BossInfo.id.
/// </summary>
public class WorldBossFish : Fish
{
    public S_WorldBossStartInfo BossInfo;
}
