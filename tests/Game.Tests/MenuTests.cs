/*
 * Drives the Main menu scene through the Play and Engine helpers: clover buying through the
 * billing events, the random field clover and its fame rows, fame status and rewards, the friend
 * ranking read from a scores file, starting a game, escape-pausing and quitting, and idle animal
 * movement. Each test sets its prefs with Play.Reset, directly or through CloverScene, and calls
 * Play.Clean at its end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// Random.seed 146 rolls the 1% field clover on the first Main load (checked: seed 7 does not).
	const int CloverSeed = 146;

	/// <summary>
	/// Resets prefs, fixes the random seed and loads Main, then asserts the field clover is
	/// showing; the field clover tests start here.
	/// </summary>
	static void CloverScene(params object[] prefs)
	{
		Play.Reset(prefs);
		// The seed must be set before the scene loads, because the clover roll happens on that
		// load.
		UnityEngine.Random.seed = CloverSeed;
		Play.Scene("Main");
		Play.Do("wait 0.1");
		Assert.True(Play.Get<MainManager>("MainManager").fieldClover[0].activeSelf);
	}

	/// <summary>
	/// Fame rows are found by object name, which in these tests is the fame index, a slash and the
	/// row's status, so a row changes name when its status changes: "2/1" becomes "2/2" once paid.
	/// </summary>
	static FameListControl Row(string name) { return Play.Get<FameListControl>(name); }

	[Fact]
	public void CloverPurchaseIsUnpaidUntilBillingSucceeds()
	{
		Play.Reset();
		Play.Scene("Main");
		MainManager mm = Play.Get<MainManager>("MainManager");
		string failed = null;
		// The handler records the failure message and is removed in the finally block so later
		// tests do not see it.
		Action<string> onFail = e => failed = e;
		GoogleIABManager.purchaseFailedEvent += onFail;
		try { Play.Do("tap IABManager PurchaseProduct 0", "wait 0.5"); }
		finally { GoogleIABManager.purchaseFailedEvent -= onFail; }
		Assert.NotNull(failed);
		// 10 is the clover count with no saved prefs; the failed purchase left it untouched.
		Assert.Equal(10, mm.clover);
		Assert.Equal(10, Play.Int("Clover"));

		// Raising the success event for the 25-pack adds 25 to the 10 held, giving 35 in the
		// field, the pref and the label.
		GoogleIABManager.purchaseSucceeded(new GooglePurchase("clover_25_pack"));
		Play.Do("wait 0.1");
		Assert.Equal(35, mm.clover);
		Assert.Equal(35, Play.Int("Clover"));
		Assert.Equal("35", mm.cloverTxt.Text);
		Play.Clean();
	}

	[Fact]
	public void FieldCloverPaysOneCloverAndClearsFame28()
	{
		CloverScene();
		MainManager mm = Play.Get<MainManager>("MainManager");
		FameManager fame = Play.Get<FameManager>("FameManager");
		Assert.False(fame.newFameTag.activeSelf);
		Assert.True(Row("28/0").lockTag.activeSelf && !Row("28/0").newTag.activeSelf);

		// The second tap pays nothing: the clover is gone after the first, so the count goes from
		// 10 to 11 only.
		Play.Do("tap MainManager RandomCloverPressed", "tap MainManager RandomCloverPressed", "wait 2");
		Assert.Equal(11, mm.clover);
		Assert.Equal(11, Play.Int("Clover"));
		Assert.False(mm.fieldClover[0].activeSelf);
		Assert.Equal(1, Play.Int("FameStatus28"));
		FameListControl row = Row("28/1");
		Assert.True(row.newTag.activeSelf);
		Assert.False(row.lockTag.activeSelf);
		// newFameCount counts rows in the new state; fame 28 is the only one here.
		Assert.Equal(1, fame.newFameCount);
		Assert.Equal("1", fame.fameSucessNumTxt.Text);
		Assert.True(fame.newFameTag.activeSelf);
		Play.Clean();
	}

	[Fact]
	public void FieldCloverCountIsSavedSoTheFifthClearsFame29()
	{
		// Four saved pickups plus this one make five, which clears fame 29 but not 30; the count
		// is saved and read back on the next load.
		CloverScene("FameFieldCloverCount", 4);
		Play.Do("tap MainManager RandomCloverPressed", "wait 2");
		Assert.Equal(1, Play.Int("FameStatus29"));
		Assert.Equal(0, Play.Int("FameStatus30"));
		Assert.Equal(5, Play.Int("FameFieldCloverCount"));
		Play.Scene("Main");
		Assert.Equal(5, Play.Get<MainManager>("MainManager").accrueFieldCloverCount);
		Play.Clean();
	}

	[Fact]
	public void FameListShowsSavedTotalsAndANewRowPaysOnce()
	{
		// A saved coin total of 1200 makes rows 2, 3 and 4 new and leaves row 5 locked, so the
		// badge reads 3.
		Play.Reset("FameCoinCount", 1200);
		Play.Scene("Main");
		Play.Do("wait 0.1");
		FameManager fame = Play.Get<FameManager>("FameManager");
		foreach (string name in new[] { "2/1", "3/1", "4/1" }) Assert.True(Row(name).newTag.activeSelf && !Row(name).lockTag.activeSelf);
		Assert.True(Row("5/0").lockTag.activeSelf && !Row("5/0").newTag.activeSelf);
		Assert.True(fame.newFameTag.activeSelf);
		Assert.Equal("3", fame.fameSucessNumTxt.Text);
		Assert.Equal(Play.Get<TextManager>("TextManager").fameList[2], Row("2/1").fameTxt.text);

		// Paying a new row adds one clover (10 to 11), sets its status to 2 and leaves two new
		// rows, 3 and 4.
		Play.Do("tap 2/1 FameListPressed");
		Assert.Equal(11, Play.Int("Clover"));
		Assert.Equal(2, Play.Int("FameStatus2"));
		FameListControl row = Row("2/2");
		Assert.True(row.clearTag.activeSelf);
		Assert.False(row.newTag.activeSelf);
		Assert.Equal(2, fame.newFameCount);
		Assert.True(fame.newFameTag.activeSelf);

		// Tapping a row already paid or still locked changes neither clovers nor status.
		Play.Do("tap 2/2 FameListPressed", "tap 5/0 FameListPressed", "wait 0.1");
		Assert.Equal(11, Play.Int("Clover"));
		Assert.Equal(0, Play.Int("FameStatus5"));
		Assert.Equal(2, fame.newFameCount);
		Play.Clean();
	}

	[Fact]
	public void FameThresholdsNeverLowerAStatusAndReadEachPoisonTotal()
	{
		// Saved statuses are above or apart from what 600 coins earn: row 2 is already paid and
		// row 5 already new. Thresholds only raise a status, so both stay. A red poison total of
		// 30 clears row 78, while a black total of 0 leaves row 81 locked.
		Play.Reset("FameCoinCount", 600, "FameStatus2", 2, "FameStatus5", 1, "FameRedPoisonCount", 30, "FameBlackPoisonCount", 0);
		// The second load over the same prefs must find every status and row unchanged.
		for (int load = 0; load < 2; load++)
		{
			Play.Scene("Main");
			Play.Do("wait 0.1");
			Assert.Equal(2, Play.Int("FameStatus2"));
			Assert.Equal(1, Play.Int("FameStatus3"));
			Assert.Equal(0, Play.Int("FameStatus4"));
			Assert.Equal(1, Play.Int("FameStatus5"));
			Assert.Equal(1, Play.Int("FameStatus78"));
			Assert.Equal(0, Play.Int("FameStatus81"));
			Assert.True(Row("2/2").clearTag.activeSelf && !Row("2/2").newTag.activeSelf);
			Assert.True(Row("5/1").newTag.activeSelf && !Row("5/1").lockTag.activeSelf);
			Assert.True(Row("81/0").lockTag.activeSelf && !Row("81/0").newTag.activeSelf);
		}
		Play.Clean();
	}

	[Fact]
	public void RankingListsFriendsHighestFirstWithPlaceholderPictures()
	{
		// A unique temp name keeps parallel runs apart; the finally block deletes the file.
		string file = Path.Combine(Path.GetTempPath(), "menutests-friends-" + Guid.NewGuid().ToString("N") + ".txt");
		// Each line is id/name/score; the first, "me", is the player and is left out of the list,
		// and the rest sort highest first: Bob 300, Ann 50, Cy 20.
		File.WriteAllLines(file, new[] { "me/Me/100", "a/Ann/50", "b/Bob/300", "c/Cy/20" });
		try
		{
			Play.Reset();
			Facebook.FB.scoresFile = file;
			Play.Scene("Main");
			FBLoginManager fb = Play.Get<FBLoginManager>("FBManager");
			Play.Do("wait 0.1");
			// Nothing is listed until RankPressed signs in.
			Assert.Empty(fb.userInfoList);
			Play.Do("tap FBManager RankPressed", "wait 0.1");
			Assert.Equal(new[] { "Bob", "Ann", "Cy" }, fb.userInfoList.Select(u => u.userName));
			Assert.Equal(3, fb.rankList.Items.Count);
			foreach (string name in new[] { "b/Bob/300", "a/Ann/50", "c/Cy/20" })
			{
				FBListControl row = Play.Get<FBListControl>(name);
				Assert.Equal(name.Split('/')[1], row.userNameTxt.text);
				Assert.Equal(name.Split('/')[2], row.userScoreTxt.Text);
				Assert.True(row.picStatus);
				Assert.Same(row.nonTexure, row.picMat.mainTexture);
			}

			int sent = Facebook.FB.sentMessages.Count;
			// Both the manager's SendMSG and a row's SendMSG send facebook[1]; skipping the
			// earlier count ignores messages from before.
			Play.Do("tap FBManager SendMSG", "tap a/Ann/50 SendMSG");
			string msg = Play.Get<TextManager>("TextManager").facebook[1];
			Assert.Equal(new[] { msg, msg }, Facebook.FB.sentMessages.Skip(sent));

			// The sign-in lasts: the menu a game goes back to ranks the friends again, and each game has its target.
			for (int game = 0; game < 2; game++)
			{
				// After 3.5 s GamePlay is up and its target is Cy, the lowest of the three
				// friends.
				Play.Do("tap MainManager StartGame", "wait 3.5");
				Assert.Equal("Cy", Play.Get<GameManager>("GameManager").userNameTxt.Text);
				Play.Do("tap GameManager MainMenu", "wait 1");
			}
			// The manager is fetched again after the menu reloads; it still holds the three rows.
			fb = Play.Get<FBLoginManager>("FBManager");
			Assert.Equal(3, fb.rankList.Items.Count);

			// With no scores file, RankPressed empties both lists and destroys the rows.
			Facebook.FB.scoresFile = null;
			Play.Do("tap FBManager RankPressed", "wait 0.1");
			Assert.Empty(fb.userInfoList);
			Assert.Empty(fb.rankList.Items);
			Assert.Null(GameObject.Find("b/Bob/300"));
			Play.Clean();
		}
		finally { File.Delete(file); }
	}

	[Fact]
	public void StartGameSlidesTheMenuAwayAndPlaysTheChosenAnimal()
	{
		// The pig (character 2) is chosen with costume 3; the GamePlay player must carry both.
		Play.Reset("GameRunStatus", 1, "SheepStatus", 1, "PigStatus", 1, "PlayerCharacter", 2, "CostumeStyle2", 3, "CharacterLevel2", 1, "Coin", 1000, "Clover", 10);
		Play.Scene("Main");
		MainManager mm = Play.Get<MainManager>("MainManager");
		float menuY = mm.mainMenu.transform.position.y;
		Play.Do("tap MainManager StartGame", "wait 0.6");
		// Within 0.6 s the menu has slid down 150, compared to two decimal places.
		Assert.Equal(menuY - 150f, mm.mainMenu.transform.position.y, 2);
		Assert.True(mm.mainCharacterControl[2].animal.animation.IsPlaying("fly"));
		Play.Do("wait 1.5");
		// 2.1 s after the tap the scene is still Main; by 3.1 s it is GamePlay.
		Assert.Equal("Main", Engine.SceneName);
		Play.Do("wait 1");
		Assert.Equal("GamePlay", Engine.SceneName);
		PlayerControl pc = Play.Get<PlayerControl>("Player");
		Assert.Equal(2, pc.playerCharacterNum);
		Assert.Equal(3, pc.characterStyle);
		Play.Clean();
	}

	[Fact]
	public void EscapePausesMenuAndGameUntilContinueAndExitQuits()
	{
		Play.Reset();
		Play.Scene("Main");
		Transform exit = Play.Get<MainManager>("MainManager").exitPanel.transform;
		Assert.DoesNotContain("text exitMSG", Program.Screen());
		// In Main the exit panel is shown by moving it to x 0 and hidden at x 600; in GamePlay its
		// scale goes from zero to one. Both set timeScale to 0 until ContinueGame.
		Play.Do("key Escape", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, exit.position.x);
		Assert.Contains("text exitMSG", Program.Screen());
		Play.Do("tap MainManager ContinueGame", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(600f, exit.position.x);
		Assert.DoesNotContain("text exitMSG", Program.Screen());

		Play.Scene("GamePlay");
		Transform gameExit = Play.Get<GameManager>("GameManager").exitPanel.transform;
		Play.Do("key Escape", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(Vector3.one, gameExit.localScale);
		Play.Do("tap GameManager ContinueGame", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Vector3.zero, gameExit.localScale);

		Play.Scene("Main");
		Assert.False(Engine.QuitRequested);
		Play.Do("tap MainManager ExitGame");
		// ExitGame sets the engine's quit request rather than ending the test run.
		Assert.True(Engine.QuitRequested);
		Play.Clean();
	}

	[Fact]
	public void IdleFieldAnimalsAndChickActWithinTheirBounds()
	{
		// All four animals are unlocked so each appears in the field.
		Play.Reset("GameRunStatus", 1, "SheepStatus", 1, "PonyStatus", 1, "PigStatus", 1, "CowStatus", 1);
		Play.Scene("Main");
		string[] names = { "Sheep", "Pony", "Pig", "Cow" };
		MainCharacterControl[] animals = names.Select(n => Play.Get<MainCharacterControl>(n)).ToArray();
		Transform chick = GameObject.Find("MainPiyo").transform;
		Animation chickAnim = chick.GetComponent<MainPiyoControl>().piyo.animation;
		var clips = names.Select(n => new HashSet<string>()).ToArray();
		var chickClips = new HashSet<string>();
		float chickMin = 0, chickMax = 0;
		// 600 waits of 0.1 s give 60 s of play for the random moves to show.
		for (int i = 0; i < 600; i++)
		{
			Play.Do("wait 0.1");
			for (int a = 0; a < 4; a++)
			{
				// RandomDirection turns an animal right only below x 150 (a step of 30) or 100 (a run of 80), left likewise: |x| < 180.
				Assert.InRange(animals[a].transform.position.x, -180.01f, 180.01f);
				clips[a].Add(animals[a].animal.animation.clip);
			}
			chickClips.Add(chickAnim.clip);
			chickMin = Math.Min(chickMin, chick.position.x);
			chickMax = Math.Max(chickMax, chick.position.x);
		}
		// Each animal must have played step or run at least once.
		foreach (HashSet<string> seen in clips) Assert.Contains(seen, c => c == "step" || c == "run");
		Assert.Contains("PiyoJump", chickClips);
		Assert.True(chickMax > chickMin);
		// A jump of 20 outward is turned back once |x| reaches 180.
		Assert.InRange(chickMin, -200.01f, 200.01f);
		Assert.InRange(chickMax, -200.01f, 200.01f);
		Play.Clean();
	}
}
