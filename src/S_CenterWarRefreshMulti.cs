/*
 * Serializable record of a player's uid, nickname, total, level and multi.
 */
using System;
using UnityEngine;

[Serializable]
public class S_CenterWarRefreshMulti
{
    public int uid;
    public string nickname;
    public long total;
    public int level;
    public long multi;
}
