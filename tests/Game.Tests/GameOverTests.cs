using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests
{
	/// <summary>GamePlay alone, with the tutorial done and the given prefs; after its first frame.</summary>
	static GameManager Game(params object[] prefs)
	{
		Play.Reset(new object[] { "TutorialStatus", 1, "CharacterLevel0", 1 }.Concat(prefs).ToArray());
		Play.Scene("GamePlay");
		return Play.Get<GameManager>("GameManager");
	}

	/// <summary>Signs in on the Main scene with a scores file of these lines, then starts a game from the menu.</summary>
	static GameManager FromMain(string file, params string[] scores)
	{
		File.WriteAllLines(file, scores);
		Facebook.FB.scoresFile = file;
		Play.Scene("Main");
		Play.Do("tap FBManager RankPressed", "tap MainManager StartGame", "wait 3.5");
		Assert.Equal("GamePlay", Engine.SceneName);
		return Play.Get<GameManager>("GameManager");
	}

	/// <summary>n coins of the coin spawner's template arrive at the player.</summary>
	static void Coins(GameManager gm, int n)
	{
		for (int i = 0; i < n; i++) Object.Instantiate(gm.spawnManager.coinSpawnManager.coin, gm.playerPos.position, Quaternion.identity);
		Engine.Step();
	}

	/// <summary>Plays on until the game-over panel shows.</summary>
	static void UntilOver(GameManager gm)
	{
		for (int i = 0; i < 1200 && gm.gameOverPanel.transform.localScale.x == 0; i++) Engine.Step();
		Assert.Equal(Vector3.one, gm.gameOverPanel.transform.localScale);
	}

	[Fact]
	public void GameOverPaysTheBonusSavesTheRecordsAndPostsTheHighScore()
	{
		string file = Path.GetTempFileName();
		Facebook.FB.posts.Clear();
		// A pig at level 21: 20% more coins.
		Play.Reset("GameRunStatus", 1, "SheepStatus", 1, "PigStatus", 1, "PlayerCharacter", 2, "CharacterLevel0", 1, "CharacterLevel1", 1,
			"CharacterLevel2", 21, "CharacterLevel3", 1, "Coin", 500, "Clover", 3, "FameCoinCount", 7, "TutorialStatus", 1);
		GameManager gm = FromMain(file, "me/Me/0");
		Assert.Equal(1, Play.Int("FameStatus0"));
		gm.missionStatus = true;
		gm.missionNum = 1;
		Play.Do("tap GameManager StartGame");
		Coins(gm, 100);
		Play.Do("tilt 0.3");
		UntilOver(gm);

		int coin = gm.coin, score = gm.totalScore;
		Assert.True(coin >= 100);
		Assert.Equal("(Bonus Coin : " + coin * 20 / 100 + ")", gm.bonusCoinTxt.text);
		Assert.Equal("(Bonus Score : 0)", gm.bonusScoreTxt.text);
		Assert.Equal((coin + coin * 20 / 100).ToString(), gm.gameOverCoinTxt.Text);
		Assert.Equal(500 + coin + coin * 20 / 100, Play.Int("Coin"));
		Assert.Equal(score.ToString(), gm.gameOverScoreTxt.Text);
		Assert.Equal(score.ToString(), gm.gameOverHighScoreTxt.Text);
		Assert.Equal(score, Play.Int("PlayerScore"));
		Assert.Equal("YES", PlayerPrefs.GetString("HighScore"));
		Assert.True(gm.gameOverHighScoreTag.activeSelf);
		// The coin mission's 100 coins are met: a clover and the success text.
		Assert.Equal(4, Play.Int("Clover"));
		Assert.True(gm.missionSuccessPanel.activeSelf);
		Assert.Equal(gm.textManager.etcList[0], gm.missionTxtGameOver.text);
		// 100 bonus-adjusted coins in one game clear fame 12, not yet 13 (200); the coin total is kept.
		Assert.Equal(1, Play.Int("FameStatus12"));
		Assert.Equal(0, Play.Int("FameStatus13"));
		Assert.True(gm.accrueCoinCount >= 107);
		Assert.Equal(gm.accrueCoinCount, Play.Int("FameCoinCount"));
		// The new high score goes to the friends, from the FBManager the Main scene kept.
		Assert.Equal(new[] { score + "/" + gm.textManager.facebook[0] + score }, Facebook.FB.posts);
		Assert.Equal("me/Me/" + score, File.ReadAllLines(file)[0]);
		Play.Clean();
	}

	[Fact]
	public void TheBonusTruncatesAndTheMissionGoalDecidesTheClover()
	{
		// A cow at level 11 (10% more score) against a saved high score of 60000: mission 0 wants a
		// bonus-adjusted score of 50000; 45454 and 45455 both give a bonus of 4545 (4545.4, 4545.5).
		foreach (int total in new[] { 45454, 45455 })
		{
			GameManager gm = Game("PlayerCharacter", 3, "CharacterLevel3", 11, "PlayerScore", 60000, "Clover", 3);
			gm.missionStatus = true;
			gm.missionNum = 0;
			gm.totalScore = total;
			gm.GameOver();
			bool met = total + 4545 >= 50000;
			Assert.Equal("(Bonus Score : 4545)", gm.bonusScoreTxt.text);
			Assert.Equal((total + 4545).ToString(), gm.gameOverScoreTxt.Text);
			Assert.Equal(met ? 4 : 3, Play.Int("Clover"));
			Assert.Equal(met, gm.missionSuccessPanel.activeSelf);
			Assert.Equal(met ? 1 : 0, Play.Int("FameStatus22"));
			Assert.Equal(1, Play.Int("FameStatus21"));
			// Not past 60000: the old high score stays, shown without the tag.
			Assert.Equal("NO", PlayerPrefs.GetString("HighScore"));
			Assert.Equal(60000, Play.Int("PlayerScore"));
			Assert.Equal("60000", gm.gameOverHighScoreTxt.Text);
			Assert.False(gm.gameOverHighScoreTag.activeSelf);
			Play.Clean();
		}
		// A pig at level 11 (10% more coins): mission 1 wants 100 coins picked up; 99 coins give a
		// bonus of 9 (9.9).
		foreach (int coins in new[] { 99, 100 })
		{
			GameManager gm = Game("PlayerCharacter", 2, "CharacterLevel2", 11, "Coin", 500, "Clover", 3);
			gm.missionStatus = true;
			gm.missionNum = 1;
			Play.Do("tap GameManager StartGame");
			Coins(gm, coins);
			Assert.Equal(coins, gm.coin);
			gm.GameOver();
			Assert.Equal("(Bonus Coin : " + coins / 10 + ")", gm.bonusCoinTxt.text);
			Assert.Equal(500 + coins + coins / 10, Play.Int("Coin"));
			Assert.Equal(coins == 100 ? 4 : 3, Play.Int("Clover"));
			Assert.Equal(coins == 100, gm.missionSuccessPanel.activeSelf);
			Play.Clean();
		}
	}

	[Fact]
	public void PassingTheTopFriendMarksThePlayerFirstOnTheNextFrame()
	{
		Play.Reset("TutorialStatus", 1);
		GameManager gm = FromMain(Path.GetTempFileName(), "me/Me/0", "a/Ann/100");
		Assert.Equal(1, gm.userRank);
		Play.Do("tap GameManager StartGame", "tilt 0.3");
		for (int i = 0; i < 600 && gm.userRank == 1; i++) Engine.Step();
		// Rank 1 to 0: no friend is read at rank 0, and the player is not yet marked.
		Assert.Equal(0, gm.userRank);
		Play.Clean();
		Assert.False(gm.numberOne);
		Assert.False(gm.numberOneTxt.activeSelf);
		Engine.Step();
		Assert.True(gm.numberOne);
		Assert.True(gm.numberOneTxt.activeSelf);
		Assert.Equal(300, gm.targetPanel.transform.position.x);
		Play.Clean();
	}

	[Fact]
	public void TheFriendTargetMovesUpToNumberOneAndTheNewHighScoreTagShows()
	{
		Play.Reset("TutorialStatus", 1, "PlayerScore", 800);
		GameManager gm = FromMain(Path.GetTempFileName(), "me/Me/0", "b/Bob/600", "a/Ann/200", "c/Cal/1000");
		Assert.Equal("3", gm.userRankTxt.Text);
		Assert.Equal("Ann", gm.userNameTxt.Text);
		Assert.Equal("a", gm.userRankControl.id);
		Assert.Same(gm.userRankControl.nonTexure, gm.userRankPicture.renderer.material.mainTexture);
		Assert.Equal(200, gm.targetPanel.transform.position.x);
		Assert.False(gm.newHighScoreTxt.activeSelf);
		Play.Do("tap GameManager StartGame", "tilt 0.3");
		List<string> shown = new List<string> { gm.userNameTxt.Text };
		for (int i = 0; i < 1200 && !gm.numberOne; i++)
		{
			int rank = gm.userRank, before = gm.totalScore;
			bool tag = gm.newHighScoreTxt.activeSelf;
			Engine.Step();
			if (gm.userRank < rank)
			{
				// Passing a friend: an effect, and the next friend up is the target.
				Assert.Contains(Engine.Live(), g => g.name == "Effect_TargetClear(Clone)");
				if (gm.userRank > 0)
				{
					shown.Add(gm.userNameTxt.Text);
					Assert.Equal(gm.userRank.ToString(), gm.userRankTxt.Text);
				}
			}
			if (gm.newHighScoreTxt.activeSelf != tag) Assert.True(before <= 800 && gm.totalScore > 800);
		}
		Assert.Equal(new[] { "Ann", "Bob", "Cal" }, shown);
		Assert.True(gm.numberOne);
		Assert.True(gm.numberOneTxt.activeSelf);
		Assert.Equal(300, gm.targetPanel.transform.position.x);
		Assert.True(gm.newHighScoreTxt.activeSelf);
		Play.Clean();
	}

	[Fact]
	public void PauseStopsTheGameContinueResumesAndMainMenuGoesBackToTheMenu()
	{
		GameManager gm = Game();
		Play.Do("tap GameManager StartGame", "wait 0.5", "tap GameManager PausePressed");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Vector3.one, gm.pausePanel.transform.localScale);
		Vector3 at = gm.playerPos.position;
		Play.Do("wait 1");
		Assert.Equal(at, gm.playerPos.position);
		Play.Do("tap GameManager ContinueGame");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(Vector3.zero, gm.pausePanel.transform.localScale);
		Play.Do("wait 0.2");
		Assert.NotEqual(at, gm.playerPos.position);
		Play.Do("tap GameManager MainMenu");
		Assert.Single(Object.FindObjectsOfType<LoadingControl>());
		Play.Do("wait 0.6");
		Assert.Equal("Main", Engine.SceneName);
		Assert.Equal(1, Time.timeScale);
		Play.Clean();
	}

	[Fact]
	public void TheFallTutorialFreezesTimeUntilItsTapAndIsShownOnce()
	{
		GameManager gm = Game("TutorialStatus", 0);
		Assert.True(gm.tutoJump.activeSelf);
		Assert.False(gm.msgStart.activeSelf);
		Assert.Equal(gm.textManager.tutorial[1], gm.tutoFallTxt.text);
		Play.Do("tap GameManager StartGame");
		for (int i = 0; i < 1200 && !gm.tutoFall.activeSelf; i++) Engine.Step();
		Assert.True(gm.fallDown);
		Assert.Equal(0, Time.timeScale);
		Vector3 at = gm.playerPos.position;
		Play.Do("wait 5");
		Assert.Equal(at, gm.playerPos.position);
		Assert.Equal(Vector3.zero, gm.gameOverPanel.transform.localScale);
		Assert.Equal(0, Play.Int("TutorialStatus"));
		Play.Do("tap GameManager TutorialFallModeEnd", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.True(gm.tutoFall == null);
		Assert.NotEqual(at, gm.playerPos.position);
		Assert.Equal(1, Play.Int("TutorialStatus"));
		// The next game opens on the start message.
		Play.Scene("GamePlay");
		gm = Play.Get<GameManager>("GameManager");
		Assert.True(gm.msgStart.activeSelf);
		Assert.False(gm.tutoJump.activeSelf);
		Play.Clean();
	}

	[Fact]
	public void VinesCloudsAndIvyFollowTheClimbAndVineModeTintsForTenSeconds()
	{
		GameManager gm = Game();
		VineControl vc = gm.vineControl;
		Transform[] big = vc.vine[vc.bgNum].bigVine;
		float[] start = big.Select(t => t.position.y).ToArray();
		Material vine = vc.vineMaterial[vc.bgNum];
		Color grey = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		Assert.Equal(grey, vine.color);
		// Balloons keep arriving at the player while a full tilt wraps it three times.
		void Balloon() { Object.Instantiate(gm.spawnManager.itemSpawnManager.balloon, gm.playerPos.position, Quaternion.identity).name = "Balloon"; }
		Play.Do("tap GameManager StartGame", "tilt 1");
		Balloon();
		for (int i = 0; i < 600 && !vc.vineStatus; i++) Engine.Step();
		Assert.True(vc.vineStatus);
		float on = Time.time;
		Play.Do("wait 0.5");
		Assert.Equal(vc.bgNum == 0 ? new Color(1, 0, 0.5f, 1) : new Color(0.5f, 0, 1, 1), vine.color);
		while (Time.time < on + 9.9f)
		{
			if (!gm.hitBalloon) Balloon();
			Engine.Step();
			Assert.True(vc.vineStatus);
		}
		Play.Do("wait 0.2");
		Assert.False(vc.vineStatus);
		Assert.False(gm.fallDown);
		float cam = gm.cameraPosition.position.y, y = gm.playerPos.position.y;
		// Each big vine went up by whole spans of 1480 and stays within 700 below the camera.
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(0, (big[i].position.y - start[i]) % 1480);
			Assert.InRange(big[i].position.y, cam - 700, cam + 780);
		}
		// The cloud layers leapfrog by 2560, never more than 1280 below the player.
		for (int l = 0; l < 2; l++)
		{
			Transform layer = gm.bgCloudControl[l].transform;
			Assert.Equal(1280 * l, layer.position.y % 2560);
			Assert.InRange(layer.position.y, y - 1280, y + 1280);
		}
		// Big ivy went on every 740 from -240, up to 1200 ahead of the player.
		float[] ivy = gm.ivyController.transform.Cast<Transform>().Where(t => t.name == "ivyBig(Clone)").Select(t => t.position.y).ToArray();
		Assert.Equal(Enumerable.Range(0, ivy.Length).Select(i => -240f + 740 * i), ivy);
		Assert.InRange(ivy.Last() - 1200, y - 740, y);
		Play.Do("wait 0.5");
		Assert.Equal(grey, vine.color);
		Play.Clean();
	}

	[Fact]
	public void EffectsExpireItemsBehindTheCameraGoAndAnImpactClearsItems()
	{
		GameManager gm = Game();
		SpawnManager sm = gm.spawnManager;
		GameObject meteor = sm.itemSpawnManager.meteor0, heart = Engine.Live().First(g => g.name == "ItemManager").GetComponent<ItemManager>().heartPrefab;
		// The spawners' templates, named as the spawners name them.
		GameObject Put(GameObject template, string name, float below, Vector3 at = default)
		{
			if (below != 0) at = new Vector3(200, gm.cameraPosition.position.y - below, 0);
			GameObject go = (GameObject)Object.Instantiate(template, at, Quaternion.identity);
			go.name = name;
			return go;
		}
		GameObject[] Row(float below)
		{
			return new[] { Put(sm.heartSpawnManager.heart, "Heart", below), Put(sm.itemSpawnManager.redPoison, "RedPoison", below),
				Put(sm.feverSpawnManager.feverCoin, "FeverCoin", below), Put(heart, "Heart", below) };
		}
		// Before the start the camera stands still: 430 below it is behind, 420 is not; meteors go at 960.
		GameObject[] behind = Row(430), kept = Row(420);
		GameObject falling = Put(meteor, "Meteor0", 500), removable = new GameObject("Meteor1");
		removable.AddComponent<ItemRemove>().transform.position = new Vector3(0, gm.cameraPosition.position.y - 500, 0);
		Engine.Step();
		Assert.All(behind, g => Assert.True(g == null));
		Assert.All(kept, g => Assert.True(g != null));
		Assert.True(falling != null && removable != null);
		Play.Do("wait 1.5");
		Assert.True(falling == null);
		// The number effect rises 100 and goes after 1 s.
		GameObject number = (GameObject)Object.Instantiate(gm.effectTargetClear);
		Play.Do("wait 0.95");
		Assert.InRange(number.transform.position.y, 90, 100);
		Play.Do("wait 0.1");
		Assert.True(number == null);
		// A meteor reaching the player: the bomb effect lasts 0.5 s and the impact clears the hearts.
		Play.Do("tap GameManager StartGame", "wait 0.5");
		GameObject[] hearts = Engine.Live().Where(g => g.GetComponent<HeartControl>() != null).ToArray();
		Assert.NotEmpty(hearts);
		Put(meteor, "Meteor0", 0, gm.playerPos.position);
		Engine.Step();
		Assert.True(gm.rangeImpactStatus);
		GameObject bomb = Engine.Live().Single(g => g.name == "Effect_Bomb(Clone)");
		Engine.Step();
		Assert.All(hearts, g => Assert.True(g == null));
		Play.Do("wait 0.4");
		Assert.True(bomb != null);
		Play.Do("wait 0.1");
		Assert.True(bomb == null);
		Assert.False(gm.rangeImpactStatus);
		Play.Do("wait 0.5");
		Assert.Contains(Engine.Live(), g => g.GetComponent<HeartControl>() != null);
		Play.Clean();
	}

	[Fact]
	public void ItemManagerPlacesHeartsAndMoreAheadByPhaseAndFeverPausesIt()
	{
		GameManager gm = Game();
		GameObject.Find("SpawnManager").SetActive(false);
		ItemManager im = Engine.Live().First(g => g.name == "ItemManager").GetComponent<ItemManager>();
		im.gameObject.SetActive(true);
		List<GameObject> Placed() { return Engine.Live().Where(g => g.GetComponent<ItemRemove>() != null).ToList(); }
		for (int i = 0; i < 60 && im.spawnCount < 10; i++) Engine.Step();
		// Phase 0: ten hearts, 50 apart from -80 up; then phase 1.
		Assert.Equal(0, im.spawnStatus);
		Assert.Equal(Enumerable.Range(0, 10).Select(i => -80f + 50 * i), Placed().Select(g => g.transform.position.y).OrderBy(y => y));
		Assert.All(Placed(), g => Assert.DoesNotContain("Coin", g.name));
		Engine.Step();
		Assert.Equal(1, im.spawnStatus);
		Play.Do("wait 1");
		// Placing stops 1200 ahead of the player, and goes on as the player climbs: phase 2 after 20.
		float player = gm.playerPos.position.y;
		Assert.All(Placed(), g => Assert.True(g.transform.position.y > player));
		Assert.InRange(Placed().Max(g => g.transform.position.y), player + 1000, player + 2000);
		Play.Do("tap GameManager StartGame", "tilt 0.3");
		for (int i = 0; i < 300 && im.spawnStatus == 1; i++) Engine.Step();
		Assert.Equal(2, im.spawnStatus);
		Assert.Contains(Placed(), g => g.tag == "Coin");
		// Fever: nothing more is placed while the player climbs on, until it ends.
		im.FeverSpawnStart();
		List<GameObject> before = Placed();
		float top = before.Max(g => g.transform.position.y);
		Play.Do("wait 1");
		Assert.True(gm.playerPos.position.y > top - 1100);
		Assert.Empty(Placed().Except(before));
		im.FeverSpawnEnd();
		Play.Do("wait 0.2");
		Assert.Equal(2, im.spawnStatus);
		Assert.Contains(Placed().Except(before), g => g.transform.position.y > top);
		Play.Clean();
	}
}
