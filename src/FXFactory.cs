using PathologicalGames;
using UnityEngine;

/// <summary>
/// Pooled effects of the fishing table. Prefabs in the attached SpawnPool are named exactly as the
/// FXTypeEnum members.
/// </summary>
public class FXFactory : MonoBehaviour
{
    public static FXFactory Instance;

    public enum FXTypeEnum
    {
        Bankruptcy,
        Bomb,
        BombAim,
        BombBossEscape,
        BombParkCrazy,
        BossComming,
        BossCommingText,
        BossCommingWarning,
        BossDeath,
        BossEnter,
        BossLeave,
        BounsFishDie,
        Bubble,
        Chat,
        ChatContent,
        Diaobaole,
        Explosion,
        FX_Switch,
        FrozenText,
        GetCoinFX,
        GoldFinger,
        GoldFingerMulti,
        GroupFishComming,
        GuaidArrow,
        LockGuaid,
        MessageText,
        OneNet,
        SurroundAnimation,
        WorldBoss_Normal_Hit_Effect,
        luckyDraw_FX2
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public Transform Spwan(FXTypeEnum type)
    {
        return Spwan(type.ToString());
    }

    public Transform Spwan(FXTypeEnum type, Vector3 position)
    {
        return Spwan(type.ToString(), position);
    }

    public Transform Spwan(string name)
    {
        Transform trans = GetComponent<SpawnPool>().Spawn(name);
        if (trans != null)
        {
            trans.SetParent(transform, false);
        }
        return trans;
    }

    public Transform Spwan(string name, Vector3 position)
    {
        Transform trans = Spwan(name);
        if (trans != null)
        {
            trans.position = position;
        }
        return trans;
    }

    public void DeSpwan(Transform trans)
    {
        SpawnPool pool = GetComponent<SpawnPool>();
        // Effects may be returned twice (a timer and their own end), so only spawned ones go back.
        if (trans != null && pool.Spwaned.Contains(trans))
        {
            pool.Despawn(trans);
        }
    }
}
