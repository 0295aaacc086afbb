/*
 * Serializable rank row with uid, coin, nickname and a long named totle.
 */
using System;
using UnityEngine;

[Serializable]
public class S_CenterWarRankArrayItem
{
    public int uid;
    public long coin;
    public long totle;
    public string nickname;
}
