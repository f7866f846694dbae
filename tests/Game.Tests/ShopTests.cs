/*
 * Drives the Main menu scene with tapped input lines and checks the saved prefs, panels and texts
 * of the character, costume derby, chick, coin and clover shops and of the sound options. Each
 * test starts from Play.Reset, directly or through Menu, then loads Main and keeps its MainManager
 * in the static mm, which every helper reads. A helper is therefore valid only after a Main load,
 * and the assembly-wide switch that turns off parallel tests keeps tests from sharing that field.
 * Costumes are seeded as prefs with Owned, a derby is run with Derby or Race, and Rows reads the
 * costume list back as slash-separated names.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Set by Menu or by a test that loads Main itself. It no longer points at a live menu once
	/// another scene loads, which is why the music test reads the GameManager after its switch to
	/// GamePlay.
	/// </summary>
	static MainManager mm;

	/// <summary>The menu after a run that saved the sheep as owned, with the prefs given.</summary>
	static void Menu(params object[] prefs)
	{
		// The given prefs are applied after these two. With GameRunStatus already 1, the first-run
		// defaults such as 1000 coins do not overwrite the given values: the level-up test starts
		// from 250 coins and ends at 150.
		Play.Reset(new object[] { "GameRunStatus", 1, "SheepStatus", 1 }.Concat(prefs).ToArray());
		Play.Scene("Main");
		mm = Play.Get<MainManager>("MainManager");
	}

	/// <summary>
	/// Looked up again on every read, so it always follows the Main scene currently loaded. It
	/// reads the "TextManager" object, the one the first test pairs with a Korean pref of 0, and no
	/// test that uses it sets that pref.
	/// </summary>
	static TextManager Kor { get { return Play.Get<TextManager>("TextManager"); } }
	static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
	/// <summary>
	/// The purchase results and the coin and clover warnings appear on this manager. The shop's own
	/// popups appear on the one below, and the insufficient-funds test checks which manager carries
	/// each warning.
	/// </summary>
	static string Cash { get { return mm.cashPopupManager.CurrentPanelName; } }
	static string Popup { get { return mm.popupManager.CurrentPanelName; } }
	/// <summary>
	/// Rebuilds the chick selection from prefs alone. For example, SelectedPiyoAmount 2 with
	/// SelectedPiyoNumber0 = 4 and SelectedPiyoNumber1 = 5 gives {4, 5}. An amount of 0 gives an
	/// empty array, which the Assert.Empty checks rely on.
	/// </summary>
	static int[] Selected() { return Enumerable.Range(0, Play.Int("SelectedPiyoAmount")).Select(i => Play.Int("SelectedPiyoNumber" + i)).ToArray(); }
	/// <summary>
	/// Takes the child names of the first collection in child order. Every expectation spells a row
	/// as its index, 0, the costume kind and the rank label, joined by slashes.
	/// </summary>
	static string[] Rows() { return mm.costumeCollection[0].transform.Cast<Transform>().Select(t => t.name).ToArray(); }

	/// <summary>Sheep costumes owned, as kind, skill amount pairs.</summary>
	static object[] Owned(params float[] kindAmount)
	{
		// Integer division drops a trailing unpaired value. For example, Owned(1, 2.5f, 101, 10f)
		// sets HaveCostumeAmount0 = 2, HaveCostumeSkill00 = 1, HaveCostumeSkillAmount00 = 2.5,
		// HaveCostumeSkill01 = 101 and HaveCostumeSkillAmount01 = 10.
		object[] prefs = { "HaveCostumeAmount0", kindAmount.Length / 2 };
		for (int i = 0; i < kindAmount.Length / 2; i++)
			prefs = prefs.Concat(new object[] { "HaveCostumeSkill0" + i, (int)kindAmount[2 * i], "HaveCostumeSkillAmount0" + i, kindAmount[2 * i + 1] }).ToArray();
		return prefs;
	}

	/// <summary>Runs a derby from the costume page, with the Random seeded before the draw; returns the winning lane.</summary>
	static int Derby(int seed)
	{
		// Argument 1 opens the costume page, where CostumeBuy starts a derby.
		Play.Do("tap MainManager ShopMenuPanel 1");
		// Seeding after the page opens and just before the buy ties the drawn styles, ranks and
		// winner to the seed. The compose test's seeds 4622 and 4547 depend on this order.
		Random.seed = seed;
		Play.Do("tap MainManager CostumeBuy");
		return Race();
	}

	static int Race()
	{
		// Waits in one-second steps for at most 30 s and stops as soon as the derby reports its
		// end. It then runs half a second more before positions and saved prefs are read.
		for (int t = 0; t < 30 && !mm.derbyEndStatus; t++) Play.Do("wait 1");
		Play.Do("wait 0.5");
		Assert.True(mm.derbyEndStatus);
		// The racer past the finish line reports its own lane, in every race.
		GameObject winner = mm.derbyCharacter.Single(r => r.transform.position.x <= -130f);
		// Callers use this lane to index derbyCharacterNum and the rank and amount arrays.
		int lane = System.Array.IndexOf(mm.derbyCharacter, winner);
		Assert.Equal(lane, winner.GetComponent<DerbyCharacterControl>().thisCostumeNum);
		return lane;
	}

	[Fact]
	public void FirstRunSavesTheDefaultsAndShowsTheShopInTheChosenLanguage()
	{
		foreach (int korean in new[] { 0, 1 })
		{
			// Unlike Menu, this Reset sets no GameRunStatus, so loading Main writes the first-run
			// defaults checked below.
			Play.Reset("Korean", korean);
			Play.Scene("Main");
			mm = Play.Get<MainManager>("MainManager");
			// A Korean pref of 1 pairs with the TextManager_Eng texts and 0 with the TextManager
			// ones.
			TextManager tm = Play.Get<TextManager>(korean == 1 ? "TextManager_Eng" : "TextManager");
			// Expected defaults: only the sheep is owned, with 1000 coins, 10 clovers and
			// character 0 chosen.
			Assert.Equal(new[] { 1, 1, 0, 0, 0, 1000, 10, 0 }, new[] { "GameRunStatus", "SheepStatus", "PonyStatus", "PigStatus", "CowStatus", "Coin", "Clover", "PlayerCharacter" }.Select(Play.Int));
			Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(1, Play.Int("CharacterLevel" + i)));
			Assert.Equal(new[] { true, false, false, false }, mm.fieldCharacter.Select(f => f.activeSelf));
			Assert.True(mm.fieldCharacter[0].transform.FindChild("CharacterSelectedTag").gameObject.activeSelf);
			Assert.Equal(new[] { "1000", "10" }, new[] { mm.coinTxt.Text, mm.cloverTxt.Text });
			Assert.Equal(tm.characterName[0], mm.characterNameInfo.text);
			Assert.Equal(tm.characterSkillInfo[0], mm.characterSpecialSkillTxt.text);
			TextControl tc = Play.Get<TextControl>("TextControl");
			Assert.Equal(new[] { tm.shopText[0], tm.shopText[1], tm.shopText[5], tm.shopText[6], tm.piyoSkillInfo[5] },
				new[] { tc.costumeDerbyInfo.text, tc.piyoInfo.text, tc.coinWarning.text, tc.cloverWarning.text, tc.piyoSkillInfo[5].text });
			Play.Do("tap MainManager CharacterBuyPopup", "wait 0.1");
			Assert.Equal("CharacterBuy_Popup", Popup);
			Assert.Equal(tm.characterBuy[0], Text("CharacterBuy_Popup_Txt"));
			// The buy text must match both the popup's own TextMesh and the copy in TextControl.
			Assert.Equal(tm.characterBuy[0], tc.characterBuyCheck.text);
			Play.Clean();
		}
	}

	[Fact]
	public void MusicAndSoundTogglesAreSavedSwapTheirButtonsAndMuteTheMusicInTheMenuAndInAGame()
	{
		Play.Reset();
		Play.Scene("Main");
		mm = Play.Get<MainManager>("MainManager");
		Assert.False(mm.audio.mute);
		// A toggle argument of 1 turns a sound off. Both statuses save 1, each button pair shows
		// its second button, and the menu music is muted.
		Play.Do("tap MainManager OptionPanel", "tap MainManager BGMToggle 1", "tap MainManager SEToggle 1");
		Assert.Equal("Option_Panel", mm.panelManager.CurrentPanelName);
		Assert.Equal(new[] { 1, 1 }, new[] { Play.Int("BGMStatus"), Play.Int("SEStatus") });
		Assert.Equal(new[] { false, true, false, true }, mm.bgmToggleBtn.Concat(mm.seToggleBtn).Select(b => b.activeSelf));
		Assert.True(mm.audio.mute);
		// BGM goes back to 0 before leaving, so the game scene starts unmuted while SEStatus is
		// still 1.
		Play.Do("tap MainManager BGMToggle 0");
		Assert.Equal(new[] { true, false }, mm.bgmToggleBtn.Select(b => b.activeSelf));
		Assert.False(mm.audio.mute);

		// No Reset runs here, so the prefs carry over. The game's toggles show BGM on and SE off,
		// read from those saved values.
		Play.Scene("GamePlay");
		GameManager gm = Play.Get<GameManager>("GameManager");
		Assert.Same(gm.gameBGM, gm.audio.clip);
		Assert.True(gm.audio.isPlaying);
		Assert.False(gm.audio.mute);
		Assert.Equal(new[] { true, false, false, true }, gm.bgmToggleBtn.Concat(gm.seToggleBtn).Select(b => b.activeSelf));
		// The game scene uses the same rule: 1 mutes the music.
		Play.Do("tap GameManager BGMToggle 1", "tap GameManager SEToggle 0");
		Assert.Equal(new[] { 1, 0 }, new[] { Play.Int("BGMStatus"), Play.Int("SEStatus") });
		Assert.Equal(new[] { false, true, true, false }, gm.bgmToggleBtn.Concat(gm.seToggleBtn).Select(b => b.activeSelf));
		Assert.True(gm.audio.mute);
		Play.Clean();
	}

	[Fact]
	public void CharacterShopBrowsesBuysSelectsAndLevelsUp()
	{
		// 25 clovers and 250 coins cover one pony purchase (20 clovers) and one level-up (100
		// coins).
		Menu("Clover", 25, "Coin", 250);
		// Browsing wraps around. Going back from character 0 lands on 3, and two steps forward
		// from 3 reach 1.
		Play.Do("tap MainManager PrevCharacter");
		Assert.Equal(3, mm.curCharacter);
		Play.Do("tap MainManager NextCharacter", "tap MainManager NextCharacter");
		Assert.Equal(1, mm.curCharacter);
		Assert.Equal(new[] { false, true, false, false }, mm.shopCharacterParent.Select(p => p.activeSelf));
		Assert.Equal(Kor.characterName[1], mm.characterNameInfo.text);
		Assert.True(mm.characterBuyBT.activeSelf);
		Assert.False(mm.characterSelectBT.activeSelf);

		Play.Do("tap MainManager CharacterBuy", "wait 0.1");
		// The purchase takes 20 clovers (25 to 5), marks the pony owned at once and swaps the buy
		// button for the select button.
		Assert.Equal(new[] { 5, 1 }, new[] { Play.Int("Clover"), Play.Int("PonyStatus") });
		Assert.Equal("CharacterBuy_Confirm_Popup", Popup);
		Assert.Equal(Kor.characterBuyConfirm[1], Text("Confirm_Popup_Txt"));
		Assert.True(mm.fieldCharacter[1].activeSelf);
		Assert.False(mm.characterBuyBT.activeSelf);
		Assert.True(mm.characterSelectBT.activeSelf);

		// Selecting saves PlayerCharacter, moves the selected tag from the sheep to the pony, and
		// brings up the level-up button.
		Play.Do("tap MainManager CharacterSelectBTPressed");
		Assert.Equal(1, Play.Int("PlayerCharacter"));
		Assert.Equal(new[] { false, true }, mm.fieldCharacter.Take(2).Select(f => f.transform.FindChild("CharacterSelectedTag").gameObject.activeSelf));
		Assert.True(mm.shopCharacterSelectedTag.activeSelf);
		Assert.True(mm.characterLvUpBT.activeSelf);

		Play.Do("tap MainManager CharacterLevelUPCheck");
		Assert.Equal("LevelUP_Check_Popup", Popup);
		// Entry n holds the special skill amount at level n + 1. The check popup shows the gain
		// skill[1] - skill[0], and after the level-up the shop shows skill[1]. The normal skill
		// line always reads +4%.
		float[] skill = Play.Get<CharacterLevelManager>("CharacterLevelManager").characterSkill[1].characterSkillAmount;
		LevelUPPanelControl lv = mm.lvPanelControl;
		Assert.Equal(new[] { Kor.characterSkillInfo[1], "+" + (skill[1] - skill[0]) + "%", Kor.characterSkillInfo[4], "+4%" },
			new[] { lv.specialSkillTxt.text, lv.specialSkillAmountTxt.text, lv.normalSkillTxt.text, lv.normalSkillAmontTxt.text });
		Play.Do("tap MainManager CharacterLevelUP", "wait 0.1");
		// Level 1 to 2 costs 100 coins (250 to 150), and the price shown for the next level
		// becomes 200.
		Assert.Equal(new[] { 150, 2 }, new[] { Play.Int("Coin"), Play.Int("CharacterLevel1") });
		Assert.Equal("LevelUP_Confirm_Popup", Popup);
		Assert.Equal(new[] { "LV.2", "200", "150" }, new[] { mm.characterLevelTxt.Text, mm.characterLvUpPriceTxt.Text, mm.coinTxt.Text });
		Assert.Equal(skill[1] + "%", mm.characterSpecialSkillAmountTxt.text);
		Play.Clean();
	}

	[Fact]
	public void CostumeDerbyPaysRacesThreeRankedRacersAndAddsTheWinnersCostume()
	{
		// Uses Reset instead of Menu, so the first-run defaults give 1000 coins; one derby costs
		// 500 of them.
		Play.Reset();
		Play.Scene("Main");
		mm = Play.Get<MainManager>("MainManager");
		Play.Do("tap MainManager ShopMenuPanel 1", "tap MainManager CostumeBuy");
		Assert.Equal(500, Play.Int("Coin"));
		Assert.True(mm.dressShop_DerbyPanel.activeSelf);
		Assert.False(mm.shopPanel.activeSelf);
		Assert.Same(mm.derbyBGM, mm.audio.clip);
		// Whatever the roll: a racer's rank, amount and banner agree, and only S ranks carry the +100 rare style offset.
		string[] ranks = { "C", "C+", "C++", "B", "B+", "B++", "A", "A+", "A++", "S", "SS", "SSS" };
		float[] amounts = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 15 };
		for (int i = 0; i < 3; i++)
		{
			int style = mm.derbyCharacterNum[i], rank = System.Array.IndexOf(ranks, mm.derbyCharacterSkillRank[i]);
			// Only rank indices 9 to 11 (S, SS, SSS) count as rare, and exactly those racers must
			// have a style of 101 or more with the rare banner shown. For example, style 102 at SS
			// is valid, while style 2 at SS would fail.
			bool rare = rank >= 9;
			Assert.InRange(style % 100, 1, 5);
			Assert.Equal(rare, style >= 101);
			Assert.Equal(amounts[rank], mm.derbyCharacterSkillAmount[i]);
			Assert.Equal(ranks[rank], mm.derbyCharacterSkillAmountTxt[i].currentAnim);
			Assert.Equal(rare, mm.derbyImpactRare[i].gameObject.activeSelf);
		}

		int w = Race();
		int won = mm.derbyCharacterNum[w];
		string rankWon = mm.derbyCharacterSkillRank[w];
		// With no costume owned before, the win becomes entry 0: a count of 1, the won kind, and
		// status 0.
		Assert.Equal(new[] { 1, won, 0 }, new[] { Play.Int("HaveCostumeAmount0"), Play.Int("HaveCostumeSkill00"), Play.Int("CostumeStatus00") });
		Assert.Equal(mm.derbyCharacterSkillAmount[w], PlayerPrefs.GetFloat("HaveCostumeSkillAmount00"));
		// The cash popup name must match this whole string exactly.
		Assert.Equal("1000/0/" + won + "/" + rankWon + "/CostumeDerby_ResultPanel", Cash);
		Assert.True(mm.derbyResultPanel.activeSelf);
		CostumeListControl card = mm.derbyResultPanel.GetComponent<CostumeListControl>();
		Assert.Equal(new[] { Play.Get<CharacterManager>("CharacterManager").character[0].style[won].styleName, Kor.derbyResult[0], rankWon },
			new[] { card.costumeNameTxt.text, card.derbyResultTxt.text, card.costumeLevelImage.currentAnim });
		Assert.Equal(new[] { true, false }, mm.derbyResultTxt.Select(t => t.activeSelf));
		Assert.Equal(new[] { "0/0/" + won + "/" + rankWon }, Rows());

		// Confirming closes the derby, returns to the shop panel and switches back to the main
		// music.
		Play.Do("tap MainManager CostumeDerbyConfirm");
		Assert.False(mm.dressShop_DerbyPanel.activeSelf);
		Assert.True(mm.shopPanel.activeSelf);
		Assert.Same(mm.mainBGM, mm.audio.clip);
		Play.Clean();
	}

	[Fact]
	public void ComposingTheWonCostumeIntoTheOwnedOneCapsAt9NormalAnd15Rare()
	{
		// Owned stronger: the owned amount gains a part of the won one, clamped at 15 for a rare.
		// Seed 4622 (checked) draws style 102, rank SS (12), in lane 0, and lane 0 wins: it composes into the rare 102, not the normal 2.
		Menu("Coin", 5000, "HaveCostumeAmount0", 2, "HaveCostumeSkill00", 2, "HaveCostumeSkillAmount00", 8.5f, "HaveCostumeSkill01", 102, "HaveCostumeSkillAmount01", 14.995f);
		// The owned rare 102 at 14.995 plus a part of the won 12 passes 15, so it is clamped to
		// 15. The normal kind 2 at 8.5 is left alone because only the matching kind composes.
		Assert.Equal(0, Derby(4622));
		Assert.Equal(new object[] { 102, "SS", 12f }, new object[] { mm.derbyCharacterNum[0], mm.derbyCharacterSkillRank[0], mm.derbyCharacterSkillAmount[0] });
		string name = Play.Get<CharacterManager>("CharacterManager").character[0].style[102].styleName;
		Assert.Equal(name, mm.derbyImpactRare[0].currentAnim);
		Assert.Equal(new[] { 8.5f, 15f }, new[] { "HaveCostumeSkillAmount00", "HaveCostumeSkillAmount01" }.Select(k => PlayerPrefs.GetFloat(k)));
		// At 15 the rare row relabels from SS to SSS, while the normal row stays A+ at 8.5.
		Assert.Equal(new[] { "0/0/2/A+", "1/0/102/SSS" }, Rows());
		Assert.Equal(new[] { 1, 1, 0 }, new[] { "FameStatus38", "FameSheepRareCostumeCount", "FameSheepNormalCostumeCount" }.Select(Play.Int));
		CostumeListControl card = mm.derbyResultPanel.GetComponent<CostumeListControl>();
		// The result card shows the rare image together with the compose image and hides the
		// normal one.
		Assert.Equal(new[] { false, true, true }, new[] { card.costumeNormalImage, card.costumeRareImage, card.composeRareImage }.Select(x => x.gameObject.activeSelf));
		Assert.Equal(new[] { name, Kor.costumeSkillInfo[1] }, new[] { card.costumeRareImage.currentAnim, card.costumeSkillInfoTxt.text });
		// The compose animation holds the panel until it shows the compose text.
		Assert.False(mm.derbyCloseBT.activeSelf);
		// The first Confirm tap leaves the panel open while the compose animation runs. After 2.5
		// s the compose text replaces the result text and the close button appears, so the second
		// tap closes the panel.
		Play.Do("tap MainManager CostumeDerbyConfirm");
		Assert.True(mm.dressShop_DerbyPanel.activeSelf);
		Play.Do("wait 2.5");
		Assert.Equal(new[] { false, true }, mm.derbyResultTxt.Select(t => t.activeSelf));
		Assert.Equal(Kor.derbyResult[1], card.derbyComposeTxt.text);
		Assert.True(mm.derbyCloseBT.activeSelf);
		Play.Do("tap MainManager CostumeDerbyConfirm");
		Assert.False(mm.dressShop_DerbyPanel.activeSelf);
		Play.Clean();

		// Won stronger: a won amount at the cap, 9 for a normal, replaces the owned one.
		// Seed 4547 (checked) draws style 1, rank A++ (9), in lane 0, and lane 0 wins. The costume is not added a second time.
		Menu("Coin", 5000, "HaveCostumeAmount0", 2, "HaveCostumeSkill00", 1, "HaveCostumeSkillAmount00", 3f, "HaveCostumeSkill01", 101, "HaveCostumeSkillAmount01", 10f);
		// The won 9 beats the owned 3 and replaces it. The rare 101 at 10 keeps its S row, and the
		// count stays at 2.
		Assert.Equal(0, Derby(4547));
		Assert.Equal(new object[] { 1, "A++" }, new object[] { mm.derbyCharacterNum[0], mm.derbyCharacterSkillRank[0] });
		Assert.Equal(new[] { 9f, 10f }, new[] { "HaveCostumeSkillAmount00", "HaveCostumeSkillAmount01" }.Select(k => PlayerPrefs.GetFloat(k)));
		Assert.Equal(new[] { "0/0/1/A++", "1/0/101/S" }, Rows());
		Play.Clean();

		// Owned at the cap: the same win keeps the one row at 9.
		Menu("Coin", 5000, "HaveCostumeAmount0", 1, "HaveCostumeSkill00", 1, "HaveCostumeSkillAmount00", 9f);
		// The owned amount already sits at the normal cap of 9, so the same win changes nothing:
		// still one row at 9.
		Assert.Equal(0, Derby(4547));
		Assert.Equal(new[] { "0/0/1/A++" }, Rows());
		Assert.Equal(1, Play.Int("HaveCostumeAmount0"));
		Play.Clean();
	}

	[Fact]
	public void CostumeRankLabelsFollowTheSkillAmounts()
	{
		// Each band takes in its lower bound; from 13 up a rare is SSS (composing takes a rare from 12 to 15).
		Menu(Owned(1, 1f, 1, 1.99f, 2, 2f, 3, 3.5f, 4, 4f, 5, 5f, 1, 6f, 2, 7f, 3, 8.5f, 4, 9f, 101, 10f, 102, 12f, 104, 13.5f, 103, 15f));
		Play.Do("tap MainManager ShopMenuPanel 1", "wait 0.1");
		string[] labels = { "C", "C", "C+", "C++", "B", "B+", "B++", "A", "A+", "A++", "S", "SS", "SSS", "SSS" };
		Assert.Equal(labels.Select((l, i) => i + "/0/" + Play.Int("HaveCostumeSkill0" + i) + "/" + l), Rows());
		Assert.Equal(labels, mm.shopCostumeItem.Select(r => r.GetComponent<CostumeListControl>().costumeLevelImage.currentAnim));
		Play.Clean();
	}

	[Fact]
	public void CostumeListShowsARowPerCostumeUsesOneClearsAndPages()
	{
		// Amount 2.5 falls in C+, 4 in B, and the rare at 10 in S.
		Menu(Owned(1, 2.5f, 2, 4f, 101, 10f));
		GameObject shopModel = mm.shopCharacter[0], fieldModel = mm.mainCharacterControl[0].animal;
		Play.Do("tap MainManager ShopMenuPanel 1", "wait 0.1");
		Assert.Equal(new[] { "0/0/1/C+", "1/0/2/B", "2/0/101/S" }, Rows());
		CharacterManager chars = Play.Get<CharacterManager>("CharacterManager");
		CostumeListControl[] rows = mm.shopCostumeItem.Select(r => r.GetComponent<CostumeListControl>()).ToArray();
		Assert.Equal(new[] { 1, 2, 101 }.Select(k => chars.character[0].style[k].styleName), rows.Select(r => r.costumeNameTxt.text));
		// In these data the skill text index is the kind modulo 100, minus 1. Kinds 1 and 101 show
		// text 0, and kind 2 shows text 1, as kind 102 does in the compose test.
		Assert.Equal(new[] { 0, 1, 0 }.Select(k => Kor.costumeSkillInfo[k]), rows.Select(r => r.costumeSkillInfoTxt.text));
		// A row counts as in use when its clear button is shown and its use button is hidden.
		bool[] Used() { return rows.Select(r => r.costumeClearBT.gameObject.activeSelf && !r.costumeUseBT.gameObject.activeSelf).ToArray(); }
		Assert.Equal(new[] { false, false, false }, Used());

		// The argument is a row index. Row 1 (kind 2) gets status 1, the style and used skill
		// become 2, and both the shop model and the field model are rebuilt as new objects.
		Play.Do("tap MainManager CostumeUse 1");
		Assert.Equal(new[] { 1, 2, 2 }, new[] { Play.Int("CostumeStatus01"), Play.Int("CostumeStyle0"), Play.Int("CostumeUseSkill0") });
		Assert.Equal(new[] { false, true, false }, Used());
		Assert.NotSame(shopModel, mm.shopCharacter[0]);
		Assert.NotSame(fieldModel, mm.mainCharacterControl[0].animal);
		Assert.Equal(new[] { 2, 2 }, new[] { mm.shopCharacterStyleNum[0], mm.mainCharacterControl[0].characterNum });
		// Using another row releases the first, so only one costume is in use at a time; the style
		// is now 101.
		Play.Do("tap MainManager CostumeUse 2");
		Assert.Equal(new[] { 0, 1, 101 }, new[] { Play.Int("CostumeStatus01"), Play.Int("CostumeStatus02"), Play.Int("CostumeStyle0") });
		Assert.Equal(new[] { false, false, true }, Used());
		Assert.Equal(101, mm.mainCharacterControl[0].characterNum);
		// Clearing resets the row status, the style and the used skill to 0, and both models go
		// back to style 0.
		Play.Do("tap MainManager CostumeClear 2");
		Assert.Equal(new[] { 0, 0, 0 }, new[] { Play.Int("CostumeStatus02"), Play.Int("CostumeStyle0"), Play.Int("CostumeUseSkill0") });
		Assert.Equal(new[] { false, false, false }, Used());
		Assert.Equal(new[] { 0, 0 }, new[] { mm.shopCharacterStyleNum[0], mm.mainCharacterControl[0].characterNum });

		// On the first page the left button is hidden. One NextCostume step moves the collection
		// 440 to the left within 0.3 s, and with these three rows that step hides the right
		// button.
		float x = mm.costumeCollection[0].transform.position.x;
		Assert.Equal(new[] { false, true }, new[] { mm.costumeLeftBT.activeSelf, mm.costumeRightBT.activeSelf });
		Play.Do("tap MainManager NextCostume", "wait 0.3");
		Assert.Equal(x - 440, mm.costumeCollection[0].transform.position.x, 3);
		Assert.Equal(new[] { true, false }, new[] { mm.costumeLeftBT.activeSelf, mm.costumeRightBT.activeSelf });
		Play.Do("tap MainManager PrevCostume", "wait 0.3");
		Assert.Equal(x, mm.costumeCollection[0].transform.position.x, 3);
		Assert.Equal(new[] { false, true }, new[] { mm.costumeLeftBT.activeSelf, mm.costumeRightBT.activeSelf });
		Play.Clean();
	}

	[Fact]
	public void ChickShopBuysLevelsUpUsesUnusesAndClears()
	{
		// 1500 coins pay for the 500-coin chick and its 500-coin level-up, leaving 500.
		Menu("Coin", 1500);
		// Argument 3 is the chick kind. Its egg and buy panel are shown before the confirm tap.
		Play.Do("tap MainManager ShopMenuPanel 2", "tap MainManager PiyoBuyPressed 3");
		Assert.Equal("Piyo_Buy_Panel", Popup);
		Assert.Equal("3", mm.piyoBuyEgg.currentAnim);
		Assert.True(mm.piyoBuyPanel[3].activeSelf);
		Play.Do("tap MainManager PiyoBuyConfirm");
		Assert.Equal(new[] { 1000, 1 }, new[] { Play.Int("Coin"), Play.Int("PiyoBuyStatus3") });
		Assert.Equal(new[] { false, true }, new[] { mm.piyoBuyPanel[3].activeSelf, mm.piyoActivePanel[3].activeSelf });
		Play.Do("wait 3");
		Assert.True(mm.piyoBuyPanelActive.activeSelf);
		Assert.Equal("3", mm.piyoBuyPiyo.currentAnim);

		// Level 1 to 2 of kind 3 costs 500 coins, and the check popup shows that price before
		// confirming.
		Play.Do("tap MainManager PiyoLVUPPressed 3");
		Assert.Equal(new[] { "Piyo_LevelUP_Check_Popup", "500" }, new[] { Popup, mm.piyoLVUPPriceTxt.Text });
		Play.Do("tap MainManager PiyoLVUPConfirm");
		Assert.Equal(new[] { 500, 2 }, new[] { Play.Int("Coin"), Play.Int("PiyoLevel3") });
		Assert.Equal(new[] { "Piyo_LevelUP_Confirm_Popup", "LV.2" }, new[] { Popup, mm.piyoLevelTxt[3].Text });

		// The two ways off take different arguments: PiyoUnusePressed takes a chick kind, and
		// PiyoClearPressed takes a selection slot. Each round puts kind 3 back in slot 0, then
		// removes it.
		foreach (string off in new[] { "PiyoUnusePressed 3", "PiyoClearPressed 0" })
		{
			Play.Do("tap MainManager PiyoUsePressed 3");
			Assert.Equal(new[] { 3 }, Selected());
			Assert.Equal(1, Play.Int("PiyoUseStatus3"));
			Assert.Equal(new[] { true, true }, new[] { mm.selectedPiyo[0].gameObject.activeSelf, mm.fieldPiyo[0].activeSelf });
			Assert.Equal(new[] { "3", "3" }, new[] { mm.selectedPiyo[0].currentAnim, mm.fieldPiyoSprite[0].currentAnim });
			Assert.Equal(new[] { false, true }, new[] { mm.piyoUse_BT[3].activeSelf, mm.piyoUnuse_BT[3].activeSelf });
			Play.Do("tap MainManager " + off);
			Assert.Empty(Selected());
			Assert.Equal(0, Play.Int("PiyoUseStatus3"));
			Assert.Equal(new[] { false, false }, new[] { mm.selectedPiyo[0].gameObject.activeSelf, mm.fieldPiyo[0].activeSelf });
			Assert.Equal(new[] { true, false }, new[] { mm.piyoUse_BT[3].activeSelf, mm.piyoUnuse_BT[3].activeSelf });
		}
		Play.Clean();
	}

	[Fact]
	public void AFourthChickIsRefusedAndTheSelectionClosesUp()
	{
		// All three slots are full (kinds 2, 4 and 5) and all six kinds are bought, so only the
		// slot limit can refuse kind 1.
		object[] prefs = { "SelectedPiyoAmount", 3, "SelectedPiyoNumber0", 2, "SelectedPiyoNumber1", 4, "SelectedPiyoNumber2", 5, "PiyoUseStatus2", 1, "PiyoUseStatus4", 1, "PiyoUseStatus5", 1 };
		Menu(prefs.Concat(Enumerable.Range(0, 6).SelectMany(i => new object[] { "PiyoBuyStatus" + i, 1 })).ToArray());
		// The refused use shows the warning and leaves both the selection and kind 1's use status
		// unchanged.
		Play.Do("tap MainManager ShopMenuPanel 2", "tap MainManager PiyoUsePressed 1");
		Assert.Equal("PiyoUse_Warning_Popup", Popup);
		Assert.Equal(Kor.shopText[4], Play.Get<TextControl>("TextControl").piyoUseWarning.text);
		Assert.Equal(new[] { 2, 4, 5 }, Selected());
		Assert.Equal(0, Play.Int("PiyoUseStatus1"));
		// Dropping kind 2 from slot 0 shifts kinds 4 and 5 down one slot and hides the third field
		// chick.
		Play.Do("tap MainManager PiyoUnusePressed 2");
		Assert.Equal(new[] { 4, 5 }, Selected());
		Assert.Equal(0, Play.Int("PiyoUseStatus2"));
		Assert.Equal(new[] { "4", "5" }, mm.selectedPiyo.Take(2).Select(p => p.currentAnim));
		Assert.Equal(new[] { true, true, false }, mm.fieldPiyo.Select(p => p.activeSelf));
		// A newly used chick goes at the end of the selection.
		Play.Do("tap MainManager PiyoUsePressed 1");
		Assert.Equal(new[] { 4, 5, 1 }, Selected());
		// Slot 1 holds kind 5, so clearing it leaves {4, 1} and resets kind 5's use status.
		Play.Do("tap MainManager PiyoClearPressed 1");
		Assert.Equal(new[] { 4, 1 }, Selected());
		Assert.Equal(0, Play.Int("PiyoUseStatus5"));
		Assert.Equal(new[] { "4", "1" }, mm.fieldPiyoSprite.Take(2).Select(p => p.currentAnim));
		Assert.Equal(new[] { true, true, false }, mm.selectedPiyo.Select(p => p.gameObject.activeSelf));
		Play.Clean();
	}

	[Fact]
	public void CoinPackIsBoughtWithClovers()
	{
		// Pack 1 costs 5 clovers and adds 2000 coins: clovers go from 12 to 7 and coins from 100
		// to 2100.
		Menu("Clover", 12, "Coin", 100);
		Play.Do("tap MainManager CoinBuyPanelOpen");
		Assert.Equal("Coin_Buy_Panel", Popup);
		Play.Do("tap MainManager CoinCashBuy 1", "wait 0.1");
		Assert.Equal(new[] { "CoinBuy_Check_Popup", Kor.coinBuy[1] }, new[] { Cash, Text("CoinBuy_Check_Popup_Txt") });
		Play.Do("tap MainManager CoinCashBuyCheck", "wait 0.1");
		Assert.Equal(new[] { 7, 2100 }, new[] { Play.Int("Clover"), Play.Int("Coin") });
		Assert.Equal(new[] { "CoinBuy_Confirm_Popup", Kor.coinBuyConfirm[1] }, new[] { Cash, Text("CoinBuy_Confirm_Popup_Txt") });
		Assert.Equal(new[] { "7", "2100" }, new[] { mm.cloverTxt.Text, mm.coinTxt.Text });
		Play.Clean();
	}

	[Fact]
	public void PurchasesWithoutEnoughCoinsOrCloversWarnAndSpendNothing()
	{
		// 4 clovers and 50 coins fall short of each price tried here: 100 coins for the level-up,
		// 20 clovers for the pony, 500 coins for a derby and 5 clovers for coin pack 1.
		Menu("Clover", 4, "Coin", 50);
		Play.Do("tap MainManager CharacterLevelUPCheck", "tap MainManager CharacterLevelUP");
		Assert.Equal("Warning_Coin_Popup", Cash);
		// The pony is shown but not owned, so its purchase raises the clover warning.
		Play.Do("tap MainManager NextCharacter", "tap MainManager CharacterBuy");
		Assert.Equal("Warning_Clover_Popup", Cash);
		// With character 1 still current, CostumeBuy shows its warning on the shop's popup manager
		// and does not open the derby.
		Play.Do("tap MainManager ShopMenuPanel 1", "tap MainManager CostumeBuy");
		Assert.Equal("CostumeBuy_Warning_Popup", Popup);
		// Back on the owned sheep, the same buy reaches the coin check and shows the coin warning.
		Play.Do("tap MainManager PrevCharacter", "tap MainManager CostumeBuy");
		Assert.Equal("Warning_Coin_Popup", Cash);
		Play.Do("tap MainManager CoinCashBuy 1", "tap MainManager CoinCashBuyCheck");
		Assert.Equal("Warning_Clover_Popup", Cash);
		Play.Do("tap MainManager ShopMenuPanel 2", "tap MainManager PiyoBuyPressed 0", "tap MainManager PiyoBuyConfirm");
		Assert.Equal("Warning_Coin_Popup", Cash);
		// Nothing is spent or granted: both the prefs and the MainManager's own coin and clover
		// fields keep their starting values.
		Assert.Equal(new[] { 4, 50, 1, 0, 0 }, new[] { "Clover", "Coin", "CharacterLevel0", "PonyStatus", "PiyoBuyStatus0" }.Select(Play.Int));
		Assert.Equal(new[] { 4, 50 }, new[] { mm.clover, mm.coin });
		Assert.False(mm.fieldCharacter[1].activeSelf);
		Assert.False(mm.dressShop_DerbyPanel.activeSelf);
		Play.Clean();
	}

	[Fact]
	public void CloverPopupShowsTheChosenPackAndAnUnpaidPurchaseNoConfirmation()
	{
		Menu("Clover", 10);
		// Do joins the output of every line, so the final "screen" line's output is what is
		// searched for the confirmation text.
		string screen = Play.Do("tap MainManager CloverBuyPanelOpen", "tap IABManager PurchaseProduct 3", "wait 0.1", "screen");
		Assert.Equal("CloverCash_Buy_Panel", Popup);
		Assert.Equal(Kor.cloverBuy[3], Text("CloverBuy_Popup_Txt"));
		// Billing answers unpaid: nothing is credited and the confirmation stays hidden.
		Assert.Equal(10, Play.Int("Clover"));
		// No cash popup is open, so its current panel name is null.
		Assert.Null(Cash);
		Assert.DoesNotContain("CloverBuy_Confirm_Popup_Txt", screen);
		Play.Clean();
	}
}
