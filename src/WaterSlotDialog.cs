/*
 * Spawns and despawns popup prefabs from a SpawnPool on the same object, choosing each by the name
 * of a PrefabTypeEnum value and placing it under this object.
 */
using UnityEngine;
using PathologicalGames;

public class WaterSlotDialog : MonoBehaviour 
{
    public static WaterSlotDialog Instance = null;

    /// <summary>
    /// Value names must match prefab names in the pool, since Spwan passes type.ToString().
    /// </summary>
    public enum PrefabTypeEnum 
    {
        LotteryTrend,  //彩票跑势
        LotteryRankList,   //博士榜
        Shop, //商店
        GoldQuickPay,
        VIPQuickPay,
        DiamonQuickPay,
        PayWay, // 快速充值
        VIP, //VIP界面
        WaterDice, //骰子界面
        WaterSlotRank,  //排行榜
        Share, //分享
        SceneTransition,   //转场界面
        CrazyLoading,  //等待界面
        FirstPay,  //首充礼包
        PreferentialRecharge,   //优惠充值界面
        NobleGift,  //贵族礼包弹出界面
        MessageText,   //显示消息界面
        RegisterAccount,  //显示补全账号界面
        Addiction,  //防沉迷界面
        ImageAuthenCode,  //补全账号-图形验证码界面
        CheckUserLisence,   //补全账号-账号协议界面
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public Transform Spwan(PrefabTypeEnum type)
    {
        Transform tran = GetComponent<SpawnPool>().Spawn(type.ToString());
        DialogBase dialog = tran.GetComponent<DialogBase>();
        if (dialog != null)
        {
            dialog.Create();
        }
        tran.transform.parent = null;
        // Passing false keeps the prefab's local layout under this object.
        tran.transform.SetParent(transform, false);
        return tran;
    }

    public void DeSpwan(Transform trans)
    {
        GetComponent<SpawnPool>().Despawn(trans);
        // DialogBase popups get Create on spawn and Dispose on despawn.
        DialogBase dialog = trans.GetComponent<DialogBase>();
        if (dialog != null)
        {
            dialog.Dispose();
        }
    }
}
