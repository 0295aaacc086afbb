/*
 * Moves a gift along a bent path, lets it animate for a short time and then destroys it;
 * MoveToPosition is a coroutine and must be run with StartCoroutine.
 */
using System.Collections;
using UnityEngine;

public class Gift : MonoBehaviour
{
    public Animator AnimatorControler;

    //到达终点后动画播放的存活时间
    public float AnimationLifeTime;


    public IEnumerator MoveToPosition(Vector3 startPosition, Vector3 endPosition, Vector3 bending, float timeToTravel)
    {
        // The Animator stays off during the flight, runs for AnimationLifeTime seconds after it,
        // and is switched off again before the object is destroyed.
        if (AnimatorControler != null)
        {
            AnimatorControler.enabled = false;
        }
        float timeStamp = Time.time;
        while (Time.time < timeStamp + timeToTravel)
        {
            Vector3 currentPos = Vector3.Lerp(startPosition, endPosition, (Time.time - timeStamp) / timeToTravel);
            // sin(π·t) is zero at both ends and one at the midpoint, so at t = 0.5 the full
            // bending offset is added to the straight-line position.
            currentPos.x += bending.x * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / timeToTravel) * Mathf.PI);
            currentPos.y += bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / timeToTravel) * Mathf.PI);
            currentPos.z += bending.z * Mathf.Sin(Mathf.Clamp01((Time.time - timeStamp) / timeToTravel) * Mathf.PI);
            this.transform.position = currentPos;
            yield return null;
        }
        if (AnimatorControler != null)
        {
            AnimatorControler.enabled = true;
        }
        yield return new WaitForSeconds(AnimationLifeTime);
        if (AnimatorControler != null)
        {
            AnimatorControler.enabled = false;
        }
        Destroy(this.gameObject);
    }
}
