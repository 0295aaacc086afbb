// Library stand-in (PathologicalGames PoolManager): a SpawnPool that clones prefabs by name and reuses despawned instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        // Prefab templates of this pool by name; a name not here is asked of Player.LoadPrefab (the start's PrefabFactory).
        public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

        readonly List<Transform> spawned = new List<Transform>();
        readonly Dictionary<string, List<Transform>> despawned = new Dictionary<string, List<Transform>>();
        readonly Dictionary<Transform, string> prefabNames = new Dictionary<Transform, string>();

        // The live spawned instances (the spelling is the callers').
        public List<Transform> Spwaned => spawned;

        // An active instance of that prefab under this pool, named like the prefab.
        public Transform Spawn(string prefabName)
        {
            spawned.RemoveAll(t => t == null);
            Transform inst = null;
            if (despawned.TryGetValue(prefabName, out var free))
            {
                free.RemoveAll(t => t == null);
                if (free.Count > 0) { inst = free[free.Count - 1]; free.RemoveAt(free.Count - 1); }
            }
            if (inst == null)
            {
                if (!prefabs.TryGetValue(prefabName, out var prefab) || prefab == null) prefab = Player.LoadPrefab(prefabName).transform;
                inst = Instantiate(prefab.gameObject, transform).transform;
                prefabNames[inst] = prefabName;
            }
            inst.name = prefabName;
            if (inst.parent != transform) inst.SetParent(transform, false);
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            return inst;
        }

        // Deactivates the instance and keeps it under the pool for the next Spawn of its prefab.
        public void Despawn(Transform instance)
        {
            if (!spawned.Remove(instance))
            {
                Debug.LogError("SpawnPool " + name + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
                return;
            }
            if (instance == null) return;
            instance.gameObject.SetActive(false);
            if (instance.parent != transform) instance.SetParent(transform, false);
            var key = prefabNames.TryGetValue(instance, out var n) ? n : instance.name;
            if (!despawned.TryGetValue(key, out var free)) despawned[key] = free = new List<Transform>();
            free.Add(instance);
        }
    }
}
