/*
 * A coroutine that moves this transform from a start point to an end point. The path is a straight
 * lerp bent by a sine bulge, and the position is updated once per frame until the travel time has
 * passed.
 */
using UnityEngine;
using System.Collections;

public class CurveMoveControl : MonoBehaviour 
{

    IEnumerator MoveToPosition(Vector3 startPosition, Vector3 endPosition, Vector3 bending, float timeToTravel)
    {
        float timeStamp = Time.time;
        while (Time.time < timeStamp + timeToTravel)
        {       
            Vector3 currentPos = Vector3.Lerp(startPosition, endPosition, (Time.time - timeStamp) / timeToTravel);                   
            // The offset is bending times sin(t·π), with t clamped to 0..1, so it is zero at both
            // ends and full at the midpoint. With bending (0,2,0) and t = 0.5, the point sits 2
            // units above the straight line.
            currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / timeToTravel) * Mathf.PI);
            currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / timeToTravel) * Mathf.PI);
            currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / timeToTravel) * Mathf.PI);           
            transform.position = currentPos;
            yield return null;
        }      
    }
}
