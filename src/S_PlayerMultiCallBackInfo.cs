/*
 * Serializable record of modifyMoney, lastMulti, multiLevel and money, all long except the int
 * level.
 */
using System;
using UnityEngine;

[Serializable]
public class S_PlayerMultiCallBackInfo
{
    public long modifyMoney;
    public long lastMulti;
    public int multiLevel;
    public long money;
}
