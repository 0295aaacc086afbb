/*
 * Spawns a burst of reward pickups at a point, scatters each one to a random spot near it inside
 * the screen, then flies them all to a target and destroys them. A burst holds up to 20 diamonds,
 * one gold piece and the listed items. Drop builds a map from each spawned object to its scatter
 * position and records which one lies farthest from the target. It then starts one ApplyAnimation
 * coroutine per object: grow and move out together, a fixed hold, an extra per-object delay, a
 * constant-speed flight to the target, then Destroy. Nearer pickups get shorter delays, so they
 * arrive first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DropManager : MonoBehaviour
{

    private const float MoveOutTime = 0.3f;

    private const float StayTime = 0.5f; // 停留时间

    private const float DelayTime = 0.5f; // 整个过程延时时间

    private const float ItemSize = 100f; // 单个体积

    /// <summary>
    /// World units per second for the final flight, so flight time grows with distance: 400 units
    /// take 0.5 s.
    /// </summary>
    private const float MoveInSpeed = 800f;

    

    int diamonCount;


    public GameObject Diamon_EvlaNor;//冲霄钻石
    public GameObject rootcanvas;


    public void Drop(DropInfo info,Vector2 pos, Vector2 targetPos)
    {
        // The scatter area is sized from the counts before any object exists, so more pickups
        // spread over a larger area.
        Vector2 totleSize = GetTotleSize(info);
        Dictionary<GameObject, Vector2> posDic = new Dictionary<GameObject, Vector2>();
        float maxLeng = 0;

        // Diamonds are capped at 20 objects however large info.jewel is.
        int count = GetJewelCount(info.jewel); 
        diamonCount = count;
        for(int i = 0; i < count; i++)
        {
            GameObject prefab = ResourcesManager.LoadDropitemPrefab(DropTypeEnum.Diamond);
            if(prefab == null)
            {
                continue;
            }
            GameObject object1 = (GameObject)GameObject.Instantiate(prefab, pos, Quaternion.identity);
            posDic[object1] = GetPos(pos, totleSize); 
            if(maxLeng < Vector2.Distance(posDic[object1], targetPos))
            {
                maxLeng = Vector2.Distance(posDic[object1], targetPos);
            }
        }

        if(info.gold != 0)
        {
            GameObject prefab = ResourcesManager.LoadDropitemPrefab(DropTypeEnum.Gold);
            // Gold is created far off at x 10000 rather than at pos. MoveOut starts its tween from
            // pos, so the gold still bursts from the same point as the others.
            GameObject object2 = (GameObject)GameObject.Instantiate(prefab, new Vector3(10000,0,0), Quaternion.identity);
            posDic[object2] = GetPos(pos, totleSize);
            if (maxLeng < Vector2.Distance(posDic[object2], targetPos))
            {
                maxLeng = Vector2.Distance(posDic[object2], targetPos);
            }
        }

        if(info.items != null)
        {
            foreach(DropItem item in info.items)
            {
                GameObject prefab = null;
                // Ids that have a fragment image use the shared fragment prefab. Any other id is
                // cast straight to DropTypeEnum to pick its prefab.
                if (Utility.GetFragmentSmallImageURL(item.id) != null)
                {
                    prefab = ResourcesManager.LoadDropitemPrefab(DropTypeEnum.Fragment);
                }
                else
                {
                    prefab = ResourcesManager.LoadDropitemPrefab((DropTypeEnum)item.id);
                }
                if (prefab == null)
                {
                    continue;
                }
                GameObject object3 = (GameObject)GameObject.Instantiate(prefab, pos, Quaternion.identity);
                posDic[object3] = GetPos(pos, totleSize);
                if (maxLeng < Vector2.Distance(posDic[object3], targetPos))
                {
                    maxLeng = Vector2.Distance(posDic[object3], targetPos);
                }
            }
        }

        foreach (KeyValuePair<GameObject, Vector2> kvalue in posDic)
        {
            GameObject go = kvalue.Key;
            Vector2 v2 = kvalue.Value;
            // The delay scales with distance relative to the farthest pickup. With maxLeng 400, a
            // pickup 200 away waits an extra 0.25 s (200 / 400 × 0.5), and the farthest waits the
            // full 0.5 s.
            float delay = Vector2.Distance(v2, targetPos) / maxLeng * StayTime;
            StartCoroutine(ApplyAnimation(go, pos, v2, targetPos, delay));
        }
    }

    private Vector2 GetTotleSize(DropInfo info)
    {
        float size = 0;
        float count = 0;
        count += GetJewelCount(info.jewel);
        if (info.gold != 0)
        {
            count += 1;
        }
        if(info.items != null)
        {
            foreach(DropItem item in info.items)
            {
                count += item.count;
            }
        }
        // Each unit counted adds half of ItemSize squared of area. Items add item.count each, not
        // 1. The square root gives the height, and the width is stretched by the camera aspect: 8
        // units give 40000, so the height is 200 and the width is 200 × aspect.
        size = count * ItemSize * ItemSize * 0.5f;
        return new Vector2(Mathf.Sqrt(size) * Camera.main.aspect, Mathf.Sqrt(size));
    }

    private int GetJewelCount(int count)
    {
        return count > 20 ? 20 : count;
    }

    /// <summary>
    /// Half extents of the orthographic view measured around world zero; the camera's own position
    /// is not used.
    /// </summary>
    float ScreenMaxY{
        get { return Camera.main.orthographicSize; }
    }
    float ScreenMinY
    {
        get { return -ScreenMaxY; }
    }
    float ScreenMaxX
    {
        get { return Camera.main.orthographicSize * Camera.main.aspect; }
    }
    float ScreenMinX
    {
        get { return -ScreenMaxX; }
    }

    private Vector2 GetPos(Vector2 pos, Vector2 size)
    {
        float xPos = pos.x + UnityEngine.Random.Range(-1f, 1f) * size.x / 2;
        float yPos = pos.y + UnityEngine.Random.Range(-1f, 1f) * size.y / 2;


        // A coordinate past an edge is pulled back by its overshoot, which lands it exactly on the
        // edge. For example, max 5 and x 7 gives 7 − 2 = 5. The clamp below then keeps it 50 units
        // inside.
        if (xPos > ScreenMaxX)
        {
            xPos -= Mathf.Abs(ScreenMaxX - xPos);
        }
        if (xPos < ScreenMinX)
        {
            xPos += Mathf.Abs(ScreenMinX - xPos);
        }

        if (yPos > ScreenMaxY)
        {
            yPos -= Mathf.Abs(ScreenMaxY - yPos);
        }
        if (yPos < ScreenMinY)
        {
            yPos += Mathf.Abs(ScreenMinY - yPos);
        }

        xPos = Mathf.Clamp(xPos, ScreenMinX + 50 ,ScreenMaxX - 50);
        yPos = Mathf.Clamp(yPos, ScreenMinY + 50, ScreenMaxY - 50);

        return new Vector2(xPos, yPos);
    }


    /// <summary>
    /// ScaleOut is not awaited, so the grow-in overlaps the 0.3 s move-out. Destroy runs only after
    /// the move-in wait has elapsed.
    /// </summary>
    public IEnumerator ApplyAnimation(GameObject moveGameObject, Vector3 from, Vector3 to, Vector3 target, float delay)
    {
        ScaleOut(moveGameObject);
        yield return StartCoroutine(MoveOut(moveGameObject, from, to));
        yield return new WaitForSeconds(StayTime);
        yield return new WaitForSeconds(delay);
        yield return StartCoroutine(MoveIn(moveGameObject, target));
        Destroy(moveGameObject); 
    }


    private void ScaleOut(GameObject moveGameObject)
    {
        // The prefab's own x scale is the end size. The object grows from zero over 0.45 s and
        // overshoots slightly with easeOutBack.
        float tempScale = moveGameObject.transform.localScale.x;
        LeanTween.value(moveGameObject, delegate (float v) 
		{
			moveGameObject.transform.localScale = new Vector3(v, v, v);
		}, 0f, tempScale, 0.45f).setEase(LeanTweenType.easeOutBack);
    }

    private IEnumerator MoveOut(GameObject moveGameObject, Vector3 from, Vector3 to)
    {
        LeanTween.move(moveGameObject, to, MoveOutTime).setFrom(from).setEase(LeanTweenType.easeOutBack); 
        // LeanTween runs on its own, so this wait is what makes the coroutine last as long as the
        // tween.
        yield return new WaitForSeconds(MoveOutTime);
    }

    private IEnumerator MoveIn(GameObject moveGameObject, Vector3 target)
    {
        // Flight time is measured from where the object sits after move-out has finished.
        float time = Vector2.Distance(moveGameObject.transform.position, target) / MoveInSpeed;

        LeanTween.move(moveGameObject, target, time).setEase(LeanTweenType.easeOutQuart);
        yield return new WaitForSeconds(time);

    }

}
