/*
 * Serializable payload of S_CenterWarRankItem rows plus a single rank and score.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class S_CenterWarRankInfo
{
    public List<S_CenterWarRankItem> rankList;
    public int rank;
    public long score;
}
