/*
 * Plain holder of a list of MovePointConfig entries that make up one track.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrackConfig {
    public List<MovePointConfig> MovePoints;
}
