/*
 * Plain holders for a table snapshot: roles, bullets, fishes, timers, boss state and bomb fishes.
 * A room cache pairs the table with a chair id, and GrandRewardLineItem pairs a score with a
 * DropInfo.
 */
using System.Collections.Generic;

public class GrandRewardLineItem {
    public int score;
    public DropInfo reward;
}

public class S_Table {
    public string id;
    public List<S_Role> role;
    public int scene;
    /// <summary>
    /// Scene times are ulong, unlike the long serverTime below.
    /// </summary>
    public ulong sceneStartTime;
    public ulong sceneElapse;
    public List<S_Bullet> bullets;
    public List<S_Fish> fishes;
    public long unFrozen;
    public long serverTime;
    public int timer;
    public int hitExpTotal;
    public int bossId;
    public long bossCoin;
    public long bossTimer;
    public List<GrandRewardLineItem> rewardLine;
    public long jewelLine;
    public List<int> roleMulti;
    public int bossType;
    public long bossCleanTimer;
    public List<BombFish> bombFish;
}

public class BombFish {
    public int id;
    public int price;
}

public class S_RoomCache {
    public S_Table table;
    public int chairId;
}
