using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Pooled dialogs and effects of the red-black war table. Dialogs come from the SpawnPool on this
/// GameObject, chips, popups and animations from FXPool; prefabs are named as the enum members.
/// </summary>
public class RBWarFactory : MonoBehaviour
{
    public static RBWarFactory Instance;

    /// <summary>
    /// Chip_0..Chip_5 must stay first: a chip's value is its index in RBWarSelfSeat.Multis.
    /// </summary>
    public enum PrefabTypeEnum
    {
        Chip_0,
        Chip_1,
        Chip_2,
        Chip_3,
        Chip_4,
        Chip_5,
        LeftChatPopup,
        RightChatPopup,
        LosePopupNum,
        WinPopupNum,
        RBWar_Start,
        RBWar_End,
        RBWar_VSstart,
        RBWarWinner,
        MessageText,
        RBWarChatDialog,
        RBWarPlayerInfo,
        RBWarPlayerList,
        RBWarRank,
        RBWarReardPoolDetail,
        RBWarRule,
        RBWarTrendDetail,
        SceneTransition,
        Shop,
        GoldQuickPay,
        VIPQuickPay,
        FirstPay,
        NobleGift,
        PreferentialRecharge,
        RegisterAccount,
        CrazyLoading,
        Addiction,
        ImageAuthenCode,
        ConvertPhone,
        CheckUserLisence
    }

    public SpawnPool FXPool;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private static bool IsFX(PrefabTypeEnum type)
    {
        return type <= PrefabTypeEnum.RBWarWinner;
    }

    public Transform Spwan(PrefabTypeEnum type)
    {
        SpawnPool pool = IsFX(type) && FXPool != null ? FXPool : GetComponent<SpawnPool>();
        Transform trans = pool.Spawn(type.ToString());
        if (trans != null)
        {
            trans.SetParent(pool.transform, false);
            DialogBase dialog = trans.GetComponent<DialogBase>();
            if (dialog != null)
            {
                dialog.Create();
            }
        }
        return trans;
    }

    /// <summary>
    /// A transform that neither pool spawned is left untouched, since DialogBase.Close offers
    /// itself to every factory.
    /// </summary>
    public void DeSpwan(Transform trans)
    {
        if (trans == null)
        {
            return;
        }
        SpawnPool dialogPool = GetComponent<SpawnPool>();
        if (dialogPool != null && dialogPool.Spwaned.Contains(trans))
        {
            dialogPool.Despawn(trans);
            DialogBase dialog = trans.GetComponent<DialogBase>();
            if (dialog != null)
            {
                dialog.Dispose();
            }
        }
        else if (FXPool != null && FXPool.Spwaned.Contains(trans))
        {
            FXPool.Despawn(trans);
        }
    }
}
