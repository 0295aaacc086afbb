/*
 * Serializable pair of a player uid and a long money amount.
 */
using System;
using UnityEngine;

[Serializable]
public class S_CenterWarBalancePlayerInfo 
{
    public int uid;
    public long money;
}
