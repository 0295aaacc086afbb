/*
 * Spawns and returns fruit-machine prefabs from one of two PathologicalGames pools: the listed
 * animation effects come from EffectPool, everything else from the pool on this object. The enum
 * member name is passed to Spawn as the prefab name, so it must match a pooled prefab. Spawned
 * objects that carry a DialogBase are created on spawn and disposed on despawn from the main pool.
 * Instance is set in Start, so callers can reach it only after Start has run.
 */
using System;
using PathologicalGames;
using UnityEngine;

public class FriutMachineFactory : MonoBehaviour
{
    public static FriutMachineFactory Instance;

    public enum PrefabTypeEnum : int
    {
        MessageText = 0,//信息框
        CatTransFormed = 1,//猫猫转换
        GrandSlam = 2,//大满贯
        SendLamp = 3,
        SmallFourXi = 4,//小四喜
        Ternary = 5,//三元
        Setting = 6,//设置界面
        SceneTransition = 7,//转换场景
        FruitHistory = 8,//历史界面
        BigSlam = 9,//大满贯
        MiniCatTransform = 10,//转换为迷你图标动画
        CrazyLoading = 11,//疯狂等待
        FruitMachineRule = 12,
        FirstPay = 13,
        PreferentialRecharge = 14,//优惠充值
        Shop = 15,// 购物界面
        GoldQuickPay = 16, //金币界面充值
        PayWay = 17,//支付方式
        VIP = 18,//VIP对话框
        Addiction = 19, //防沉迷
        RegisterAccount = 20,//帐号注册
        ImageAuthenCode = 21,//图形验证码
        ConvertPhone = 22,//转换手机 
        CheckUserLisence = 23,//检测用户授权
    }

    public SpawnPool EffectPool;

    /// <summary>
    /// Applied only to BigSlam, after every spawn's position has been reset to zero.
    /// </summary>
    private readonly Vector3 DefaultV3 = new Vector3(0, 70, 0);

    void Start()
    {
        FriutMachineFactory.Instance = this;
    }

    public Transform Spawn(PrefabTypeEnum type)
    {
        PathologicalGames.SpawnPool sp;
        if (type == PrefabTypeEnum.CatTransFormed
            || type == PrefabTypeEnum.GrandSlam
            || type == PrefabTypeEnum.SendLamp
            || type == PrefabTypeEnum.SmallFourXi
            || type == PrefabTypeEnum.Ternary
            || type == PrefabTypeEnum.BigSlam
            || type == PrefabTypeEnum.MiniCatTransform
           )
        {
            sp = EffectPool;
        }
        else
        {
            sp = GetComponent<SpawnPool>();
        }
        Transform trans = sp.Spawn(type.ToString());

        trans.localPosition = Vector3.zero;
        if (type == PrefabTypeEnum.BigSlam)
        {
            trans.localPosition = DefaultV3;
        }

        DialogBase db = trans.GetComponent<DialogBase>();
        if (db != null)
        {
            db.Create();
        }
        return trans;
    }

    public void DeSpawn(Transform trans)
    {
        try
        {
            // Checks the main pool first, and only its objects get DialogBase.Dispose; effect-pool
            // objects are just despawned, and a transform in neither pool is left alone.
            if (GetComponent<SpawnPool>().Spwaned.Contains(trans))
            {
                GetComponent<SpawnPool>().Despawn(trans);
                DialogBase db = trans.GetComponent<DialogBase>();
                if (db != null)
                {
                    db.Dispose();
                }
            }
            else if (EffectPool.Spwaned.Contains(trans))
            {
                EffectPool.Despawn(trans);
            }
        }
        catch (Exception)
        {
            throw;
        }
    }
}
