/*
 * When the fish's type is the configured boss type, it checks 0.1 s after init how far along its
 * path it is. If less than the warning fraction, it plays the boss sound (unless a fishing mini
 * game is running) and starts the boss-coming banner with its snapshot and price. On despawn the
 * same type check restores the background music.
 */
using UnityEngine;

public class BossFish : NormalFish
{
    /// <summary>
    /// The warning plays only when less than this fraction of the path is behind the fish.
    /// </summary>
    public const float WARNING_PERCENT = 0.2f;
    public Sprite SnapShot;

    protected override void InitFish()
    {
        base.InitFish();
        LeanTween.delayedCall(gameObject, 0.1f, () =>
        {
            if (FishConfig.Type == ConfigManager.GameConfig.BossFishType)
            {
                float prePercent = 1;
                // With no path points the ratio stays 1, so no warning plays.
                if (movePoints != null && movePoints.Count > 0)
                {
                    prePercent = Mathf.Clamp01(_preLength / movePoints.Count);
                }
                if (prePercent < WARNING_PERCENT)
                {
                    if (!SoundControler.Instance.IsFishingMiniGame)
                    {
                        SoundControler.Instance.PlaySound(SoundTypeEnum.Boss);
                    }
                    StartCoroutine(GameControler.Instance.BossComing(SnapShot, FishConfig.Price));
                }
            }
        });
    }
    protected override void DeSpwan()
    {
        if (FishConfig.Type == ConfigManager.GameConfig.BossFishType)
        {
            GameControler.Instance.OnPlayMusic();
        }
        base.DeSpwan();
    }
}
