/*
 * Draws a lightning chain. Refresh adds one stretched line plus a node at each end for every pair
 * of neighbouring points, all as local children of this object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 闪电特效
/// </summary>
public class Lightning : MonoBehaviour
{
    public GameObject LightningLinePrefab;

    public GameObject LightningPotPrefab;

    public float LineLength;

    public void Refresh(List<Vector3> points)
    {
        for (int i = 0; i < points.Count - 1; i++)
        {
            DrawLine(points[i], points[i + 1]);
        }
    }

    public void DrawLine(Vector3 start, Vector3 end)
    {
        Vector3 local = end - start;
        //角度要恒正
        float angle = Vector3.Angle(local, Vector3.up);
        GameObject line = Instantiate(LightningLinePrefab);
        line.transform.SetParent(transform, false);
        line.transform.localPosition = start;
        float realDistance = Vector3.Distance(start, end);
        float total = realDistance / LineLength;
        // The line is stretched along its local up axis by distance / LineLength, so 300 over a
        // LineLength of 100 gives a y scale of 3; it is then rotated so its up axis follows the
        // segment.
        line.transform.localScale = new Vector3(1, total, 1);
        line.transform.eulerAngles = Quaternion.FromToRotation(Vector3.up, local).eulerAngles;

        //添加头尾节点
        GameObject pot1 = Instantiate(LightningPotPrefab);
        GameObject pot2 = Instantiate(LightningPotPrefab);
        pot1.transform.SetParent(transform, false);
        pot2.transform.SetParent(transform, false);
        pot1.transform.localPosition = start;
        pot2.transform.localPosition = end;
    }
}
