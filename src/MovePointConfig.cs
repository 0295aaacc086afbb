/*
 * Plain holder of a movement point's x, y and angle as three separate floats.
 */
using UnityEngine;

public class MovePointConfig {
    public float x;
    public float y;
    public float Angle;
}
