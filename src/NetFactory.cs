using PathologicalGames;
using UnityEngine;

/// <summary>
/// Pooled catch nets; prefabs in the attached SpawnPool are named by the net's cannon type number.
/// </summary>
public class NetFactory : MonoBehaviour
{
    public static NetFactory Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public Transform Spwan(int type)
    {
        Transform trans = GetComponent<SpawnPool>().Spawn(type.ToString());
        if (trans != null)
        {
            trans.SetParent(transform, false);
        }
        return trans;
    }

    /// <summary>
    /// A net already returned (its timer and its effect may both despawn it) is ignored.
    /// </summary>
    public void DeSpwan(Transform trans)
    {
        SpawnPool pool = GetComponent<SpawnPool>();
        if (trans != null && pool.Spwaned.Contains(trans))
        {
            pool.Despawn(trans);
        }
    }
}
