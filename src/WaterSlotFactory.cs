/*
 * Spawns and despawns pooled objects from the SpawnPool on the same GameObject, choosing each
 * prefab by name; Awake publishes the instance in the static Insance field for other scripts.
 */
using UnityEngine;

public class WaterSlotFactory : MonoBehaviour
{
    public static WaterSlotFactory Insance;

    public enum PrefabTypeEnum
    {
        ScrollAimation,
        ShanShuo,           // 水果机闪烁效果，随机播放
        WaterDice,          // 开骰子界面 
    }

    public Transform Spwan(PrefabTypeEnum prefabType)
    {
        return GetComponent<PathologicalGames.SpawnPool>().Spawn(prefabType.ToString());
    }

    public Transform SpwanLine(int lineType)
    {
        // Line and character numbers are 1-based, so SpwanLine(1) spawns Line_0; border types are
        // used as given.
        string key = string.Format("Line_{0}", lineType - 1);
        return GetComponent<PathologicalGames.SpawnPool>().Spawn(key);
    }

    public Transform SpwanCharacter(int character)
    {
        return GetComponent<PathologicalGames.SpawnPool>().Spawn(string.Format("Character_{0}", character - 1));
    }

    public Transform SpwanBorder(int borderType)
    {
        return GetComponent<PathologicalGames.SpawnPool>().Spawn(string.Format("Border_{0}", borderType));
    }

    public void DeSpwan(Transform instance)
    {
        GetComponent<PathologicalGames.SpawnPool>().Despawn(instance);
    }

    private void Awake()
    {
        Insance = this;
    }
}
