/*
 * Serializable record of a timer and a status string.
 */
using System;
using UnityEngine;

[Serializable]
public class S_CenterWarStartInfo
{
    public int timer;
    public string status;
}
