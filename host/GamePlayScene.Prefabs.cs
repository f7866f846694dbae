/*
 * Builds GamePlay's spawner tree and returns its root SpawnManager. Local helpers turn a bare
 * object into a template that carries a trigger and one behaviour script. Each script is wired to
 * the same GameManager, player transform and camera transform taken from the arguments. The
 * SpawnManager gets five child sub-managers, each pointed back at it, and their template fields
 * come from those helpers. The pattern spawner and the ItemManager then reuse some of the same
 * template objects. The legacy ItemManager is built last, its single items matched to fields by
 * name through reflection, and the whole object is switched off before returning.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// GamePlay's spawners: SpawnManager with its five sub-managers and their item templates (each
	/// with its script, a trigger and the tag GameManager.HitItemProcess reads), the lightning on the
	/// camera, and the older all-in-one "ItemManager", wired but inactive.
	/// </summary>
	static SpawnManager GamePlaySpawners(GameManager gm, Transform playerPos, Camera cam, SoundManager sound)
	{
		// Captured once so every local helper below hands out the same camera transform.
		Transform camPos = cam.transform;
		// Heart templates sit outside the scene and carry a trigger of the default radius and a
		// HeartControl; the coin templates below are built through it too, so they carry
		// HeartControl as well.
		GameObject Heart(string name, string tag)
		{
			GameObject go = Blank.Trigger(Blank.Prefab(name, tag));
			HeartControl h = go.AddComponent<HeartControl>();
			h.gameManager = gm;
			h.playerPos = playerPos;
			h.cameraPosition = camPos;
			return go;
		}
		// Takes an existing object rather than naming a new one, so it serves both the prefabs
		// here and ItemManager's in-scene singles; the PackedSprite it adds becomes
		// thisItemSprite.
		GameObject Item(GameObject go)
		{
			ItemControl ic = Blank.Trigger(go).AddComponent<ItemControl>();
			ic.gameManager = gm;
			ic.playerPos = playerPos;
			ic.cameraPosition = camPos;
			ic.thisItemSprite = go.AddComponent<PackedSprite>();
			return go;
		}
		// Fever coins get no player transform, only the GameManager and the camera.
		GameObject FeverCoin(string name, string tag)
		{
			GameObject go = Blank.Trigger(Blank.Prefab(name, tag));
			FeverCoinControl f = go.AddComponent<FeverCoinControl>();
			f.gameManager = gm;
			f.cameraPosition = camPos;
			return go;
		}
		// Heart plus ItemRemove, used only for ItemManager's templates.
		GameObject Removable(string name, string tag)
		{
			GameObject go = Heart(name, tag);
			go.AddComponent<ItemRemove>();
			return go;
		}
		T Sub<T>(GameObject parent) where T : MonoBehaviour { return Blank.Add<T>(typeof(T).Name, parent); }

		SpawnManager sm = Blank.Add<SpawnManager>("SpawnManager");
		sm.playerPos = playerPos;
		sm.gameManager = gm;
		HeartSpawnManager hs = sm.heartSpawnManager = Sub<HeartSpawnManager>(sm.gameObject);
		hs.spawnManager = sm;
		hs.minRange = -100;
		hs.maxRange = 100;
		hs.heart = Heart("Heart", "Heart");
		hs.moveXHeart = Heart("MoveXHeart", "Heart");
		hs.moveYHeart = Heart("MoveYHeart", "Heart");
		hs.halfHeart = Heart("HalfHeart", "Heart");
		hs.largeHeart = Heart("LargeHeart", "Heart");
		// ClearHeart gets its own tag; the other heart kinds all share "Heart".
		hs.clearHeart = Heart("ClearHeart", "ClearHeart");
		hs.flower = Item(Blank.Prefab("Flower", "Flower"));
		hs.leaves = Item(Blank.Prefab("Leaves", "Leaves"));
		CoinSpawnManager cs = sm.coinSpawnManager = Sub<CoinSpawnManager>(sm.gameObject);
		cs.spawnManager = sm;
		cs.minRange = -100;
		cs.maxRange = 100;
		cs.coin = Heart("Coin", "Coin");
		cs.goldCoin = Heart("GoldCoin", "GoldCoin");
		cs.largeGoldCoin = Heart("LargeGoldCoin", "GoldCoin");
		ItemSpawnManager its = sm.itemSpawnManager = Sub<ItemSpawnManager>(sm.gameObject);
		its.spawnManager = sm;
		its.gameManager = gm;
		its.condor = Item(Blank.Prefab("Condor", "Condor"));
		its.cloud = Item(Blank.Prefab("Cloud", "Cloud"));
		its.cloudThunder = Item(Blank.Prefab("CloudThunder", "CloudThunder"));
		// SmallLeaves shares the "Leaves" tag with the heart spawner's leaves, and both meteors
		// share "Bomb".
		its.smallLeaves = Item(Blank.Prefab("SmallLeaves", "Leaves"));
		its.balloon = Item(Blank.Prefab("Balloon", "Balloon"));
		its.ufo = Item(Blank.Prefab("UFO", "UFO"));
		its.redPoison = Item(Blank.Prefab("RedPoison", "RedPoison"));
		its.blackPoison = Item(Blank.Prefab("BlackPoison", "BlackPoison"));
		its.bluePoison = Item(Blank.Prefab("BluePoison", "BluePoison"));
		its.goldWing = Item(Blank.Prefab("GoldWing", "GoldWing"));
		its.grayWing = Item(Blank.Prefab("GrayWing", "GrayWing"));
		its.bomb = Item(Blank.Prefab("Bomb", "Bomb"));
		its.meteor0 = Item(Blank.Prefab("Meteor0", "Bomb"));
		its.meteor1 = Item(Blank.Prefab("Meteor1", "Bomb"));
		PatternSpawnManager ps = sm.patternSpawnManager = Sub<PatternSpawnManager>(sm.gameObject);
		ps.spawnManager = sm;
		// The pattern spawner points at the very templates the heart and coin spawners hold, not
		// at copies.
		ps.heart = hs.heart;
		ps.coin = cs.coin;
		FeverSpawnManager fs = sm.feverSpawnManager = Sub<FeverSpawnManager>(sm.gameObject);
		fs.spawnManager = sm;
		fs.feverCoin = FeverCoin("FeverCoin", "Coin");
		fs.feverGoldCoin = FeverCoin("FeverGoldCoin", "GoldCoin");

		// The bolt strikes one of three columns of the view, so it rides on the camera.
		LightningControl lc = its.lightning = Blank.Add<LightningControl>("LightningControl", cam.gameObject);
		lc.soundManager = sound;
		lc.thunderEffect = Blank.Add<ParticleSystem>("ThunderEffect", lc.gameObject);
		lc.lightning = Blank.Trigger(Blank.Obj("Lightning", lc.thunderEffect.gameObject), 90);
		lc.lightning.tag = "Lightning";
		lc.lightning.AddComponent<ThunderControl>().gameManager = gm;
		lc.lightning.SetActive(false);

		// ItemManager's templates are named as ItemDeactive knows them; its single items wait inactive.
		ItemManager im = Blank.Add<ItemManager>("ItemManager");
		// These templates are new objects, separate from the spawner ones even where the names
		// match, such as "Heart" and "Coin".
		im.playerPos = playerPos;
		im.heartPrefab = Removable("Heart", "Heart");
		im.moveXHeartPrefab = Removable("MoveXHeart", "Heart");
		im.moveYHeartPrefab = Removable("MoveYHeart", "Heart");
		im.halfHeartPrefab = Removable("Heart_Half", "Heart");
		im.clearHeartPrefab = Removable("Heart_Clear", "ClearHeart");
		im.fakeHeartPrefab = Removable("FakeHeart", "Untagged");
		im.coinPrefab = Removable("Coin", "Coin");
		im.goldCoinPrefab = Removable("Coin_Gold", "GoldCoin");
		im.feverCoin = fs.feverCoin;
		im.feverGoldCoin = fs.feverGoldCoin;
		foreach (string name in new[] { "Condor", "Cloud", "Leaves", "Flower", "Balloon", "UFO", "RedPoison", "BlackPoison", "BluePoison", "GoldWing", "GrayWing", "Bomb" })
		{
			GameObject single = Item(Blank.Obj(name, im.gameObject));
			single.tag = name;
			single.AddComponent<ItemDeactive>();
			single.SetActive(false);
			// The field name comes from the object name with its first letter lowered, so
			// "RedPoison" gives "redPoison" and "Bomb" gives "bomb"; "UFO" would give "uFO", hence
			// its own case.
			typeof(ItemManager).GetField(name == "UFO" ? "ufo" : char.ToLower(name[0]) + name.Substring(1)).SetValue(im, single);
		}
		// Switched off only after all its children are wired.
		im.gameObject.SetActive(false);
		return sm;
	}
}
