/*
 * Animates betting chips between player seats and table areas. Chips are spawned from RBWarFactory
 * and tracked per area in GoldPools. MoveChipFromSeat2Pool and InitChipPool fill those lists, and
 * the pool-to-seat moves and Dispose despawn the chips in them. A chip's landing spot is drawn at
 * random inside its area's rectangle, and the draw repeats until the chip's corners all lie within
 * the area's polygon. Moves run through LeanTween after a short random delay, so chips land
 * staggered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class RBWarCoinFly : MonoBehaviour
{
    public List<Transform> Area;	//	區域,代表是哪個區域的籌碼
    /// <summary>
    /// Matched to Area by index; a landing spot is accepted only when all four corners of the
    /// chip's box lie inside this collider.
    /// </summary>
    public List<PolygonCollider2D> Polygons;
    public Transform TestNoSeatPlayer;	//	其他玩家的位置
    //	籌碼集,必須要有Area的數量
    [HideInInspector]
    public List<List<GameObject>> GoldPools = new List<List<GameObject>>() {
        new List<GameObject>(),
        new List<GameObject>(),
        new List<GameObject>(),
    };
    //	各區域的框框大小
    public List<Vector2> AreaSize;
	//	籌碼的大小
	public List<Vector2> ChipSize;
	public float FlyBaseTime = 0.6f;   //	籌碼移動的時間
	public float MaxDelayTime = 0.3f;     //	籌碼產生時的緩衝時間

	/// <summary>
	/// InitChipPool returns once its counter passes this, so up to 22 chips are placed.
	/// </summary>
	private const int InitMaxChipCount = 20;
	/// <summary>
	/// Upper bound on chips animated per throw from a seat, however large the counts in chips are.
	/// </summary>
	private const int MaxThrowChipCount = 15;

    //  由座位來製造籌碼
    public IEnumerator MoveChipFromSeat2Pool(Vector3 seatPos, RBWarAreaType area, List<long> chips, bool needDelay = true)
	{
		// Builds one entry per chip counted in chips[i], highest index first, stopping at
		// MaxThrowChipCount; e.g. chips = {0, 2, 20} gives fifteen entries of 2 and none of 1.
		List<int> list = new List<int>();
		for (int i = chips.Count - 1; i >= 0 && list.Count <= MaxThrowChipCount; i--)
		{

			if (chips[i] > 0)
			{
				for (int j = 0; j < chips[i]; j++)
				{
					if (list.Count >= MaxThrowChipCount)
					{
						break;
					}
					list.Add(i);
				}
			}
		}
		foreach (var item in list)
		{
			Transform transform = GenerateChip((RBWarFactory.PrefabTypeEnum)item);
			transform.position = seatPos;
			// The chip joins the pool at once, before its flight starts, so a later move back to a
			// seat also picks up chips still in the air.
			GoldPools[(int)area].Add(transform.gameObject);
			Vector3 randomPos = GetRandomPos(Area[(int)area].position, AreaSize[(int)area].x, AreaSize[(int)area].y, ChipSize[item].x, ChipSize[item].y, Polygons[(int)area]);
            float delay = needDelay ? RandomDelayTiem : 0;
			DelayMove(transform.gameObject, randomPos, delay);
		}
		// All movement runs on LeanTween timers, so the coroutine ends on its first step without
		// waiting for chips to land.
		yield break;
	}

    private float _preSoundTime = 0;
    private void DelayMove(GameObject chip, Vector3 targetPos, float delayTime)
	{
		LeanTween.delayedCall(gameObject, delayTime, delegate
        {
            // The sound plays only when the previous chip started more than 0.05 seconds ago;
            // since the time is stamped for every chip, a tight burst plays it once.
            var time = Time.realtimeSinceStartup - _preSoundTime;
            if (time > 0.05f)
            {
                //  動畫音效
                SoundControler.Instance.PlaySound(SoundTypeEnum.RBBet);
            }
            _preSoundTime = Time.realtimeSinceStartup;
			LeanTween.move(chip, targetPos, 0.3f).setEase(LeanTweenType.easeInOutQuad);
		});
	}

    //  在製造初期，根據金額先分配籌碼
    public void InitChipPool(long money, RBWarAreaType area)
	{
		long num = 0L;
		int num2 = 0;
		// Greedy split from the largest multiplier down, where the strict less-than keeps the
		// total below money; with multipliers 10, 50 and 100 and money 100, the 100 is skipped,
		// one 50 is placed, then four 10s, totalling 90.
		for (int i = SelfSeat.Multis.Count - 1; i >= 0; i--)
		{
			if (money < SelfSeat.Multis[i])
			{
				continue;
			}
			while (num + SelfSeat.Multis[i] < money)
			{
				num += SelfSeat.Multis[i];
				Transform transform = GenerateChip((RBWarFactory.PrefabTypeEnum)i);
				GoldPools[(int)area].Add(transform.gameObject);
				Vector2 randomPos = GetRandomPos(Area[(int)area].position, AreaSize[(int)area].x, AreaSize[(int)area].y, ChipSize[i].x, ChipSize[i].y, Polygons[(int)area]);
				Vector3 vector = (Vector3)randomPos;
				transform.position = vector;
				// num2 is tested before it is incremented, so the return comes on the 22nd chip.
				if (num2++ > InitMaxChipCount)
				{
					return;
				}
			}
		}
	}

	//	由池塘將戰利品移動回自己的頭像
	public IEnumerator MoveChipFromPool2Seat(RBWarAreaType area, Vector3 targetPosition)
	{
		foreach (var item in GoldPools[(int)area])
		{
			MoveGold(item, item.transform.position, targetPosition, FlyBaseTime, RandomDelayTiem,delegate(GameObject obj)
			{
				RBWarFactory.Instance.DeSpwan(obj.transform);
			});
		}
		// Default delays are at most 0.29 s and the flight 0.6 s, so chips land before this
		// one-second wait ends.
		yield return new WaitForSeconds(1f);
	}

    //  由池塘將戰利品移動回自己的頭像
    public IEnumerator MoveChipFromPool2Seat(List<GameObject> chips, Vector3 targetPosition)
    {
        if (chips == null)
            yield break;
        foreach (var chip in chips)
        {
            MoveGold(chip, chip.transform.position, targetPosition, FlyBaseTime, RandomDelayTiem, delegate (GameObject obj) {
                RBWarFactory.Instance.DeSpwan(obj.transform);
            });
        }
        yield return new WaitForSeconds(1f);
    }

	/// <summary>
	/// With a null from, the tween starts at the chip's current position; the callback receives the
	/// chip after the tween completes.
	/// </summary>
	private void MoveGold(GameObject gold, Vector3? from, Vector3 to, float flyTime, float delayTime, GenericDelegate<GameObject> action)
	{
		StartCoroutine(DelayCall(delayTime, delegate
		{
			LTDescr lTDescr = LeanTween.move(gold, to, flyTime).setEase(LeanTweenType.easeOutCubic);
			lTDescr.onComplete = (Action)Delegate.Combine(lTDescr.onComplete, (Action)delegate
			{
				if (action != null)
				{
					action(gold);
				}
			});
			if (from.HasValue)
			{
				lTDescr.setFrom(from.Value);
			}
		}));
	}

	public IEnumerator DelayCall(float time, GenericDelegate action)
	{
		yield return new WaitForSeconds(time);
		action();
	}

	private Transform GenerateChip(RBWarFactory.PrefabTypeEnum chipType)
	{
		Transform transform = RBWarFactory.Instance.Spwan(chipType);
		// The integer range gives a tilt of -30 to 29 degrees.
		int z = UnityEngine.Random.Range(-30, 30);
		Utility.SetRotation(transform, z);
		return transform;
	}

	private float RandomDelayTiem
	{
		get
		{
			// Integer Range excludes 30, giving delays from 0 to 0.29 seconds in 0.01 steps.
			return (float)UnityEngine.Random.Range(0, 30) * 0.01f;
		}
	}

    //	取得區域中的地圖，這要用的方法
    private Vector2 GetRandomPosInRect(Vector2 position, float width, float height)
    {
        float x = UnityEngine.Random.Range(position.x - width / 2, position.x + width / 2);
        float y = UnityEngine.Random.Range(position.y - height / 2, position.y + height / 2);

        return new Vector2(x, y);
    }
    private bool GetIsRandomPosInPolygon(Vector2 position, float width, float height, PolygonCollider2D polygon)
    {
        float halfWidth = width / 2;
        float halfHeight = height / 2;

        Vector2 posLU = new Vector2(position.x - halfWidth, position.y + halfHeight);
        Vector2 posLD = new Vector2(position.x - halfWidth, position.y - halfHeight);
        Vector2 posRU = new Vector2(position.x + halfWidth, position.y + halfHeight);
        Vector2 posRD = new Vector2(position.x + halfWidth, position.y - halfHeight);

        var result = polygon.OverlapPoint(posLU) &&
            polygon.OverlapPoint(posLD) &&
            polygon.OverlapPoint(posRU) &&
            polygon.OverlapPoint(posRD);

        return result;
    }
    private Vector2 GetRandomPos(Vector2 areaPos, float areaWidth, float areaHeight, float chipWidth, float chipHeight, PolygonCollider2D polygon)
    {
        // Keeps drawing points until one fits, so it returns only if the chip box fits inside the
        // polygon somewhere within the rectangle.
        while (true)
        {
            var randPos = GetRandomPosInRect(areaPos, areaWidth, areaHeight);
            if (GetIsRandomPosInPolygon(randPos, chipWidth, chipHeight, polygon))
            {
                return randPos;
            }
        }
    }
    public void Dispose()
	{
		// Despawns every chip in each pool; the lists are left as they are.
		foreach (var blockItem in GoldPools)
		{
			for (int i = 0; i < blockItem.Count; i++)
			{
				RBWarFactory.Instance.DeSpwan(blockItem[i].transform);
			}
		}
	}
}
