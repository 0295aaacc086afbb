using PathologicalGames;
using UnityEngine;

/// <summary>
/// Pooled chips and dialogs of the dice table, from the SpawnPool on this GameObject; prefabs are
/// named as the enum members.
/// </summary>
public class DiceFactory : MonoBehaviour
{
    public static DiceFactory Instance;

    /// <summary>
    /// Chip_0..Chip_5 must stay first: a chip's value is its index in DiceMultiArea's denominations.
    /// </summary>
    public enum PrefabTypeEnum
    {
        Chip_0,
        Chip_1,
        Chip_2,
        Chip_3,
        Chip_4,
        Chip_5,
        Shop
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public Transform Spwan(PrefabTypeEnum type)
    {
        Transform trans = GetComponent<SpawnPool>().Spawn(type.ToString());
        if (trans != null)
        {
            trans.SetParent(transform, false);
            DialogBase dialog = trans.GetComponent<DialogBase>();
            if (dialog != null)
            {
                dialog.Create();
            }
        }
        return trans;
    }

    /// <summary>
    /// A transform this pool did not spawn is left untouched, since DialogBase.Close offers itself
    /// to every factory.
    /// </summary>
    public void DeSpwan(Transform trans)
    {
        SpawnPool pool = GetComponent<SpawnPool>();
        if (trans == null || !pool.Spwaned.Contains(trans))
        {
            return;
        }
        pool.Despawn(trans);
        DialogBase dialog = trans.GetComponent<DialogBase>();
        if (dialog != null)
        {
            dialog.Dispose();
        }
    }
}
