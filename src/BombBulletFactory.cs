/*
 * Wraps the SpawnPool on this object to spawn bullets by type, using the type number as the prefab
 * name.
 */
using PathologicalGames;
using UnityEngine;
public class BombBulletFactory : MonoBehaviour
{
    public static BombBulletFactory Instance;
    // Use this for initialization
    void Start ()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }
    public Transform Spwan(int type)
    {
        var item = GetComponent<SpawnPool>().Spawn(type.ToString());
        item.parent = null;
        item.parent = Instance.transform;
        return item;
    }
    public void DeSpwan(Transform trans)
    {
        // Restores the scale so a pooled instance is reused at its normal size.
        trans.localScale = new Vector3(1,1,1);
        GetComponent<SpawnPool>().Despawn(trans);
    }
}
