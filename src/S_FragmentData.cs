/*
 * Plain holders for a fragment config whose compose entries carry image URLs, and for a reward
 * record that wraps a DropInfo as lootInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class S_FragmentConfigCompose {
    public int id;
    public string bigUrl;
    public string smallUrl;
}

public class S_FragmentConfig {

    public int type;
    public string name;
    public string generalUrl;
    public List<S_FragmentConfigCompose> compose;
}

public class S_FragmentRewardInfo {
    public int uid;
    public long money;
    public long jewel;
    public DropInfo lootInfo;
}
