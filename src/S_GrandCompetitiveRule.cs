/*
 * Plain holder of three rule texts: joining, playing and reward.
 */
using UnityEngine;

public class S_GrandCompetitiveRule {
     public string JoinInRule;
     public string PlayRule;
     public string RewardRule;
}
