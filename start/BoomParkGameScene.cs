// The BoomParkGame scene as the start builds it: the fishing table run by BoomParkControler, with the bomb bullet
// and bomb blast pools (a template a bomb type), the world boss's fish template and its multiplier reel.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class BoomParkGameScene
	{
		/// <summary>The boom park's world boss fish type (Resources/Config/FishConfig/100, not in the fish list).</summary>
		public const int BossType = 100;

		public static List<GameObject> Build()
		{
			var bullets = GameStart.Root("BombBulletFactory", typeof(SpawnPool), typeof(BombBulletFactory));
			var nets = GameStart.Root("BombNetFactory", typeof(SpawnPool), typeof(BombNetFactory));
			foreach (int type in ConfigManager.GameConfig.BombType.Keys)
			{
				bullets.GetComponent<SpawnPool>().prefabs[type.ToString()] = Player.LoadPrefab("BombBullet/" + type).transform;
				nets.GetComponent<SpawnPool>().prefabs[type.ToString()] = Player.LoadPrefab("BombNet/" + type).transform;
			}
			var roots = GameScene.BuildTable(typeof(BoomParkControler), bullets, nets);
			GameScene.RegisterFish(FishFactory.Instance != null ? FishFactory.Instance.GetComponent<SpawnPool>()
				: roots.Find(r => r.name == "FishFactory").GetComponent<SpawnPool>(), typeof(BombBossFish), BossType);
			var c = roots[roots.Count - 1].GetComponent<BoomParkControler>();
			// The reel of the boss's multiplier: one column.
			c.BossMultiPrefab = Player.LoadPrefab("BombBossMulti");
			var multi = c.BossMultiPrefab.GetComponent<BombBossMulti>();
			GameStart.Size(multi, "items", 1);
			multi.items[0].parent = c.BossMultiPrefab;
			GameStart.Size(multi.items[0], "items", 10);
			// The happy gift pack: two packs, each with its price, old price, reward row and buy button.
			var gift = PVPGameScene.Prefab<HappyGift>(roots, ("NowPrice", 2), ("OldPrice", 2), ("RewardParent", 2), ("BuyButtons", 2));
			gift.rewardItem = Player.LoadPrefab("Attachment");
			return roots;
		}
	}
}
