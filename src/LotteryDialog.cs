/*
 * Spawns pooled dialog prefabs for the scene. Spwan pulls the prefab whose name matches a
 * PrefabTypeEnum value from the SpawnPool on this object, runs its DialogBase.Create and parents
 * it under this transform; DeSpwan returns it to the pool and runs Dispose.
 */
using UnityEngine;
using UnityEngine.UI;

public class LotteryDialog : MonoBehaviour {
	
	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		Instance = null;
	}

	public static LotteryDialog Instance = null;

	public enum PrefabTypeEnum
	{
		LotteryTrend, LotteryRankList, Shop,GoldQuickPay,VIPQuickPay,DiamonQuickPay,
		PayWay, VIP, WaterDice, WaterSlotRank,Share,SceneTransition,CrazyLoading,FirstPay,PreferentialRecharge,NobleGift,MessageText,
		RegisterAccount,Addiction,ImageAuthenCode,ConvertPhone, CheckUserLisence
	}

	public Transform Spwan(PrefabTypeEnum type)
	{
		// The enum member's name is the pool key, so each member must match a pool prefab name
		// exactly.
		Transform trans = GetComponent<PathologicalGames.SpawnPool>().Spawn(type.ToString());

		DialogBase script = trans.GetComponent<DialogBase>();
		if (script != null)
		{
			script.Create();
		}

		trans.transform.parent = null;

		trans.transform.SetParent(transform, false);
		return trans;
	}

	public void DeSpwan(Transform trans)
	{
		GetComponent<PathologicalGames.SpawnPool>().Despawn(trans);
		DialogBase script = trans.GetComponent<DialogBase>();
		if (script != null)
		{
			script.Dispose();
		}
	}
}
