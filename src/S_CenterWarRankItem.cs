using System;
using UnityEngine;

[Serializable]
public class S_CenterWarRankItem 
{
        //排名
    public int index;
    //昵称
    public string nickname;
    //玩家ID
    public int uid;
    //金币数量
    public long coin;
    //金豆数量
    public long gold;
}
