using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flies the bull-fight coins between the seats and the doors' pools. Coins come from
/// BullFightFactory (BullFightCoin) and go back to it when they reach a seat. Both moves return
/// the time until the last coin lands.
/// </summary>
public class CoinFlyManager : MonoBehaviour
{
    public static CoinFlyManager Instance;

    public float FlyTime = 0.5f;
    public float DelaySpace = 0.05f;
    /// <summary>
    /// Half size of the area around a door's centre where coins settle.
    /// </summary>
    public Vector2 PoolArea = new Vector2(60f, 30f);

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Spawns count coins at the seat and flies them to random spots on the door; they are added to
    /// pool.
    /// </summary>
    public float MoveFromSeat2Pool(Vector3 from, Vector3 to, ulong count, List<GameObject> pool)
    {
        float time = 0f;
        for (int i = 0; i < (int)count; i++)
        {
            Transform coin = BullFightFactory.Instance.Spwan(BullFightFactory.PrefabTypeEnum.BullFightCoin);
            if (coin == null)
            {
                continue;
            }
            coin.position = from;
            pool.Add(coin.gameObject);
            Vector3 target = to + new Vector3(Random.Range(-PoolArea.x, PoolArea.x), Random.Range(-PoolArea.y, PoolArea.y), 0);
            float delay = i * DelaySpace;
            GameObject go = coin.gameObject;
            LeanTween.delayedCall(go, delay, () => LeanTween.move(go, target, FlyTime).setEase(LeanTweenType.easeOutQuad));
            time = delay + FlyTime;
        }
        return time;
    }

    /// <summary>
    /// Flies every coin of pool to the seat and returns it to the factory there; pool is emptied.
    /// </summary>
    public float MoveFromPool2Seat(List<GameObject> pool, Vector3 to)
    {
        List<GameObject> coins = new List<GameObject>(pool);
        pool.Clear();
        float time = 0f;
        for (int i = 0; i < coins.Count; i++)
        {
            GameObject go = coins[i];
            if (go == null)
            {
                continue;
            }
            float delay = i * DelaySpace;
            LeanTween.cancel(go);
            LeanTween.delayedCall(go, delay, () =>
            {
                LeanTween.move(go, to, FlyTime).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
                {
                    if (BullFightFactory.Instance != null && go != null)
                    {
                        BullFightFactory.Instance.DeSpwan(go.transform);
                    }
                });
            });
            time = delay + FlyTime;
        }
        return time;
    }
}
