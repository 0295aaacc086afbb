/*
 * Spawns UI dialogs and effect objects from two PathologicalGames spawn pools by enum value, and
 * sends them back to the pool they came from. Spwan picks a pool from the enum value, spawns the
 * prefab whose name is the enum member's text, and calls Create on any attached DialogBase.
 * DeSpwan finds which pool's Spwaned set holds the transform, despawns it there, and calls Dispose
 * only for dialog-pool items. Callers reach the component through the static Instance set in
 * Awake, so it must be awake before use.
 */
using UnityEngine;
using PathologicalGames;

public class CenterWarFactory : MonoBehaviour
{
    public static CenterWarFactory Instance;
    /// <summary>
    /// Member names are used as prefab names through ToString, so each must match a prefab in its
    /// pool; for example Shop spawns the prefab named "Shop".
    /// </summary>
    public enum PrefabTypeEnum
    {
        Chip_0,
        Chip_1,
        Chip_2,
        Chip_3,
        Chip_4,
        CenterWarRank,
        CenterWarOnLinePlayers,
        RewardRecord,
        CenterWarRule,
        GameStart,
        GameFight,
        CenterWarFloatNumber,
        TitleLevelUp,
        LevelUp,
        CenterWarBox,
        CenterWarBalance,
        CenterWarChat,
        NewFight,
        CenterWarPopup,
        MessageText,
        SceneTransition,
        GoldQuickPay,
        PayWay,
        VIP,
        Shop,
        CrazyLoading,
        NobleGift,
        VIPQuickPay,
        FirstPay,
        PreferentialRecharge,
        RegisterAccount,
        Addiction,
        ImageAuthenCode,//验证码界面
        ConvertPhone,
        CheckUserLisence
    }

    public SpawnPool DialogPool;
    public SpawnPool FXPool;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = this;
    }

    public Transform Spwan(PrefabTypeEnum type)
    {
        SpawnPool pool = null;
        // Only the types listed here come from DialogPool. Every other member, such as Chip_0 to
        // Chip_4, GameStart and CenterWarPopup, comes from FXPool, so a new dialog type must be
        // added here.
        if (type == PrefabTypeEnum.CenterWarRank || type == PrefabTypeEnum.CenterWarRule || type == PrefabTypeEnum.CenterWarOnLinePlayers
                   || type == PrefabTypeEnum.RewardRecord || type == PrefabTypeEnum.CenterWarChat || type == PrefabTypeEnum.MessageText
                   || type == PrefabTypeEnum.SceneTransition || type == PrefabTypeEnum.GoldQuickPay || type == PrefabTypeEnum.PayWay || type == PrefabTypeEnum.Shop || type == PrefabTypeEnum.VIP || type == PrefabTypeEnum.VIPQuickPay
                   || type == PrefabTypeEnum.NobleGift || type == PrefabTypeEnum.FirstPay || type == PrefabTypeEnum.PreferentialRecharge
                    || type == PrefabTypeEnum.Addiction || type == PrefabTypeEnum.RegisterAccount || type == PrefabTypeEnum.ImageAuthenCode)
        {
            pool = DialogPool;
        }
        else
        {
            pool = FXPool;
        }
        Transform tran = pool.Spawn(type.ToString());
        if (tran != null)
        {
            DialogBase ui = tran.GetComponent<DialogBase>();
            if (ui != null)
            {
                // Create runs on every spawn, including instances reused from the pool.
                ui.Create();
            }
        }
        return tran;
    }

    public void DeSpwan(Transform trans)
    {
        // DialogPool is checked first. A transform held by neither pool is left untouched.
        if (DialogPool.Spwaned.Contains(trans))
        {
            DialogPool.Despawn(trans);
            // Dispose runs after the despawn and only for dialog-pool instances. An FX-pool object
            // that carries a DialogBase is never disposed.
            DialogBase ui = trans.GetComponent<DialogBase>();
            if (ui != null)
            {
                ui.Dispose();
            }
        }
        else if (FXPool.Spwaned.Contains(trans))
        {
            FXPool.Despawn(trans);
        }
    }
}
