/*
 * Spawns and despawns nets from the SpawnPool on this object, looking up prefabs by the type
 * number as a string.
 */
using PathologicalGames;
using UnityEngine;
public class BombNetFactory : MonoBehaviour {
    public static BombNetFactory Instance;
	// Use this for initialization
	void Start () {
	    Instance = this;
	}


    public Transform Spwan(int type)
    {
        var item = GetComponent<SpawnPool>().Spawn(type.ToString());
        item.parent = null;
        // Parents the net under the registered Instance, so Start must have run first.
        item.parent = Instance.transform;
        return item;
    }
    public void DeSpwan(Transform trans)
    {
        GetComponent<SpawnPool>().Despawn(trans);
    }
}
