// The Game scene (the fishing table) as the start builds it: GameControler with the factories, the seat flip, the
// input listener, one info board and waiting mark a chair, the skill buttons; the fish and bullet templates of the pools.
using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;

namespace Start
{
	public static class GameScene
	{
		public static List<GameObject> Build()
		{
			return BuildTable(typeof(GameControler));
		}

		/// <summary>
		/// The roots of a fishing table run by the given controller (GameControler or a subclass), plus the extra roots
		/// a variant needs (e.g. BombNetFactory); GrandPVP, GoldFingerGame, BoomParkGame and PVPGame build on this.
		/// </summary>
		public static List<GameObject> BuildTable(Type controller, params GameObject[] extra)
		{
			var fish = GameStart.Root("FishFactory", typeof(SpawnPool), typeof(FishFactory));
			RegisterFish((fish != null ? fish.GetComponent<FishFactory>() : FishFactory.Instance).GetComponent<SpawnPool>());
			var bullets = GameStart.Root("BulletFactory", typeof(SpawnPool), typeof(BulletFactory));
			RegisterBullets(bullets.GetComponent<SpawnPool>());
			// Made before the controller: its Awake finds the listener by name and the factories by Instance.
			var roots = GameStart.Roots(
				GameStart.Root("EventListener", typeof(TouchInput), typeof(EventListener)),
				GameStart.Root("SelfSeatCalibration", typeof(SelfSeatCalibration)),
				GameStart.Root("DialogFactory", typeof(SpawnPool), typeof(DialogFactory)),
				GameStart.Root("SoundControler", typeof(AudioSource), typeof(SoundControler)),
				GameStart.Root("FXFactory", typeof(SpawnPool), typeof(FXFactory)),
				GameStart.Root("NetFactory", typeof(SpawnPool), typeof(NetFactory)),
				GameStart.Root("FishSpeakFactory", typeof(SpawnPool), typeof(FishSpeakFactory)),
				fish, bullets);
			roots.AddRange(GameStart.Roots(extra));
			TableDialogs.Add(roots);
			roots.AddRange(TableOverlays.Prepare());
			var table = GameStart.Root("GameControler", typeof(DropManager), controller);
			var c = (GameControler)table.GetComponent(controller);
			GameStart.Size(c, "WaitingForJoins", 4);
			GameStart.Size(c, "InfoBoards", 4);
			GameStart.Size(c, "PropButtons", (int)SkillTypeEnum.Max - 1);
			// The skill buttons' cooldown overlays start hidden (no skill is cooling down).
			c.PropButtons.ForEach(b => b.CDImage.gameObject.SetActive(false));
			GameStart.Size(c, "PopupBubbles", 4);
			GameStart.Size(c, "GiftPrefabs", 10);
			c.CannonPrefab = CannonTemplate();
			Player.LoadPrefab("Chat").GetComponent<Chat>().Scroller.ItemPrefab = Player.LoadPrefab("ChatItem");
			// The multiplier a bomb's explosion shows (G7): one digit renderer a place.
			var multi = Player.LoadPrefab("GoldFingerMulti").GetComponent<GoldFingerAnimation>();
			if (multi.Renders == null || multi.Renders.Count == 0)
				GameStart.Size(multi, "Renders", 8);
			// The flying coins: one size and coin template a denomination. The templates are not children of the flying
			// coins (which fly all their children), and each has its "Coin_q" image.
			var coins = c.FlyCoinPrefab.GetComponent<FlyCoin>();
			coins.CoinSizes = new List<float> { 1f, 1f, 1f };
			coins.CoinPrefabs = coins.CoinSizes.Select((size, i) => Coin(i)).ToList();
			// UI panels that tween their anchored position.
			c.FishingTaskControler.gameObject.AddComponent<RectTransform>();
			// The golden ticket drawer (G11) and the cannon unlock drawer (G5) are the scene's ones.
			var drawer = GameStart.Root("TicketDrawer", typeof(TicketDrawer));
			c.LuckyDrawer = drawer.GetComponent<TicketDrawer>();
			roots.Add(drawer);
			var unlock = GameStart.Root("UnLockCannonDrawer", typeof(UnLockCannonDrawer));
			c.Drawer = unlock.GetComponent<UnLockCannonDrawer>();
			roots.Add(unlock);
			roots.Add(table);
			return roots;
		}

