using PathologicalGames;
using UnityEngine;

/// <summary>
/// Pooled speech bubbles of the fish; the SpawnPool on this GameObject holds one prefab named
/// FishSpeakerControl, after the component it carries.
/// </summary>
public class FishSpeakFactory : MonoBehaviour
{
    public static FishSpeakFactory Instance;

    private const string PrefabName = "FishSpeakerControl";

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public Transform Spwan(Vector3 position)
    {
        Transform trans = GetComponent<SpawnPool>().Spawn(PrefabName);
        if (trans != null)
        {
            trans.SetParent(transform, false);
            trans.position = position;
        }
        return trans;
    }

    /// <summary>
    /// The bubble is reset on return, so a reused bubble starts with its full timer and no text.
    /// </summary>
    public void DeSpwan(Transform trans)
    {
        SpawnPool pool = GetComponent<SpawnPool>();
        if (trans == null || !pool.Spwaned.Contains(trans))
        {
            return;
        }
        FishSpeakerControl speaker = trans.GetComponent<FishSpeakerControl>();
        if (speaker != null)
        {
            speaker.OnDispose();
        }
        pool.Despawn(trans);
    }
}
