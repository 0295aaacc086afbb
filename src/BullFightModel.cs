/*
 * Holds the data classes for bull-fight table state and server messages, a pooled spawner for the
 * game's prefabs, and a cache that sums hero bets by bet type. BullFightFactory picks one of its
 * SpawnPools from a PrefabTypeEnum value and spawns the prefab named by that value's text. DeSpwan
 * finds the owning pool by checking each pool's spawned list. BullFightHeroCache takes hero bet
 * updates and keeps per-type totals in a score list and a hit list.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class S_BullFightRoleInfo
{
    public int chairId;
    /// <summary>
    /// Until it is overwritten, uid holds ConfigManager.GameConfig.Invalid_UID rather than 0.
    /// </summary>
    public int uid = ConfigManager.GameConfig.Invalid_UID;
    public long money;
    public string nickName;
    public string avatar;
    public int level;
    public int vip;
}

public class S_BullFightTable
{
    public string id;
    public string status;
    public int timer;
    public List<S_BullFightRoleInfo> role;
    public List<long> selfMulti;
    public List<long> tableMulti;
    public long pool;
    public List<string> follow;
    public List<long> redPacket;
    public S_BullFightPointRole pointRole;
}

public class S_BullFightGameStart
{
    public long timer;
    public string status;
    public long pool;
}

public class S_BullFighttCardFace
{
    public string face;
    public List<int> card;
    public int type;
    public int multi;
}

public class S_BullFightGameBalance
{
    public long timer;
    public string status;
    public List<List<long>> sceneN;
    public List<List<long>> scene;
    public List<S_BullFighttCardFace> cardFace;
    public long pool;
    public long special;
}

public class S_BullFightMulti
{
    public int uid;
    public long money;
    public int type;
    public int coin;
    public long modify;
}

public class S_MultiCache
{
    public int chairId;
    public long modify;
    public long money;
    public int type;
}

public class S_BullFightBalancePlayer
{
    public int uid;
    public int coin;
    public int multi;
    public int frozen;
    public long modify;
    public long money;
    public long reward;
    public long bankerMoney;
}

/// <summary>
/// Has the same fields as S_BullFightBalancePlayer but is a separate type, so one cannot be
/// assigned to the other.
/// </summary>
public class S_ShakeBalancePlayer
{
    public int uid;
    public int coin;
    public int multi;
    public int frozen;
    public long modify;
    public long money;
    public long reward;
    public long bankerMoney;

}

public class S_BullFightChat
{
    public int chairId;
    public string massage;
    public S_BullFightRoleInfo player;
    public int newChairId;
}

public class S_TakeSeatCallBack
{
    public bool error;
    public int chairId;
    public int code;
    public long rule;
}

public class S_BullFightRankItem
{
    public int uid;
    public string nickname;
    public long score;
    public string avatar;
    public int index;
    public int vip;
}

public class S_BullFightRankListInfo
{
    public List<S_BullFightRankItem> rankList;
    public int uid;
    public long money;
    public string avatar;
    public string nickname;
    public string msg;
    public int rank;
    public S_BullFightRankItem rankInfo;
}

public class S_BullFightOpenRedPacketInfo
{
    public int uid;
    public long modify;
    public long money;
}


public class S_BullFightHeroInfo
{
    public string flag;
    public string nickname;
    public int vip;
    public string avatar;
    public long money;
    public int uid;
}


public class S_BullFightPointRole
{
    public S_BullFightRoleInfo scoWinner;
    public S_BullFightRoleInfo hitWinner;
    public bool hasScoWinner;
    public bool hasHitWinner;
}

public class S_BullFightHeroMultiCache
{
    public int flag;
    public long modify;
    public long money;
    public int type;
    public long coin;
}

public class S_BullFightHeroDetailInfo
{
    public string flag;
    public int uid;
    public long TwentyMCount;
    public long TwentyMulti;
    public long totalReward;
    public long TwentyScore;
    public long TwentyCount;
    public long totalCount;
    public long money;
    public string avatar;
    public string nickname;
}

public class S_PlayerInfoFellowBankerInfo
{
    public int uid;
    public long modify;
    public long money;
    public string avatar;
}



public class BullFightFactory : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it is null until this component's Start has run. BullFightRank and the
    /// red-packet classes reach the factory through it.
    /// </summary>
    public static BullFightFactory Instance;

    /// <summary>
    /// FXPool serves hundred_0 to hundred_4, CoinPool serves coins and bricks, RedPacketPool serves
    /// the floating red-packet button and RankPool serves the rank page. Every other prefab comes
    /// from the SpawnPool on this same GameObject.
    /// </summary>
    public SpawnPool FXPool;
    public SpawnPool CoinPool;
    public SpawnPool RedPacketPool;
    public SpawnPool RankPool;

    void Start()
    {
        Instance = this;
    }

    /// <summary>
    /// Spawns by name, so type.ToString() must match a prefab name in the chosen pool.
    /// DialogBase.Create is called only for prefabs from this object's own pool. For example,
    /// PrefabTypeEnum.BullFightRank goes to RankPool and is returned without Create.
    /// </summary>
    public Transform Spwan(PrefabTypeEnum type)
    {
        SpawnPool pool = null;
        Transform trans = null;

        if (type == PrefabTypeEnum.hundred_0 || type == PrefabTypeEnum.hundred_1 || type == PrefabTypeEnum.hundred_2 || type == PrefabTypeEnum.hundred_3 || type == PrefabTypeEnum.hundred_4)
        {
            pool = FXPool;
            trans = pool.Spawn(type.ToString());
        }
        else if (type == PrefabTypeEnum.BullFightRedPacketButton)
        {
            pool = RedPacketPool;
            trans = pool.Spawn(type.ToString());
        }
        else if (type == PrefabTypeEnum.BullFightCoin || type == PrefabTypeEnum.BullFightBrick)
        {
            pool = CoinPool;
            trans = pool.Spawn(type.ToString());
        }
        else if (type == PrefabTypeEnum.BullFightRank)
        {
            pool = RankPool;
            trans = pool.Spawn(type.ToString());
        }
        else
        {
            pool = GetComponent<SpawnPool>();
            trans = pool.Spawn(type.ToString());
            DialogBase dialog = trans.GetComponent<DialogBase>();
            if (dialog != null)
            {
                dialog.Create();
            }
            
        }
        return trans;
    }

    /// <summary>
    /// Checks this object's own pool first, then FXPool, RedPacketPool and RankPool. A transform
    /// found in none of these is handed to CoinPool without a check, so pass only transforms this
    /// factory spawned.
    /// </summary>
    public void DeSpwan(Transform trans)
    {
        if (GetComponent<SpawnPool>().Spwaned.Contains(trans))
        {
            GetComponent<SpawnPool>().Despawn(trans);
            // Dispose runs after the despawn, as the counterpart of Create in Spwan.
            DialogBase dialog = trans.GetComponent<DialogBase>();
            if (dialog != null)
            {
                dialog.Dispose();
            }
        }
        else if (FXPool.Spwaned.Contains(trans))
        {
            FXPool.Despawn(trans);
        }
        else if (RedPacketPool.Spwaned.Contains(trans))
        {
            RedPacketPool.Despawn(trans);
        }
        else if (RankPool.Spwaned.Contains(trans))
        {
            RankPool.Despawn(trans);
        }
        else
        {
            CoinPool.Despawn(trans);
        }
    }

    public void DisposeAllCoin()
    {
        // Iterates over a copy because despawning can change the pool's spawned list, which would
        // break a foreach over it. Inactive entries are skipped.
        List<Transform> trans = new List<Transform>(CoinPool.Spwaned);
        foreach (var t in trans)
        {
            if (t.gameObject.activeSelf)
            {
                CoinPool.Despawn(t);
            }
        }
    }

    public void DisposeAllCards()
    {
        // Uses the same copy-then-despawn pattern for FXPool, which holds the hundred_0 to
        // hundred_4 prefabs.
        List<Transform> trans = new List<Transform>(FXPool.Spwaned);
        foreach (var t in trans)
        {
            if (t.gameObject.activeSelf)
            {
                FXPool.Despawn(t);
            }
        }
    }

    /// <summary>
    /// Names must match prefab names in the pools. Values without a branch in Spwan, Card1 to Card5
    /// included, are spawned from the factory's own pool.
    /// </summary>
    public enum PrefabTypeEnum
    {
        BullFightCoin,
        MessageText,
        WinPopupNum,
        LosePopupNum,
        hundred_0,
        hundred_1,
        hundred_2,
        hundred_3,
        hundred_4,
        BankerQueue,
        NoSeatPlayer,
        Trend,
        BullFightChat,
        LeftChatPopup,
        RightChatPopup,
        TopChatPopup,
        BullFightRule,
        RewardPool,
        GoldQuickPay,
        BullFightPlayerDetail,
        PayWay,
        VIP,
        RedPacketDialog,
        BullFightRank,
        BullFightBrick,
        BullFightRedPacketButton,
        SpecialPlayerDetail,
        VIPQuickPay,
		Shop,
        Share,
        SceneTransition,
        CrazyLoading,
        FirstPay,
        PreferentialRecharge,
        NobleGift,
        Addiction,
        RegisterAccount,
        ImageAuthenCode,
        ConvertPhone,
        CheckUserLisence,
        Card1, Card2, Card3, Card4, Card5,
    }
}

/// <summary>
/// Accumulates hero bet updates into two lists keyed by bet type, one for the score-winner seat and
/// one for the hit-winner seat. Each list is stamped with a fixed chair id.
/// </summary>
public class BullFightHeroCache
{
    public List<S_MultiCache> HitCache = new List<S_MultiCache>();
    public List<S_MultiCache> ScoreCache = new List<S_MultiCache>();
    public long HitWinnerFinalMoney;
    public long WinScoreFinalMoney;
    
    /// <summary>
    /// These are the fixed chair ids written into every entry of HitCache and ScoreCache
    /// respectively.
    /// </summary>
    private const int HitWinnerChairID = 1;
    private const int ScoreWinnerChairID = 5;
    
    /// <summary>
    /// Flag 1 goes to ScoreCache and flag 2 goes to HitCache. Any other flag adds the same update
    /// to both lists.
    /// </summary>
    public void OnHeroMulti(S_BullFightHeroMultiCache info)
    {
        if (info.flag == 1)
        {
            AddMultiCache(ScoreCache,info,ScoreWinnerChairID);
        }
        else if (info.flag == 2)
        {
            AddMultiCache(HitCache,info,HitWinnerChairID);
        }
        else
        {
            AddMultiCache(ScoreCache,info,ScoreWinnerChairID);
            AddMultiCache(HitCache,info,HitWinnerChairID);
        }
    }

    /// <summary>
    /// Merges by type: an existing entry with the same type gets info.modify added, otherwise a new
    /// entry is appended. Example: ScoreCache holds {type 2, modify 100}. An update with type 2,
    /// modify 50 and money 900 leaves {type 2, modify 150, money 900}. A later type 3 update with
    /// modify 20 and money 880 appends {type 3, modify 20} and sets money to 880 on both entries.
    /// </summary>
    public void AddMultiCache(List<S_MultiCache> multiCache ,S_BullFightHeroMultiCache info, int chairID)
    {
        S_MultiCache spec = null;
        foreach (var cache in multiCache)
        {
            if (cache.type == info.type)
            {
                spec = cache;
                break;
            }
        }
        if (spec != null)
        {
            spec.modify += info.modify;
        }
        else
        {
            S_MultiCache newCache = new S_MultiCache();
            newCache.chairId = chairID;
            newCache.modify = info.modify;
            newCache.money = info.money;
            newCache.type = info.type;
            multiCache.Add(newCache);
        }
        // After merging, every entry's chairId and money are overwritten, so money holds the last
        // update's value for every type.
        foreach (var cache in multiCache)
        {
            cache.chairId = chairID;
            cache.money = info.money;
        }
    } 
}