		static GameObject Coin(int denomination)
		{
			var go = Player.LoadPrefab("FlyCoin/Coin" + denomination);
			if (go.transform.Find("Coin_q") == null)
			{
				var image = new GameObject("Coin_q");
				image.AddComponent<CoralSortLayer>();
				image.transform.SetParent(go.transform, false);
			}
			return go;
		}

		/// <summary>The cannon: one gun a skin (and the crazy gun at 10), each with its fire point and animator.</summary>
		static GameObject CannonTemplate()
		{
			var go = Player.LoadPrefab("Cannon");
			var cannon = go.GetComponent<Cannon>();
			// The board is the seat's (InitCannon hands it over); the prefab holds none of its own.
			cannon._board.gameObject.SetActive(false);
			cannon.CannonPrefabs = new List<GameObject>();
			for (int i = 0; i <= 10; i++)
			{
				var gun = Player.LoadPrefab("Cannon/Gun/" + i);
				if (gun.transform.Find("FirePosition") == null)
				{
					var fire = new GameObject("FirePosition");
					fire.transform.SetParent(gun.transform, false);
					fire.transform.localPosition = new Vector3(0, 60, 0);
					gun.AddComponent<Animator>();
				}
				cannon.CannonPrefabs.Add(gun);
			}
			return go;
		}

		/// <summary>
		/// Fish templates by type name (every fish, or the types given): the fish class (NormalFish unless given) with a
		/// collider of its config's size on the Fish layer.
		/// </summary>
		public static void RegisterFish(SpawnPool pool, System.Type fishClass = null, params int[] types)
		{
			foreach (int type in types.Length > 0 ? (IEnumerable<int>)types : ConfigManager.AllFishes)
			{
				// A prefab asset (Resources "Fish/<type>"), so it outlives the loading scene with the kept pool.
				var go = Player.LoadPrefab("Fish/" + type);
				if (go.GetComponent<Collider2D>() == null)
				{
					Player.Populate(go.AddComponent(fishClass ?? typeof(NormalFish)));
					go.layer = LayerMask.NameToLayer("Fish");
					var size = ConfigManager.GetFishConfig(type).ColliderSize;
					go.AddComponent<BoxCollider2D>().size = new Vector2(size.x, size.y);
				}
				pool.prefabs[type.ToString()] = go.transform;
			}
		}

		/// <summary>Bullet templates by cannon type: the bullet with a small trigger collider.</summary>
		public static void RegisterBullets(SpawnPool pool)
		{
			foreach (int type in ConfigManager.CannonTypeConfig.Keys)
			{
				var go = Player.LoadPrefab("Bullet/" + type);
				if (go.GetComponent<Collider2D>() != null)
				{
					pool.prefabs[type.ToString()] = go.transform;
					continue;
				}
				Player.Populate(go.AddComponent<Bullet>());
				// Off the layers the nets look at, so a net finds the fish and not the other bullets.
				go.layer = LayerMask.NameToLayer("Ignore Raycast");
				var collider = go.AddComponent<CircleCollider2D>();
				collider.radius = 10;
				collider.isTrigger = true;
				pool.prefabs[type.ToString()] = go.transform;
			}
		}

		/// <summary>The event system's part for the full-screen listener: a press and release anywhere reach it.</summary>
		public class TouchInput : MonoBehaviour
		{
			void Update()
			{
				var listener = GetComponent<EventListener>();
				if (Input.GetMouseButtonDown(0))
					listener.OnPointerDown(null);
				if (Input.GetMouseButtonUp(0))
					listener.OnPointerUp(null);
			}
		}
	}
}
