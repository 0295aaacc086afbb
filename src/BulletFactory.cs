using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Spawns the bullets of the table from the SpawnPool on this GameObject (prefabs named by the
/// cannon type) and keeps the live bullets by id: a client bullet by its local id until the
/// server's id replaces it (ResetID), any other bullet by the server's id.
/// </summary>
public class BulletFactory : MonoBehaviour
{
    public static BulletFactory Instance;

    private readonly Dictionary<ulong, Bullet> _bulletPool = new Dictionary<ulong, Bullet>();

    public Dictionary<ulong, Bullet> BulletPool
    {
        get { return _bulletPool; }
    }

    /// <summary>
    /// Bullets still waiting for the server's id.
    /// </summary>
    public int ClientBulletCount
    {
        get
        {
            int count = 0;
            foreach (var bullet in _bulletPool.Values)
            {
                if (bullet != null && bullet.Config != null && bullet.Config.IsClientBullet)
                {
                    count++;
                }
            }
            return count;
        }
    }

    /// <summary>
    /// Bullets of the player's own cannon still in flight.
    /// </summary>
    public int SelfBulletCount
    {
        get
        {
            if (GameControler.Instance == null || GameControler.Instance.Me == null)
            {
                return 0;
            }
            int chairID = GameControler.Instance.Me.ChairID;
            int count = 0;
            foreach (var bullet in _bulletPool.Values)
            {
                if (bullet != null && bullet.Config != null && bullet.Config.ChairID == chairID)
                {
                    count++;
                }
            }
            return count;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    private static ulong KeyOf(BulletActionConfig config)
    {
        return config.IsClientBullet ? config.ClientBulletID : config.ID;
    }

    public void Spwan(BulletActionConfig config)
    {
        Transform trans = GetComponent<SpawnPool>().Spawn(config.CannonType.ToString());
        if (trans == null)
        {
            return;
        }
        trans.SetParent(transform, false);
        Bullet bullet = trans.GetComponent<Bullet>();
        if (bullet == null)
        {
            return;
        }
        bullet.Config = config;
        _bulletPool[KeyOf(config)] = bullet;
    }

    public Bullet GetBullet(ulong id)
    {
        Bullet bullet;
        if (_bulletPool.TryGetValue(id, out bullet) && bullet != null)
        {
            return bullet;
        }
        return null;
    }

    /// <summary>
    /// The server answered a client bullet: it is kept under the server's id from now on.
    /// </summary>
    public void ResetID(ulong oldID, ulong newID)
    {
        Bullet bullet = GetBullet(oldID);
        if (bullet == null)
        {
            return;
        }
        _bulletPool.Remove(oldID);
        bullet.ResetBulletID(newID);
        _bulletPool[newID] = bullet;
    }

    /// <summary>
    /// The server rejected a client bullet: it hits nothing more and no longer waits for an id.
    /// </summary>
    public void Discarded(ulong clientID)
    {
        Bullet bullet = GetBullet(clientID);
        if (bullet == null)
        {
            return;
        }
        bullet.Discarded();
        bullet.Config.IsClientBullet = false;
    }

    public void DeSpwan(Transform trans)
    {
        if (trans == null)
        {
            return;
        }
        Bullet bullet = trans.GetComponent<Bullet>();
        if (bullet != null)
        {
            ulong key = 0;
            bool found = false;
            foreach (var pair in _bulletPool)
            {
                if (pair.Value == bullet)
                {
                    key = pair.Key;
                    found = true;
                    break;
                }
            }
            if (found)
            {
                _bulletPool.Remove(key);
            }
        }
        SpawnPool pool = GetComponent<SpawnPool>();
        if (pool.Spwaned.Contains(trans))
        {
            pool.Despawn(trans);
        }
    }

    /// <summary>
    /// Returns every live bullet to the pool.
    /// </summary>
    public void Dispose()
    {
        foreach (var bullet in new List<Bullet>(_bulletPool.Values))
        {
            if (bullet != null)
            {
                DeSpwan(bullet.transform);
            }
        }
        _bulletPool.Clear();
    }
}
