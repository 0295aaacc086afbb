/*
 * Serializable record of a timer, a status string and one winner entry.
 */
using System;
using UnityEngine;

[Serializable]
public class S_CenterWarBalanceInfo
{
    public int timer;
    public string status;
    public S_CenterWarWinPlayer War;
}
