/*
 * Serializable record of one online player's uid, nickname, level, avatar, vip and money.
 */
using System;
using UnityEngine;

[Serializable]
public class S_CenterWarOnLinePlayer
{
    public int uid;
    public string nickname;
    public int level;
    public string avatar;
    public int vip;
    public long money;
}
