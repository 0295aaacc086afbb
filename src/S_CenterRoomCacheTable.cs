/*
 * Serializable record of an id, user multiplier, count and a list of outcome entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class S_CenterRoomCacheTable
{
    public int id;
    public long userMulti;
    public int multiCount;
    public List<S_CenterWarOutComeWar> warMulti;
}
