/*
 * Builds the menu scene and provides Model, the character template factory that both scene builds
 * pass to Data.LoadCharacters. BuildMain creates the managers, loads level and character data, and
 * wires MainManager, TextControl and LevelUPPanelControl to the shared text managers. Array fields
 * are sized up front with empty entries. The local Put then creates a child object or component
 * for each named field or array entry, and Blank.Fill later fills whatever is still null. Order
 * matters: arrays and parents such as derbyImpact must exist before the code that fills them or
 * hangs objects under them, and Fill(mm) runs only after all manual wiring.
 */
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A blank character model template whose child "Eye" blinks; one per style (Data.LoadCharacters).</summary>
	public static GameObject Model()
	{
		// Called once per style, so each character entry in the data gets 106 separate models.
		GameObject model = Blank.Prefab("Model");
		Blank.Add<CharacterEyeControl>("Eye", model);
		return model;
	}

	/// <summary>
	/// The menu: the field animals and chicks, the shops (characters, costume derby and list, chicks),
	/// the coin and clover shops, the fame list, the friends' ranking and the panels that the three
	/// panel managers bring in by name. Hidden panels start inactive; the exit panel waits off screen.
	/// </summary>
	static void BuildMain()
	{
		Camera cam = MainCamera();
		// The UI camera is created only to hand to MainCameraControl; no other reference is kept.
		cam.gameObject.AddComponent<MainCameraControl>().uiCamera = Blank.Add<Camera>("UICamera");
		TextManager kor = Text("TextManager", "text_kor.json"), eng = Text("TextManager_Eng", "text_eng.json");
		CharacterLevelManager levels = Blank.Add<CharacterLevelManager>("CharacterLevelManager");
		Data.LoadLevels(levels);
		CharacterManager chars = Blank.Add<CharacterManager>("CharacterManager");
		Data.LoadCharacters(chars, Model);
		Blank.Add<CostumeManager>("CostumeManager");
		// FameManager starts before MainManager: MainManager may report fame entries from its Start.
		FameManager fame = Blank.Add<FameManager>("FameManager");
		MainManager mm = Blank.Add<MainManager>("MainManager");
		FBLoginManager fb = Blank.Add<FBLoginManager>("FBManager");
		Blank.Add<IABManager>("IABManager").mainManager = mm;
		TextControl tc = Blank.Add<TextControl>("TextControl");
		tc.mainManager = mm; tc.textManager = kor; tc.textManagerEng = eng;
		// Six empty slots, filled by the chick shop loop below.
		tc.piyoSkillInfo = new TextMesh[6];
		LevelUPPanelControl lv = mm.lvPanelControl = Blank.Add<LevelUPPanelControl>("LevelUPPanelControl");
		lv.textManager = kor; lv.textManagerEng = eng;

		mm.textManager = kor; mm.textManagerEng = eng;
		mm.levelManager = levels; mm.characterManager = chars; mm.fameManager = fame; mm.fbManager = fb;
		mm.soundManager = Sound();
		mm.loading = Loading(kor, eng);
		mm.derbyEndEffect = Effect("Effect_DerbyEnd");
		mm.derbyVictoryEffect = Effect("Effect_DerbyVictory");
		// These arrays are sized with empty entries before use: Put and the loops below fill some,
		// and any left null may be filled by Blank.Fill(mm). For Put, the length decides the
		// count, so bgmToggleBtn's length of 2 yields bgmToggleBtn0 and bgmToggleBtn1.
		mm.bgmToggleBtn = new GameObject[2]; mm.seToggleBtn = new GameObject[2];
		mm.selectedPiyo = new PackedSprite[3]; mm.fieldPiyo = new GameObject[3]; mm.fieldPiyoSprite = new PackedSprite[3];
		mm.piyoBuyPanel = new GameObject[6]; mm.piyoActivePanel = new GameObject[6];
		mm.shopMenuPanel = new GameObject[3]; mm.shopCharacterParent = new GameObject[4]; mm.costumeCollection = new GameObject[4];
		mm.fieldCharacter = new GameObject[4]; mm.mainCharacterControl = new MainCharacterControl[4]; mm.fieldClover = new GameObject[4];
		mm.derbyCharacter = new GameObject[3]; mm.derbyPiyo = new GameObject[3]; mm.derbyImpactPanel = new GameObject[3];
		mm.derbyCharacterSkillAmountTxt = new PackedSprite[3]; mm.derbyImpactNormal = new PackedSprite[3]; mm.derbyImpactRare = new PackedSprite[3];

		// The menu and the exit panel, off screen at x 600 as ContinueGame leaves it.
		mm.mainMenu = Blank.Obj("MainMenu", null, 0, -300, -100);
		Put(mm, mm.mainMenu, "menuStart", "menuShop", "menuRank", "menuOption");
		mm.exitPanel = Blank.Obj("ExitPanel", null, 600, 0, -950);
		Put(tc, mm.exitPanel, "exitMSG");

		// The panels each manager brings in by name, all hidden until then.
		UIPanelManager panels = Blank.Add<UIPanelManager>("PanelManager");
		UIPanelManager popups = Blank.Add<UIPanelManager>("PopupManager");
		UIPanelManager cash = Blank.Add<UIPanelManager>("CashPopupManager");
		mm.panelManager = panels; mm.popupManager = popups; mm.cashPopupManager = cash;
		// Each panel hangs under its manager's object at z -700 and starts inactive.
		GameObject Panel(UIPanelManager pm, string name)
		{
			GameObject p = Blank.Obj(name, pm.gameObject, 0, 0, -700);
			p.SetActive(false);
			return p;
		}
		// Each shop text object carries both Shop_TextControl and a plain TextMesh, and is wired
		// to MainManager and both text managers.
		void ShopText(string name, GameObject popup)
		{
			Shop_TextControl s = Blank.Add<Shop_TextControl>(name, popup);
			s.gameObject.AddComponent<TextMesh>();
			s.mainManager = mm; s.textManager = kor; s.textManagerEng = eng;
		}
		// bgmToggleBtn and seToggleBtn were sized to 2 above, so four buttons are made here.
		Put(mm, Panel(panels, "Option_Panel"), "bgmToggleBtn", "seToggleBtn");
		GameObject popup = Panel(popups, "Piyo_Buy_Panel");
		Put(mm, popup, "piyoBuyPanelLock", "piyoBuyPanelActive", "piyoBuyEffect", "piyoBuyEgg", "piyoBuyPiyo", "piyoBuyPanelCloseBT", "piyoBuyPanelBuyBT");
		Put(tc, popup, "piyoBuyConfirm");
		popup = Panel(popups, "Piyo_LevelUP_Check_Popup");
		Put(mm, popup, "piyoLVUPPriceTxt");
		Put(tc, popup, "piyoLevelUPCheck");
		Put(tc, Panel(popups, "Piyo_LevelUP_Confirm_Popup"), "piyoLevelUPConfirm");
		Put(tc, Panel(popups, "PiyoUse_Warning_Popup"), "piyoUseWarning");
		Put(tc, Panel(popups, "CostumeBuy_Warning_Popup"), "costumeBuyWarning");
		popup = Panel(popups, "LevelUP_Check_Popup");
		Put(tc, popup, "characterLevelUPCheck");
		Put(lv, popup, "specialSkillTxt", "specialSkillAmountTxt", "normalSkillTxt", "normalSkillAmontTxt");
		Put(tc, Panel(popups, "LevelUP_Confirm_Popup"), "characterLevelUPConfirm");
		popup = Panel(popups, "CloverCash_Buy_Panel");
		ShopText("CloverBuy_Popup_Txt", popup);
		// The clover confirm popup belongs to the cash popup manager, not to the regular popups.
		ShopText("CloverBuy_Confirm_Popup_Txt", Panel(cash, "CloverBuy_Confirm_Popup"));
		Panel(popups, "Coin_Buy_Panel");
		popup = Panel(popups, "CharacterBuy_Popup");
		Put(tc, popup, "characterBuyCheck");
		ShopText("CharacterBuy_Popup_Txt", popup);
		popup = Panel(popups, "CharacterBuy_Confirm_Popup");
		Put(tc, popup, "characterBuyConfirm");
		ShopText("Confirm_Popup_Txt", popup);
		Put(tc, Panel(cash, "Warning_Coin_Popup"), "coinWarning");
		Put(tc, Panel(cash, "Warning_Clover_Popup"), "cloverWarning");
		popup = Panel(cash, "CoinBuy_Check_Popup");
		Put(tc, popup, "coinBuyCheck");
		ShopText("CoinBuy_Check_Popup_Txt", popup);
		popup = Panel(cash, "CoinBuy_Confirm_Popup");
		Put(tc, popup, "coinBuyConfirm");
		ShopText("CoinBuy_Confirm_Popup_Txt", popup);

		// The derby result card, renamed "1000/character/style/rank" by MainManager before it is brought in.
		GameObject result = mm.derbyResultPanel = Panel(cash, "CostumeDerby_ResultPanel");
		// The result card reuses CostumeListControl, the same script as the costume list rows.
		CostumeListControl card = result.AddComponent<CostumeListControl>();
		card.characterManager = chars; card.textManager = kor; card.textManagerEng = eng;
		// Fill must run before the next lines, which read the images and texts it created if they
		// were unset.
		Blank.Fill(card);
		// One object serves both as the shown result image and as its normal variant; the compose
		// image is shared the same way.
		mm.derbyResultImg = mm.derbyResultImgNormal = card.costumeNormalImage.gameObject;
		mm.derbyResultImgRare = card.costumeRareImage.gameObject;
		mm.derbyComposeImg = mm.derbyComposeImgNormal = card.composeNormalImage.gameObject;
		mm.derbyComposeImgRare = card.composeRareImage.gameObject;
		// Index 0 is the derby result text and 1 the compose text.
		mm.derbyResultTxt = new[] { card.derbyResultTxt.gameObject, card.derbyComposeTxt.gameObject };
		Put(mm, result, "derbyCloseBT", "derbyComposeEffect");

		// The shop: the shown model, the character, costume and chick pages.
		GameObject shop = mm.shopPanel = Blank.Obj("Shop_Panel");
		mm.shopMenuCharacterPanel = Blank.Obj("Shop_CharacterView", shop);
		GameObject page = mm.shopMenuPanel[0] = Blank.Obj("Shop_Character", shop);
		Put(mm, page, "characterBuyBT", "characterSelectBT", "shopCharacterSelectedTag", "characterNameInfo", "characterLvUpBT", "characterLvUpPriceTxt",
			"characterLevelTxt", "characterSpecialSkillTxt", "characterSpecialSkillAmountTxt", "characterNormalSkillTxt", "characterNormalSkillAmountTxt");
		page = mm.shopMenuPanel[1] = Blank.Obj("Shop_Costume", shop);
		Put(mm, page, "costumeLeftBT", "costumeRightBT");
		Put(tc, page, "costumeDerbyInfo");
		GameObject row = mm.costumeListItem = Blank.Prefab("CostumeListItem");
		CostumeListControl item = row.AddComponent<CostumeListControl>();
		item.characterManager = chars; item.textManager = kor; item.textManagerEng = eng;
		// The two buttons are set before Fill, which leaves fields that are already set alone.
		item.costumeUseBT = Blank.Add<UIButton>("Shop_CodyUseBT", row);
		item.costumeClearBT = Blank.Add<UIButton>("Shop_CodyClearBT", row);
		Blank.Fill(item);
		page = mm.shopMenuPanel[2] = Blank.Obj("Shop_Piyo", shop);
		page.AddComponent<PiyoShopControl>();
		Put(tc, page, "piyoInfo");
		// Six chick slots at x -150 + 60i, giving -150, -90, -30, 30, 90 and 150, each with a buy
		// panel and an active panel at the same x.
		for (int i = 0; i < 6; i++)
		{
			// The buy panel is created inside the call and stored in piyoBuyPanel; its child
			// TextMesh, named "piyoSkillInfo" in every slot, becomes TextControl's entry i.
			tc.piyoSkillInfo[i] = Blank.Add<TextMesh>("piyoSkillInfo", mm.piyoBuyPanel[i] = Blank.Obj("Piyo_BuyPanel" + i, page, -150 + 60 * i));
			GameObject active = mm.piyoActivePanel[i] = Blank.Obj("Piyo_ActivePanel" + i, page, -150 + 60 * i);
			Blank.Add<SpriteText>("LV_Level", active);
			// Each active panel's three buttons carry the slot index as methodIndex.
			foreach (string bt in new[] { "Piyo_LVUPBT", "Piyo_UseBT", "Piyo_ClearBT" }) Blank.Add<UIButton>(bt, active).methodIndex = i;
		}

		// The derby: three racers (each given its animal by CharacterSetting), their chicks and rank banners.
		GameObject derby = mm.dressShop_DerbyPanel = Blank.Obj("DressShop_DerbyPanel", null, 0, 1000, -500);
		// derbyImpact must exist before the loop, which hangs the rank banners under it.
		Put(mm, derby, "derbyCountTxt", "derbyImpact");
		float[] lane = { -92f, -22f, 48f };
		for (int i = 0; i < 3; i++)
		{
			// Racers start at x 170 and their chicks at x -160 in the same lane.
			GameObject racer = mm.derbyCharacter[i] = Blank.Obj("DerbyCharacter" + i, derby, 170, lane[i], -50);
			DerbyCharacterControl dc = racer.AddComponent<DerbyCharacterControl>();
			dc.characterManager = chars; dc.mainManager = mm;
			(dc.booster = Blank.Obj("booster", racer)).SetActive(false);
			mm.derbyPiyo[i] = Blank.Obj("DerbyPiyo" + i, derby, -160, lane[i], -60);
			mm.derbyCharacterSkillAmountTxt[i] = Blank.Add<PackedSprite>("DerbyRank" + i, derby);
			GameObject banner = mm.derbyImpactPanel[i] = Blank.Obj("DerbyImpactPanel" + i, mm.derbyImpact, 330, 150 - 150 * i, -100);
			mm.derbyImpactNormal[i] = Blank.Add<PackedSprite>("Normal", banner);
			mm.derbyImpactRare[i] = Blank.Add<PackedSprite>("Rare", banner);
			// The selected-chick sprites go on the chick shop page; the field chicks sit in the
			// scene root at x -150, -100 and -50.
			mm.selectedPiyo[i] = Blank.Add<PackedSprite>("SelectedPiyo" + i, mm.shopMenuPanel[2]);
			mm.fieldPiyo[i] = Blank.Obj("FieldPiyo" + i, null, -150 + 50 * i, -260, 300);
			mm.fieldPiyoSprite[i] = Blank.Add<PackedSprite>("Sprite", mm.fieldPiyo[i]);
		}
		mm.derbyImpact.SetActive(false);

		// The field animals, each with its selection tag and clover, and their shop models' parents.
		string[] animals = { "Sheep", "Pony", "Pig", "Cow" };
		float[] fieldX = { -90f, 90f, -40f, 40f };
		for (int i = 0; i < 4; i++)
		{
			// Field animals step up in height and back in depth by index, from Sheep at y -230, z
			// 400 to Cow at y -110, z 700.
			GameObject animal = mm.fieldCharacter[i] = Blank.Obj(animals[i], null, fieldX[i], -230 + 40 * i, 400 + 100 * i);
			(mm.mainCharacterControl[i] = animal.AddComponent<MainCharacterControl>()).characterManager = chars;
			Blank.Obj("CharacterSelectedTag", animal, 0, 120);
			mm.fieldClover[i] = Blank.Obj("FieldClover" + i, animal, 0, 150);
			// Shop model parents go under the character view and costume collections under the
			// costume page, one per animal index.
			mm.shopCharacterParent[i] = Blank.Obj("ShopCharacter" + i, mm.shopMenuCharacterPanel);
			mm.costumeCollection[i] = Blank.Obj("CostumeCollection" + i, mm.shopMenuPanel[1]);
		}
		// Only Sheep's tag, the first animal's, is stored; the other three stay unreferenced.
		mm.fieldCharacterSelectedTag = mm.fieldCharacter[0].transform.FindChild("CharacterSelectedTag").gameObject;
		GameObject chick = Blank.Obj("MainPiyo", null, 0, -280, 350);
		chick.AddComponent<MainPiyoControl>().piyo = Blank.Obj("piyo", chick);

		// The fame list and the friends' ranking, with their row templates.
		fame.mainManager = mm;
		GameObject famePanel = Blank.Obj("Fame_Panel");
		fame.Fame_ScrollList = Blank.Add<UIScrollList>("Fame_ScrollList", famePanel);
		Put(fame, famePanel, "newFameTag", "fameSucessNumTxt");
		row = fame.Fame_ListItem = Blank.Prefab("FameListItem");
		row.AddComponent<UIListItemContainer>();
		FameListControl fameRow = row.AddComponent<FameListControl>();
		fameRow.fameManager = fame; fameRow.textManager = kor; fameRow.textManagerEng = eng;
		Blank.Fill(fameRow);
		fb.textManager = kor; fb.textManagerEng = eng;
		fb.rankList = Blank.Add<UIScrollList>("RankList", Blank.Obj("Rank_Panel"));
		row = fb.rankListItem = Blank.Prefab("RankListItem");
		row.AddComponent<UIListItemContainer>();
		FBListControl rankRow = row.AddComponent<FBListControl>();
		// The rank row's fields are set through Put, so each gets a plain child object or
		// component named after the field.
		Put(rankRow, row, "userPicture", "sendMSGBT", "userNameTxt", "userScoreTxt");
		rankRow.shader = Shader.Find("Unlit/Texture");
		rankRow.nonTexure = new Texture2D(64, 64) { name = "nonTexure" };

		// Fill runs after every manual assignment, so it only touches MainManager fields still
		// unset, parenting blanks under MainManager's object.
		Blank.Fill(mm);
		// Replaced after Fill with four empty entries, so any blanks Fill put there are dropped
		// and the array starts out with nulls.
		mm.shopCharacter = new GameObject[4];
		// The BGM is set after Fill, so mainBGM is read once Fill has had its chance to fill it.
		mm.audio.clip = mm.mainBGM;
		mm.audio.Play();
		// Switched off last, after its racers, chicks and banners are built and Fill has run.
		mm.dressShop_DerbyPanel.SetActive(false);

		// Gives each named field of c (or each entry of its sized array) a new object of the field's type under parent, named after the field.
		void Put(object c, GameObject parent, params string[] fields)
		{
			foreach (string name in fields)
			{
				// GetField with a bare name finds public fields only, so each name must be a
				// public field's exact name.
				FieldInfo f = c.GetType().GetField(name);
				// An array field must already be sized; every entry is replaced with a new object
				// named the field name plus its index, whether or not it was set.
				Array a = f.GetValue(c) as Array;
				if (a == null) f.SetValue(c, New(f.FieldType, name, parent));
				else for (int i = 0; i < a.Length; i++) a.SetValue(New(f.FieldType.GetElementType(), name + i, parent), i);
			}
		}

		object New(Type t, string name, GameObject parent)
		{
			GameObject go = Blank.Obj(name, parent);
			// A GameObject field gets the new object itself; any other type gets a component of
			// that type added to it.
			return t == typeof(GameObject) ? go : (object)go.AddComponent(t);
		}
	}
}
