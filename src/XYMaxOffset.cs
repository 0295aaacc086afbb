/*
 * Holds inspector-set minimum and maximum X and Y offsets and has no behaviour.
 */
using UnityEngine;

public class XYMaxOffset : MonoBehaviour
{
    public float XMinOffset;
    public float XMaxOffset;
    public float YMinOffset;
    public float YMaxOffset;
}
