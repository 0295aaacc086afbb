using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Spawns the fish of the table from the SpawnPool on this GameObject (prefabs named by the
/// client fish type) and keeps the live fish by id. Fish pushed by the server wait in SpwanBuffer
/// until their start time (createTime + pathDelay, in ms of TimeStampManager.Now).
/// </summary>
public class FishFactory : MonoBehaviour
{
    public static FishFactory Instance;

    private readonly Dictionary<int, Fish> _fishPool = new Dictionary<int, Fish>();
    private readonly List<FishActionConfig> _spwanBuffer = new List<FishActionConfig>();

    public Dictionary<int, Fish> FishPool
    {
        get { return _fishPool; }
    }

    public List<FishActionConfig> SpwanBuffer
    {
        get { return _spwanBuffer; }
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void Update()
    {
        if (_spwanBuffer.Count == 0)
        {
            return;
        }
        long now = TimeStampManager.Now;
        List<FishActionConfig> ready = _spwanBuffer.FindAll(c => now >= c.BeginTime + c.Delay);
        foreach (var config in ready)
        {
            _spwanBuffer.Remove(config);
            Spwan(config);
        }
    }

    public Fish GetFish(int id)
    {
        Fish fish;
        if (_fishPool.TryGetValue(id, out fish) && fish != null)
        {
            return fish;
        }
        return null;
    }

    /// <summary>
    /// Fish of a server push wait for their start time; see Update.
    /// </summary>
    public void Spwan(List<S_Fish> fishes)
    {
        if (fishes == null)
        {
            return;
        }
        foreach (var fish in fishes)
        {
            _spwanBuffer.Add(new FishActionConfig(fish));
        }
    }

    /// <summary>
    /// Fish already swimming when the player enters the table: each takes its place on its path
    /// from the time elapsed since it started.
    /// </summary>
    public void SpwanImmediately(List<S_Fish> fishes)
    {
        if (fishes == null)
        {
            return;
        }
        foreach (var fish in fishes)
        {
            Spwan(new FishActionConfig(fish));
        }
    }

    public Fish Spwan(FishActionConfig config)
    {
        Fish existing = GetFish(config.ID);
        if (existing != null)
        {
            return existing;
        }
        Fish fish = Spwan(config.ClientFishType);
        if (fish == null)
        {
            return null;
        }
        fish.ActionConfig = config;
        fish.FishStatus = Fish.FishStatusEnum.Normal;
        _fishPool[config.ID] = fish;
        return fish;
    }

    /// <summary>
    /// Spawns a fish of the type without a config and without keeping it (used to warm the pool).
    /// </summary>
    public Fish Spwan(int fishType)
    {
        Transform trans = GetComponent<SpawnPool>().Spawn(fishType.ToString());
        if (trans == null)
        {
            return null;
        }
        trans.SetParent(transform, false);
        return trans.GetComponent<Fish>();
    }

    public void DeSpwan(Transform trans)
    {
        if (trans == null)
        {
            return;
        }
        Fish fish = trans.GetComponent<Fish>();
        if (fish != null)
        {
            Fish kept;
            if (_fishPool.TryGetValue(fish.FishID, out kept) && kept == fish)
            {
                _fishPool.Remove(fish.FishID);
            }
        }
        SpawnPool pool = GetComponent<SpawnPool>();
        if (pool.Spwaned.Contains(trans))
        {
            pool.Despawn(trans);
        }
    }

    public void DeSpwan(Fish fish)
    {
        if (fish != null)
        {
            DeSpwan(fish.transform);
        }
    }

    /// <summary>
    /// Removes the fish with this id, whether it swims or still waits in the buffer.
    /// </summary>
    public void DeSpwan(int id)
    {
        _spwanBuffer.RemoveAll(c => c.ID == id);
        Fish fish = GetFish(id);
        _fishPool.Remove(id);
        if (fish != null)
        {
            DeSpwan(fish.transform);
        }
    }

    public void ClearSpwanBuffer()
    {
        _spwanBuffer.Clear();
    }
}
