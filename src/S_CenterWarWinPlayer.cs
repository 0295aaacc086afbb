/*
 * Serializable winner record of uid, coin, a float percent, nickname and total.
 */
using System;
using UnityEngine;

[Serializable]
public class S_CenterWarWinPlayer
{
    public int uid;
    public long coin;
    public float percent;
    public string nickname;
    public long total;
}
