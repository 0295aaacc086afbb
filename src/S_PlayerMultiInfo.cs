/*
 * Serializable record of a uid, an int type, multi, totalMulti and multiCount.
 */
using System;
using UnityEngine;

[Serializable]
public class S_PlayerMultiInfo 
{
    public int uid;
    public int type;
    public long multi;
    public long totalMulti;
    public int multiCount;
}
