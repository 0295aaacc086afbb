using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Pooled dialogs and effects of the slot-machine table, from the SpawnPool on this GameObject;
/// prefabs are named as the enum members. Open dialogs are kept on DialogStack so Escape only
/// leaves the table when none is open.
/// </summary>
public class SlotMachineFactory : MonoBehaviour
{
    public static SlotMachineFactory Instance;

    public enum PrefabTypeEnum
    {
        BalanceAnimation,
        FlyIcon,
        FirstRewardPlayer,
        RewardPoolInfomation,
        SlotMachineBalanceTimer,
        SlotMachineChatPopup,
        MessageText,
        SlotBankerQueue,
        SlotMachineChat,
        SlotMachineRankList,
        SlotMachineReward,
        SlotMachineRule,
        SlotNoSeatPlayer,
        SlotPlayerDetail,
        SceneTransition,
        Setting,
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

    private Stack<Transform> _dialogStack = new Stack<Transform>();
    public Stack<Transform> DialogStack
    {
        get { return _dialogStack; }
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
        SpawnPool pool = GetComponent<SpawnPool>();
        Transform trans = pool.Spawn(type.ToString());
        if (trans != null)
        {
            trans.SetParent(transform, false);
            DialogBase dialog = trans.GetComponent<DialogBase>();
            if (dialog != null)
            {
                _dialogStack.Push(trans);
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
            if (_dialogStack.Contains(trans))
            {
                List<Transform> rest = new List<Transform>(_dialogStack);
                rest.Remove(trans);
                rest.Reverse();
                _dialogStack = new Stack<Transform>(rest);
            }
            dialog.Dispose();
        }
    }
}
