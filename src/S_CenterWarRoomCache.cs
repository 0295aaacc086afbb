/*
 * Serializable room snapshot of multiplier values, rank rows, coin, level, user count, timer and
 * status.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//房间初始化发送
[Serializable]
public class S_CenterWarRoomCache
{
    public long userMulti;
    /// <summary>
    /// This field is long here but int in S_CenterRoomCacheTable.
    /// </summary>
    public long multiCount;
    public List<S_CenterWarRankItem> warMulti;
    public long warCoin;
    public int warLevel;
    public int userCount;
    public int timer;
    public string gameStatus;
}
