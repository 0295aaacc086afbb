/*
 * Plain holder pairing a Vector2 position with a float angle for one movement point.
 */
using UnityEngine;

public class MovePoint {
    public Vector2 Position;
    public float Angle;   
}
