/*
 * Plain holders for world boss start and hit data.
 */
using UnityEngine;

public class S_WorldBossStartInfo {
    public int id;
    public long liveTimer;
    public long pool;
}

public class S_WorldBossHitInfo {
    public bool killBoss;
    public long reward;
    public int chairId;
    public int uid;
    public long money;
    public float x;
    public float y;

    /// <summary>
    /// Builds a new Vector3 with z 0 on each read; for example, x 1.5 and y -2 give (1.5, -2, 0).
    /// </summary>
    public Vector3 Position
    {
        get
        {
            return new Vector3(x, y);
        }
    }
}
