/*
 * Declares a uid, nickname, total and coin record, plus S_CenterWarOutComeItem, which wraps one of
 * them.
 */
using System;
using UnityEngine;

[Serializable]
public class S_CenterWarOutComeWar
{
    public int uid;
    public string nickname;
    public long total;
    public long coin;
}
[Serializable]
public class S_CenterWarOutComeItem
{
    public S_CenterWarOutComeWar War;
}
