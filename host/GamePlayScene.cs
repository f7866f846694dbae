/*
 * Builds the GamePlay scene on the main camera, with the UI camera's object serving as the HUD
 * root. Shared services come first: both text managers, the sound manager, and level and character
 * tables loaded from the data files. The player, camera control, vines, cloud layers and ivy are
 * built next. All of these are handed to GameManager together with the spawners from
 * GamePlaySpawners, the player's attachments, chicks, HUD, panels and effects. Blank.Fill(gm) runs
 * after this manual wiring so it only fills what is still unset, and the BGM is started last.
 */
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The game: the player stands on the bottom and climbs on what the spawners place ahead (see
	/// GamePlaySpawners); the HUD and panels hang on the UI camera, the panels scaled to 0 until
	/// shown; chicks, vines, cloud layers and ivy follow the climb.
	/// </summary>
	static void BuildGamePlay()
	{
		Camera cam = MainCamera();
		// The main camera sits at z -100; the player, vines and cloud layers below are placed at z
		// 0 or more.
		cam.transform.position = new Vector3(0, 0, -100);
		Camera ui = Blank.Add<Camera>("UICamera");
		GameObject hud = ui.gameObject;
		TextManager kor = Text("TextManager", "text_kor.json"), eng = Text("TextManager_Eng", "text_eng.json");
		SoundManager sound = Sound();
		CharacterLevelManager levels = Blank.Add<CharacterLevelManager>("CharacterLevelManager");
		Data.LoadLevels(levels);
		CharacterManager characters = Blank.Add<CharacterManager>("CharacterManager");
		// Model is passed as a factory and called once for each of the 106 styles of every
		// character entry.
		Data.LoadCharacters(characters, Model);

		GameObject Off(string name, GameObject parent)
		{
			GameObject go = Blank.Obj(name, parent);
			go.SetActive(false);
			return go;
		}
		SpriteText Label(string name, GameObject parent, string text = "")
		{
			SpriteText st = Blank.Add<SpriteText>(name, parent);
			st.Text = text;
			return st;
		}
		TextMesh Mesh(string name, GameObject parent) { return Blank.Add<TextMesh>(name, parent); }

		GameManager gm = Blank.Add<GameManager>("GameManager");
		// The player starts at y -160, 40 above the Bottom object at y -200.
		GameObject player = Blank.Obj("Player", null, 0, -160, 0);
		PlayerControl pc = player.AddComponent<PlayerControl>();
		// The CharacterController is fetched, not added; this line expects one on the player once
		// PlayerControl is on it.
		player.GetComponent<CharacterController>().radius = 20;
		pc.movement = new PlayerControl.PlatformerControllerMovement();
		pc.jump = new PlayerControl.PlatformerControllerJumping();
		pc.gameManager = gm;
		pc.soundManager = sound;
		pc.levelManager = levels;
		pc.characterManager = characters;
		pc.animalShadow = Blank.Obj("AnimalShadow", player);
		pc.attributeTxt = Blank.Add<GUIText>("AttributeTxt", player);

		CameraControl cc = cam.gameObject.AddComponent<CameraControl>();
		cc.playerControl = pc;
		cc.gameManager = gm;
		cc.target = player.transform;
		cc.uiCamera = ui;
		cam.gameObject.AddComponent<MainCameraControl>().uiCamera = ui;

		// Four vine sets, one per background: four big vines stacked 370 apart and ten small ones.
		VineControl vc = Blank.Add<VineControl>("VineControl");
		vc.cameraPosition = cam.transform;
		vc.gameManager = gm;
		vc.vineParent = new GameObject[4];
		vc.vineMaterial = new Material[4];
		for (int b = 0; b < 4; b++)
		{
			GameObject set = vc.vineParent[b] = Blank.Obj("Vine" + b, vc.gameObject);
			vc.vineMaterial[b] = new Material((Shader)null) { name = "VineMaterial" + b };
			VineControl.Vine vine = new VineControl.Vine { bigVine = new Transform[4], smallVine = new Transform[10] };
			// Big vines by index sit at y -370, 0, 370 and 740, all at z 100.
			for (int i = 0; i < 4; i++) vine.bigVine[i] = Blank.Obj("BigVine" + i, set, 0, -370 + 370 * i, 100).transform;
			// Small vines 0 to 7 alternate x 200 (even) and -200 (odd); 8 and 9 sit at x 0; all
			// are at y 0, z 150.
			for (int i = 0; i < 10; i++) vine.smallVine[i] = Blank.Obj("SmallVine" + i, set, i >= 8 ? 0 : i % 2 == 0 ? 200 : -200, 0, 150).transform;
			vc.vine.Add(vine);
		}
		pc.vineControl = vc;

		// Two cloud layers 1280 apart, leapfrogging each other up the climb.
		GameObject clouds = Blank.Obj("BGCloud");
		gm.bgCloudControl = new BGCloudControl[2];
		for (int l = 0; l < 2; l++)
		{
			BGCloudControl layer = gm.bgCloudControl[l] = Blank.Add<BGCloudControl>("BGCloudLayer" + l, clouds);
			// Layer 0 sits at y 0 and layer 1 at y 1280, both at z 200 under BGCloud.
			layer.transform.localPosition = new Vector3(0, 1280 * l, 200);
			layer.playerPos = player.transform;
			layer.gameManager = gm;
			// The arrays are sized but left empty, so Blank.Fill gives each entry a blank child,
			// named bgCloudFront0 to bgCloudFront3 and bgCloudBack0 to bgCloudBack3.
			layer.bgCloudFront = new GameObject[4];
			layer.bgCloudBack = new GameObject[4];
			Blank.Fill(layer);
		}

		BGControl ivy = Blank.Add<BGControl>("IvyController");
		ivy.playerPos = player.transform;
		// Every public field whose name starts with "ivy" gets its own template, named after the
		// field.
		foreach (FieldInfo f in typeof(BGControl).GetFields())
			if (f.Name.StartsWith("ivy")) f.SetValue(ivy, Blank.Prefab(f.Name));

		gm.playerControl = pc;
		gm.player = player;
		gm.playerPos = player.transform;
		// GamePlaySpawners gets the same player transform, camera and sound manager wired
		// elsewhere here, so spawned items and the player share them.
		gm.spawnManager = GamePlaySpawners(gm, player.transform, cam, sound);
		gm.cameraPosition = cam.transform;
		gm.cameraControl = cc;
		gm.vineControl = vc;
		gm.bgCloud = clouds;
		gm.ivyController = ivy.gameObject;
		gm.textManager = kor;
		gm.textManagerEng = eng;
		gm.levelManager = levels;
		gm.soundManager = sound;
		gm.loading = Loading(kor, eng);
		// Four empty entries, which Blank.Fill(gm) at the end fills with blank materials named
		// skyBox0 to skyBox3.
		gm.skyBox = new Material[4];

		// The ground the player waits on; StartGame takes it away.
		gm.bottom = Blank.Obj("Bottom", null, 0, -200, 0);
		gm.bottom.AddComponent<Collider>().radius = 20;

		// What rides on the player.
		gm.auraFever = Off("AuraFever", player);
		// Each attachment is an inactive child of the player, so it moves with the player once
		// switched on.
		gm.auraBlackPoison = Off("AuraBlackPoison", player);
		gm.auraBluePoison = Off("AuraBluePoison", player);
		gm.auraRedPoison = Off("AuraRedPoison", player);
		gm.auraGrayWing = Off("AuraGrayWing", player);
		gm.auraGoldWing = Off("AuraGoldWing", player);
		gm.feverBooster = Off("FeverBooster", player);
		gm.playerBalloon = Off("PlayerBalloon", player);
		gm.playerUFO = Off("PlayerUFO", player);
		gm.playerRocket = Off("PlayerRocket", player);

		// The chicks, placed and shown by GameManager from the selection.
		gm.piyoPet = new GameObject[3];
		gm.piyo = new PackedSprite[3];
		for (int i = 0; i < 3; i++)
		{
			// Chicks are scene-root objects spaced 38 apart, at x 60, 98 and 136, y -163, near the
			// player's start height.
			gm.piyoPet[i] = Blank.Obj("PiyoPet" + i, null, 60 + 38 * i, -163, 10);
			PiyoControl chick = gm.piyoPet[i].AddComponent<PiyoControl>();
			chick.playerControl = pc;
			chick.vineControl = vc;
			chick.playerPos = player.transform;
			gm.piyo[i] = gm.piyoPet[i].AddComponent<PackedSprite>();
		}

		// The HUD.
		gm.msgStart = Blank.Obj("MsgStart", hud);
		gm.meteorMark = new[] { Off("MeteorMark0", hud), Off("MeteorMark1", hud) };
		gm.meteorCautionLine = new[] { Off("MeteorCautionLine0", hud), Off("MeteorCautionLine1", hud) };
		gm.scoreTxt = Label("ScoreTxt", hud, "0");
		gm.coinTxt = Label("CoinTxt", hud, "0");
		gm.feverPanel = Blank.Obj("FeverPanel", hud);
		gm.feverGauge = Blank.Add<UIProgressBar>("FeverGauge", gm.feverPanel);
		gm.feverAmountTxt = Mesh("FeverAmountTxt", gm.feverPanel);
		gm.feverActSprite = Off("FeverActSprite", hud);
		gm.feverEffect = Off("FeverEffect", hud);
		gm.feverFrame = Off("FeverFrame", hud);
		gm.activeItem = Blank.Add<PackedSprite>("ActiveItem", hud);
		// Set in world space, not local to the HUD: (-400, 254).
		gm.activeItem.transform.position = new Vector3(-400, 254, 0);
		gm.piyoFlicker = Blank.Add<PackedSprite>("PiyoFlicker", hud);
		gm.newHighScoreTxt = Blank.Obj("NewHighScoreTxt", hud);
		gm.numberOneTxt = Blank.Obj("NumberOneTxt", hud);
		// The mission panel starts 600 above the HUD origin.
		gm.missionPanel = Blank.Obj("MissionPanel", hud, 0, 600);
		gm.missionTxt = Mesh("MissionTxt", gm.missionPanel);
		gm.tutoJump = Off("TutoJump", hud);
		gm.tutoJumpTxt = Mesh("TutoJumpTxt", gm.tutoJump);
		gm.tutoFall = Off("TutoFall", hud);
		gm.tutoFallTxt = Mesh("TutoFallTxt", gm.tutoFall);

		// The friend to beat, off to the right until GameManager shows one.
		gm.targetPanel = Blank.Obj("TargetPanel", hud, 300, 260.75f, -10);
		gm.userRankPicture = Blank.Obj("UserRankPicture", gm.targetPanel);
		gm.userRankControl = gm.userRankPicture.AddComponent<UserRankControl>();
		gm.userRankControl.nonTexure = new Texture2D(64, 64) { name = "NonTexture" };
		gm.userRankTxt = Label("UserRankTxt", gm.targetPanel);
		gm.userNameTxt = Label("UserNameTxt", gm.targetPanel);

		// The panels, scaled to 0 (once filled) until shown.
		GameObject over = gm.gameOverPanel = Blank.Obj("GameOverPanel", hud);
		GameOverControl goc = over.AddComponent<GameOverControl>();
		goc.gameManager = gm;
		// GameOverControl's own score and coin labels are separate objects from the
		// GameOverScoreTxt and GameOverCoinTxt that GameManager holds.
		goc.scoreTxt = Label("TotalScoreTxt", over);
		goc.coinTxt = Label("TotalCoinTxt", over);
		gm.gameOverScoreTxt = Label("GameOverScoreTxt", over);
		gm.gameOverCoinTxt = Label("GameOverCoinTxt", over);
		gm.gameOverHighScoreTxt = Label("GameOverHighScoreTxt", over);
		gm.bonusScoreTxt = Mesh("BonusScoreTxt", over);
		gm.bonusCoinTxt = Mesh("BonusCoinTxt", over);
		gm.gameOverHighScoreTag = Blank.Obj("GameOverHighScoreTag", over);
		gm.missionSuccessPanel = Blank.Obj("MissionSuccessPanel", over);
		gm.missionTxtGameOver = Mesh("MissionTxtGameOver", gm.missionSuccessPanel);
		gm.pausePanel = Blank.Obj("PausePanel", hud);
		// Index 0 is the on button and 1 the off button, for both toggles.
		gm.bgmToggleBtn = new[] { Blank.Obj("BGMOnBT", gm.pausePanel), Blank.Obj("BGMOffBT", gm.pausePanel) };
		gm.seToggleBtn = new[] { Blank.Obj("SEOnBT", gm.pausePanel), Blank.Obj("SEOffBT", gm.pausePanel) };
		gm.exitPanel = Blank.Obj("ExitPanel", hud);
		gm.exitPanelMSG = Mesh("ExitPanelMSG", gm.exitPanel);
		foreach (GameObject panel in new[] { over, gm.pausePanel, gm.exitPanel }) panel.transform.localScale = Vector3.zero;

		gm.effHeart = Effect("Effect_Heart");
		gm.effStar = Effect("Effect_Star");
		gm.effClear = Effect("Effect_Clear");
		gm.effLeaves = Effect("Effect_Leaves");
		gm.effFlower = Effect("Effect_Flower");
		gm.effFeather = Effect("Effect_Feather");
		gm.effCloud = Effect("Effect_Cloud");
		gm.effGoldWing = Effect("Effect_GoldWing");
		gm.effBomb = Effect("Effect_Bomb");
		// Unlike the Effect templates above, this one is a bare prefab given an
		// EffectNumberControl here.
		gm.effectTargetClear = Blank.Prefab("Effect_TargetClear");
		gm.effectTargetClear.AddComponent<EffectNumberControl>();
		// Runs after all manual wiring: Fill only fills fields still null, parenting each blank
		// under GameManager's object.
		Blank.Fill(gm);
		// Comes after Fill, so gameBGM is read once Fill has had its chance to fill it.
		gm.audio.clip = gm.gameBGM;
		gm.audio.Play();
	}
}
