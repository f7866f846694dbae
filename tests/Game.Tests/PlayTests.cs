using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
	GameManager gm;
	PlayerControl pc;
	Transform player;
	HeartSpawnManager hearts;
	ItemSpawnManager items;

	static readonly float Bounce32 = Mathf.Sqrt(20 * 32 * 1500f);

	/// <summary>Saved prefs (the tutorial done, or the first fall freezes time; the sheep at level 1) plus those given, then GamePlay.</summary>
	void Open(params object[] prefs)
	{
		Play.Reset(new object[] { "TutorialStatus", 1, "CharacterLevel0", 1 }.Concat(prefs).ToArray());
		Load();
	}

	void Load()
	{
		Play.Scene("GamePlay");
		gm = Play.Get<GameManager>("GameManager");
		pc = Play.Get<PlayerControl>("Player");
		player = pc.transform;
		hearts = gm.spawnManager.heartSpawnManager;
		items = gm.spawnManager.itemSpawnManager;
	}

	static int Frames(float seconds) { return (int)Math.Round(seconds / Engine.FrameTime); }

	/// <summary>A clone of a spawner's template arrives at the player, named as the spawners name it; one frame runs.</summary>
	GameObject Arrive(GameObject template, float dx = 0, float dy = 0)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(template, player.position + new Vector3(dx, dy, 0), Quaternion.identity);
		go.name = template.name;
		Engine.Step();
		return go;
	}

	/// <summary>Plays on, a heart arriving whenever the falling player drops 150 below the camera, so it stays in view.</summary>
	void Hover(float seconds)
	{
		for (int i = 0; i < Frames(seconds); i++)
			if (player.position.y < gm.cameraPosition.position.y - 150 && pc.movement.verticalSpeed < 0) Arrive(hearts.heart);
			else Engine.Step();
	}

	void StepUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < Frames(seconds) && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	static float Tint() { return RenderSettings.skybox.GetColor("_Tint").r; }

	[Fact]
	public void GameStartShowsTheTutorialOrStartMessageChicksBackgroundMissionAndSkills()
	{
		Open("TutorialStatus", 0);
		Assert.True(gm.tutoJump.activeSelf);
		Assert.False(gm.msgStart.activeSelf);
		Assert.Equal(gm.textManager.tutorial[0], gm.tutoJumpTxt.text);
		Assert.True(GameObject.Find("PiyoPet0") == null);

		// Chicks of kinds 2 and 4 at levels 3 and 5; the sheep at level 11 in a rare costume whose saved
		// skill 102 is fly speed, amount 5 (x10); seed 11 draws mission 7 (checked).
		Play.Reset("TutorialStatus", 1, "PlayerCharacter", 0, "CharacterLevel0", 11,
			"SelectedPiyoAmount", 2, "SelectedPiyoNumber0", 2, "SelectedPiyoNumber1", 4, "PiyoLevel2", 3, "PiyoLevel4", 5,
			"CostumeUseSkill0", 1, "HaveCostumeSkill00", 102, "HaveCostumeSkillAmount00", 5f);
		UnityEngine.Random.seed = 11;
		Load();
		Assert.True(gm.msgStart.activeSelf);
		Assert.False(gm.tutoJump.activeSelf);
		Assert.True(GameObject.Find("PiyoPet0") && GameObject.Find("PiyoPet1"));
		Assert.Null(GameObject.Find("PiyoPet2"));
		Assert.Equal(new[] { "2", "4" }, gm.piyo.Take(2).Select(p => p.currentAnim));
		Assert.Equal(20f, gm.piyoSkillAmount[2]);
		Assert.Equal(3f, gm.piyoSkillAmount[4]);

		int bg = gm.bgNum;
		Assert.Equal(bg, gm.vineControl.bgNum);
		for (int b = 0; b < 4; b++)
		{
			Assert.Equal(b == bg, gm.vineControl.vineParent[b].activeSelf);
			Assert.All(gm.bgCloudControl, layer => Assert.Equal(b == bg, layer.bgCloudFront[b].activeSelf && layer.bgCloudBack[b].activeSelf));
		}
		Assert.Same(gm.skyBox[bg], RenderSettings.skybox);
		Assert.Equal(0.5f, Tint());

		Assert.True(gm.missionPanel.activeSelf);
		Assert.Equal(gm.textManager.missionList[7], gm.missionTxt.text);

		// Level 11 lowers gravity by 10% of 150; every level past 1 adds 4 to the item time bonus.
		Assert.Equal(1485f, pc.movement.gravity);
		Assert.Equal(550f, pc.movement.flySpeed);
		Assert.Equal(40f, gm.itemBonusTime);

		Play.Do("tap GameManager StartGame", "wait 0.3");
		Assert.Null(GameObject.Find("MsgStart"));
		Assert.Equal(200f, gm.missionPanel.transform.localPosition.y, 1);
		Play.Clean();
	}

	[Fact]
	public void ClimbBouncesOnHeartsAndCoinsScoresHeightFollowsWithTheCameraAndWrapsIntoVineMode()
	{
		Open();
		float ground = player.position.y;
		Play.Do("tap GameManager StartGame", "wait 0.3");
		Assert.Null(GameObject.Find("Bottom"));
		Assert.True(player.position.y > ground + 100);

		StepUntil(() => pc.movement.verticalSpeed < 0, 2);
		int score = gm.score, coin = gm.coin;
		GameObject heart = Arrive(hearts.heart, 0, 10);
		Assert.True(heart == null);
		Assert.Equal(Bounce32, pc.movement.verticalSpeed, 1);
		Assert.Equal(score + 1, gm.score);
		StepUntil(() => pc.movement.verticalSpeed < 0, 2);
		score = gm.score;
		Arrive(gm.spawnManager.coinSpawnManager.coin, 0, 10);
		Assert.Equal(Bounce32, pc.movement.verticalSpeed, 1);
		Assert.Equal(score + 1, gm.score);
		Assert.Equal(coin + 1, gm.coin);
		Assert.Equal((coin + 1).ToString(), gm.coinTxt.Text);

		// Height adds to the score, and the camera keeps up with the highest point.
		Assert.InRange(gm.posScore, (int)gm.prePos - 60, (int)gm.prePos);
		Assert.Equal(gm.score + gm.posScore, gm.totalScore);
		Assert.Equal(gm.totalScore.ToString(), gm.scoreTxt.Text);
		Assert.InRange(gm.cameraPosition.position.y, gm.prePos - 150, gm.prePos);

		// Tilted right, the player steers right and wraps at 240; the third wrap starts vine mode.
		float x = player.position.x;
		Play.Do("tilt 0.34");
		Hover(0.3f);
		Assert.True(player.position.x > x + 10);
		int wraps = 0;
		for (int i = 0; i < Frames(8) && !gm.vineControl.vineStatus; i++)
		{
			x = player.position.x;
			Hover(Engine.FrameTime);
			if (player.position.x < x - 240) wraps++;
		}
		Assert.Equal(3, wraps);
		Assert.True(gm.vineControl.vineStatus);
		Assert.Equal(0, pc.warpCount);
		Hover(1);
		Assert.InRange(player.position.x, 240, 250);
		Assert.Equal(0, pc.warpCount);
		Play.Clean();
	}

	[Fact]
	public void SpawnersPlaceHeartsAheadThenCoinsPatternsAndItemsByPhaseAndDownwardInReverse()
	{
		Open();
		SpawnManager sm = gm.spawnManager;
		Play.Do("wait 1");
		// The first phase fills 1200 ahead of the standing player with hearts only.
		Assert.Equal(0, sm.spawnStatus);
		Assert.True(sm.spawnY > player.position.y + 1200);
		var placed = UnityEngine.Object.FindObjectsOfType<HeartControl>().Select(h => h.gameObject)
			.Concat(UnityEngine.Object.FindObjectsOfType<ItemControl>().Select(i => i.gameObject)).ToList();
		Assert.NotEmpty(placed);
		Assert.All(placed, g => Assert.Contains(g.tag, new[] { "Heart", "ClearHeart", "Flower" }));
		Assert.All(placed, g => Assert.InRange(g.transform.position.y, -80, sm.spawnY));

		// The arc pattern (seed 2 picks it, checked): 20 items within 171 above its spawnY, symmetric
		// about x = 0 (slip 2 of issue 5 put one at 163 with no mirror).
		var before = new HashSet<HeartControl>(UnityEngine.Object.FindObjectsOfType<HeartControl>());
		float arcY = sm.spawnY;
		UnityEngine.Random.seed = 2;
		sm.patternSpawnManager.SpawnPattern(arcY);
		Assert.Equal(6, sm.patternSpawnManager.spawnStatus);
		Play.Do("wait 0.5");
		Vector3[] arc = UnityEngine.Object.FindObjectsOfType<HeartControl>().Where(h => !before.Contains(h)).Select(h => h.transform.position).ToArray();
		Assert.Equal(20, arc.Length);
		Assert.All(arc, p => Assert.InRange(p.y, arcY, arcY + 171));
		Assert.All(arc, p => Assert.Contains(arc, q => Mathf.Abs(q.x + p.x) < 0.01f && Mathf.Abs(q.y - p.y) < 0.01f));

		// Climbing on flowers: phase 1 at 30 spawns, phase 2 at 100; the item spawner's items only from 50.
		string[] itemTags = { "Condor", "Cloud", "CloudThunder", "Balloon", "UFO", "RedPoison", "BlackPoison", "BluePoison", "GoldWing", "GrayWing", "Bomb" };
		Func<bool> itemsOut = () => UnityEngine.Object.FindObjectsOfType<ItemControl>().Any(i => itemTags.Contains(i.tag));
		var phases = new List<int> { 0 };
		var counts = new List<int> { sm.spawnCount };
		Play.Do("tap GameManager StartGame");
		for (int i = 0; i < Frames(20) && sm.spawnStatus != 2; i++)
		{
			if (pc.movement.verticalSpeed < 0) Arrive(hearts.flower);
			else Engine.Step();
			if (phases.Last() != sm.spawnStatus) { phases.Add(sm.spawnStatus); counts.Add(sm.spawnCount); }
			if (sm.spawnCount < 50) Assert.False(itemsOut());
		}
		Assert.Equal(new[] { 0, 1, 2 }, phases);
		Assert.InRange(counts[1], 30, 31);
		Assert.InRange(counts[2], 100, 101);
		Assert.True(itemsOut());

		// Falling into reverse mode, the spawner places hearts, coins and leaves below the player.
		StepUntil(() => gm.reverseStatus, 10);
		float top = player.position.y;
		var old = new HashSet<GameObject>(Engine.Live());
		Play.Do("wait 1");
		Assert.True(sm.reverseMode);
		Assert.True(sm.spawnY < player.position.y);
		var below = Engine.Live().Where(g => !old.Contains(g) && (g.GetComponent<HeartControl>() || g.GetComponent<ItemControl>())).ToList();
		Assert.NotEmpty(below);
		Assert.All(below, g => Assert.True(g.transform.position.y < top));
		Assert.All(below, g => Assert.Contains(g.tag, new[] { "Heart", "ClearHeart", "Coin", "GoldCoin", "Leaves", "GoldWing" }));
		Play.Clean();
	}

	[Fact]
	public void TimedItemsTakeEffectUntilTheirTimersEndThem()
	{
		// Level 1: no item time bonus, so blue poison, balloon and UFO last 4 s, the gold wing 2 s.
		var timed = new (Func<GameObject> item, float seconds, Func<bool> on)[]
		{
			(() => items.redPoison, 8, () => player.localScale.x == 0.7f && gm.auraRedPoison.activeSelf),
			(() => items.blackPoison, 8, () => gm.hitBlackPoison && gm.auraBlackPoison.activeSelf),
			(() => items.bluePoison, 4, () => player.localScale.x == 2 && gm.auraBluePoison.activeSelf),
			(() => items.grayWing, 8, () => pc.jumpSpeed == 0.7f && gm.auraGrayWing.activeSelf),
			(() => items.goldWing, 2, () => gm.hitGoldWing && gm.auraGoldWing.activeSelf),
			(() => items.balloon, 4, () => gm.playerBalloon.activeSelf && pc.specialItemStatus),
			(() => items.ufo, 4, () => gm.playerUFO.activeSelf && pc.specialItemStatus),
		};
		foreach (var t in timed)
		{
			Open();
			Play.Do("tap GameManager StartGame", "wait 0.3");
			string name = t.item().name;
			Arrive(t.item());
			Assert.True(t.on(), name);
			if (name == "BlackPoison")
			{
				// Steering is reversed: tilted right, the player goes left.
				float x = player.position.x;
				Play.Do("tilt 0.3");
				Hover(0.3f);
				Play.Do("tilt 0");
				Assert.True(player.position.x < x - 10, name);
			}
			Hover(t.seconds - 0.2f - (name == "BlackPoison" ? 0.3f : 0));
			Assert.True(t.on(), name + " lasts");
			Hover(0.4f);
			Assert.False(t.on(), name + " ends");
			Assert.Equal(1f, pc.jumpSpeed);
			Assert.Equal(1f, Mathf.Abs(player.localScale.y));
			Play.Clean();
		}
	}

	[Fact]
	public void InstantItemsStopOrLiftThePlayerAMeteorClearsTheHeartsAThunderCloudTakesFiveCoins()
	{
		Open();
		Play.Do("tap GameManager StartGame", "wait 0.3");
		Arrive(items.condor);
		Assert.Equal(0f, pc.movement.verticalSpeed);
		Arrive(items.cloud);
		Assert.Equal(Bounce32, pc.movement.verticalSpeed, 1);
		Assert.True(gm.CloudEffect.isPlaying);

		// Leaves and flower lift higher, and hold off other bounces until the climb slows to 600.
		Arrive(hearts.leaves);
		Assert.Equal(Mathf.Sqrt(20 * 64 * 1500f), pc.movement.verticalSpeed, 1);
		Assert.True(gm.hitLeaves);
		StepUntil(() => !gm.hitLeaves, 1);
		Assert.True(pc.movement.verticalSpeed <= 600);
		Arrive(hearts.flower);
		Assert.Equal(Mathf.Sqrt(20 * 128 * 1500f), pc.movement.verticalSpeed, 1);
		Assert.True(gm.hitFlower);
		StepUntil(() => !gm.hitFlower, 1.5f);

		// A meteor stops the climb and clears the hearts around for 0.5 s.
		HeartControl[] around = UnityEngine.Object.FindObjectsOfType<HeartControl>();
		Assert.NotEmpty(around);
		Arrive(items.bomb);
		Assert.Equal(0f, pc.movement.verticalSpeed);
		Assert.True(gm.rangeImpactStatus);
		Assert.True(GameObject.Find("Effect_Bomb(Clone)"));
		Engine.Step();
		Assert.All(around, h => Assert.True(h == null));
		Play.Do("wait 0.5");
		Assert.False(gm.rangeImpactStatus);

		// Slip 6 of issue 5: the coin text shows the count left at once.
		Arrive(gm.spawnManager.coinSpawnManager.goldCoin);
		int coin = gm.coin;
		Assert.True(coin >= 5);
		Arrive(items.cloudThunder);
		Assert.Equal(coin - 5, gm.coin);
		Assert.Equal((coin - 5).ToString(), gm.coinTxt.Text);
		Assert.Equal(0f, pc.movement.verticalSpeed);
		Play.Clean();
	}

	[Fact]
	public void FeverFillsByClimbingAndGoldWingsAtFullRunsItsTimeWithCoinPatternsAndEnds()
	{
		Open();
		Play.Do("tap GameManager StartGame");
		StepUntil(() => pc.movement.verticalSpeed < 0, 2);
		// 500 units of climb fill 1%.
		Assert.True(gm.feverAmount > 0.2f);
		Assert.Equal(gm.prePos * 0.002f, gm.feverAmount, 3);
		Assert.Equal((int)gm.feverAmount + "%", gm.feverAmountTxt.text);
		Assert.Equal(gm.feverAmount * 0.01f, gm.feverGauge.Value, 5);

		for (int i = 0; i < 4; i++)
		{
			float fever = gm.feverAmount;
			Arrive(items.goldWing);
			Assert.Equal(fever + 20, gm.feverAmount, 0.2);
			Assert.True(gm.hitGoldWing);
		}
		// The fifth fills the gauge past 100: it stops at 100 and fever starts.
		SpawnManager sm = gm.spawnManager;
		float spawnY = sm.spawnY;
		Arrive(items.goldWing);
		Assert.Equal(100f, gm.feverAmount);
		Assert.Equal("100%", gm.feverAmountTxt.text);
		Assert.True(gm.feverStatus);
		Assert.True(gm.auraFever.activeSelf);
		Assert.False(gm.hitGoldWing);
		Assert.Equal(1000, sm.spawnStatus);
		Assert.Equal(new Color(1, 0, 0, 0.5f), RenderSettings.skybox.GetColor("_Tint"));

		// Only fever coins are placed ahead now, and the spawn line moves up past their patterns.
		Play.Do("wait 1");
		FeverCoinControl[] coins = UnityEngine.Object.FindObjectsOfType<FeverCoinControl>();
		Assert.True(coins.Length >= 5);
		Assert.All(coins, c => Assert.True(c.transform.position.y >= spawnY - 1));
		Assert.True(sm.spawnY > spawnY + 500);
		Assert.All(UnityEngine.Object.FindObjectsOfType<HeartControl>(), h => Assert.True(h.transform.position.y < spawnY + 1));

		// Fever lasts 4 s at level 1, then the gauge is emptied.
		Play.Do("wait 2.8");
		Assert.True(gm.feverStatus);
		StepUntil(() => !gm.feverStatus, 0.3f);
		Assert.Equal(0f, gm.feverAmount);
		Assert.False(gm.auraFever.activeSelf);
		Assert.Equal(2, sm.spawnStatus);
		Assert.False(sm.feverSpawnManager.spawnStatus);
		Assert.Equal(0.5f, Tint());
		Play.Clean();
	}

	[Fact]
	public void MeteorsAndLightningWarnDarkenTheSkyAndTheBoltStrikes()
	{
		Open();
		Play.Do("tap GameManager StartGame", "wait 0.2");
		// Seed 1: above a spawn height of 10000 the item roll gives a meteor from the right (checked).
		UnityEngine.Random.seed = 1;
		items.SpawnItem(10000);
		Assert.True(GameObject.Find("Meteor0"));
		Assert.True(gm.meteorMark[0].activeSelf);
		Assert.True(gm.meteorCautionLine[0].activeSelf);
		Assert.False(gm.meteorCautionLine[1].activeSelf);
		Hover(1.1f);
		Assert.Equal(0f, Tint(), 3);
		Assert.False(gm.meteorMark[0].activeSelf);
		Assert.True(gm.meteorCautionLine[0].activeSelf);
		Hover(1);
		Assert.False(gm.meteorCautionLine[0].activeSelf);
		Hover(1);
		Assert.Equal(0.5f, Tint(), 3);

		// Seed 11: the roll gives lightning in the middle column (checked), where the player rises on a balloon.
		Arrive(items.balloon);
		LightningControl lc = items.lightning;
		UnityEngine.Random.seed = 11;
		items.SpawnItem(10000);
		Assert.True(lc.lightningModeStatus);
		Assert.True(gm.meteorMark[1].activeSelf);
		Assert.Equal(0f, lc.thunderEffect.transform.position.x);
		Play.Do("wait 1.1");
		Assert.Equal(0f, Tint(), 3);
		Assert.False(gm.meteorMark[1].activeSelf);
		Play.Do("wait 1.3");
		Assert.False(lc.lightning.activeSelf);
		Assert.True(gm.hitBalloon);
		Play.Do("wait 0.2");
		Assert.True(lc.lightning.activeSelf);
		// The bolt hits: the balloon is gone and the climb stops.
		Assert.Equal(1, gm.accrueThunderCount);
		Assert.False(gm.hitBalloon);
		Assert.False(gm.playerBalloon.activeSelf);
		Assert.True(gm.thunderEffect.isPlaying);
		Play.Do("wait 0.5");
		Assert.False(lc.lightning.activeSelf);
		Play.Do("wait 0.85");
		Assert.True(lc.lightningModeStatus);
		Play.Do("wait 0.1");
		Assert.False(lc.lightningModeStatus);
		Assert.Equal(0.5f, Tint(), 3);
		Play.Clean();
	}

	[Fact]
	public void FallStartsReverseModeAndDeathThereRevivesWithAChickOrEndsTheGame()
	{
		Open("SelectedPiyoAmount", 1, "SelectedPiyoNumber0", 0, "PiyoLevel0", 1);
		GameObject chick = GameObject.Find("PiyoPet0");
		Play.Do("tap GameManager StartGame");
		float gap;
		int frames = 0;
		do { gap = gm.cameraPosition.position.y - player.position.y; Engine.Step(); }
		while (!gm.fallDown && gap < 440 && ++frames < 600);
		// Caught on the first frame that starts 440 or more below the camera.
		Assert.True(gm.fallDown && gap >= 440);
		Assert.True(gm.reverseStatus);
		Assert.True(gm.spawnManager.reverseMode);
		Assert.Equal(750f, pc.movement.gravity);
		Play.Do("wait 0.5");
		Assert.True(gm.reverseCamStatus && gm.cameraControl.reverseModeStatus);

		// Dying in reverse mode: the revive chick lifts the player back and is spent.
		StepUntil(() => !gm.reverseStatus, 15);
		Assert.True(pc.movement.verticalSpeed > 1000);
		Assert.True(chick == null);
		Assert.Equal(0, gm.piyoCount);
		Assert.Equal(Vector3.zero, gm.gameOverPanel.transform.localScale);

		// Without one, the game ends on the game-over panel.
		StepUntil(() => gm.gameOverPanel.transform.localScale == Vector3.one, 20);
		Assert.True(gm.death);
		Assert.False(pc.canControl);
		Play.Clean();
	}

	[Fact]
	public void ChicksFollowShieldMagnetizeBoostFeverStartGoldWingAndAreRemovedWhenSpent()
	{
		// Level 1 stocks: one poison (kind 4), one meteor (kind 1), ten coins of magnet (kind 3).
		Open("SelectedPiyoAmount", 3, "SelectedPiyoNumber0", 4, "SelectedPiyoNumber1", 1, "SelectedPiyoNumber2", 3,
			"PiyoLevel4", 1, "PiyoLevel1", 1, "PiyoLevel3", 1);
		GameObject[] chicks = gm.piyoPet.ToArray();
		// A chick whose chick ahead is missing waits, and follows it once it is back.
		PiyoControl second = chicks[1].GetComponent<PiyoControl>();
		chicks[0].SetActive(false);
		second.target = null;
		Engine.Step();
		chicks[0].SetActive(true);
		Engine.Step();
		Assert.Same(chicks[0].transform, second.target);
		Play.Clean();
		Play.Do("tap GameManager StartGame", "wait 0.5");
		Assert.True(Vector3.Distance(chicks[0].transform.position, player.position) < 80);
		Assert.True(Vector3.Distance(chicks[1].transform.position, chicks[0].transform.position) < 80);
		Assert.True(chicks[1].transform.position.y > 0 && chicks[2].transform.position.y > 0);

		Arrive(items.redPoison);
		Assert.False(gm.hitRedPoison);
		Assert.Equal(1f, player.localScale.x);
		Assert.True(chicks[0] == null);
		Assert.Equal("PiyoPet0", chicks[1].name);
		Arrive(items.bomb);
		Assert.False(gm.rangeImpactStatus);
		Assert.True(chicks[1] == null);
		Assert.Equal("PiyoPet0", chicks[2].name);

		// The magnet draws coins from afar until ten are picked.
		Assert.True(gm.piyoMagnetStatus);
		for (int i = 0; i < 12; i++) Arrive(gm.spawnManager.coinSpawnManager.coin, 200, 100 + 20 * i);
		Play.Do("wait 1");
		Assert.Equal(10, gm.piyoCoin);
		Assert.True(gm.coin >= 10);
		Assert.False(gm.piyoMagnetStatus);
		Assert.True(chicks[2] == null);
		Assert.Equal(0, gm.piyoCount);
		Play.Clean();

		// Kind 5 starts the game in the gold wing for its stock of 2 s; kind 2 adds 10% to the fever climbing fills.
		Open("SelectedPiyoAmount", 2, "SelectedPiyoNumber0", 5, "SelectedPiyoNumber1", 2, "PiyoLevel5", 1, "PiyoLevel2", 1);
		chicks = gm.piyoPet.ToArray();
		Play.Do("tap GameManager StartGame");
		Assert.True(gm.hitGoldWing && gm.auraGoldWing.activeSelf);
		Assert.Equal("5", gm.piyoFlicker.currentAnim);
		Play.Do("wait 1.9");
		Assert.True(gm.hitGoldWing);
		Play.Do("wait 0.2");
		Assert.False(gm.hitGoldWing);
		Assert.True(chicks[0] == null);
		Assert.Equal("PiyoPet0", chicks[1].name);
		Assert.Equal(gm.prePos * 0.0022f, gm.feverAmount, 2);
		Play.Clean();
	}

	[Fact]
	public void FeverGaugeNeverDropsBelowZeroAndFillsAtHalfRateFallingInReverse()
	{
		Open();
		Play.Do("tap GameManager StartGame");
		StepUntil(() => pc.movement.verticalSpeed < 0, 2);
		// A flower lifts the gauge to a few %; a condor's -5 then leaves 0.
		Arrive(hearts.flower);
		StepUntil(() => pc.movement.verticalSpeed < 0, 2);
		Assert.InRange(gm.feverAmount, 2, 4.9f);
		Arrive(items.condor);
		Assert.Equal(0f, gm.feverAmount);
		Assert.Equal("0%", gm.feverAmountTxt.text);

		// Falling in reverse mode fills 0.001 a unit, half the climbing rate.
		StepUntil(() => gm.reverseStatus, 5);
		Engine.Step();
		float fever = gm.feverAmount, y = gm.prePos;
		Play.Do("wait 1");
		Assert.True(y - gm.prePos > 300);
		Assert.Equal((y - gm.prePos) * 0.001f, gm.feverAmount - fever, 3);
		Play.Clean();
	}

	[Fact]
	public void AShieldChickAbsorbsAHitOnlyWhileTheGoldWingIsOff()
	{
		// Kind 4 at level 3 holds two hits.
		Open("SelectedPiyoAmount", 1, "SelectedPiyoNumber0", 4, "PiyoLevel4", 3);
		Play.Do("tap GameManager StartGame", "wait 0.2");
		Arrive(items.blackPoison);
		Assert.False(gm.hitBlackPoison);
		Assert.Equal(1f, gm.piyoSkillAmount[4]);
		Arrive(items.goldWing);
		Arrive(items.blackPoison);
		Assert.False(gm.hitBlackPoison);
		Assert.True(gm.hitGoldWing);
		Assert.Equal(1f, gm.piyoSkillAmount[4]);
		Assert.Equal(2, gm.accrueBlackPoisonCount);
		Assert.True(GameObject.Find("PiyoPet0"));
		Play.Clean();
	}
}
