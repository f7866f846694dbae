/*
 * Runs one play session of a vertical climbing game. Start loads saved preferences, picks a
 * background, the pet helpers and maybe a mission, and Update turns the player's height into score
 * and fever gauge every frame. Pickups arrive through HitItemProcess, which dispatches on the
 * collider tag to per-item handlers that change player state, start timed effects and bump
 * persistent counters. Timed effects share itemTimer, itemTimerMax and the hit flags, all cleared
 * by ItemStatusReset, so a handler that sets a duration must do it after that reset. Dropping
 * below the camera starts a falling phase, and a second miss spends a revive pet or ends in
 * GameOver, which saves results to PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour 
{
   

   #region Player   
   public PlayerControl playerControl;
   public GameObject player;
   public SpawnManager spawnManager;
   public Transform cameraPosition;
   public CameraControl cameraControl;
   public VineControl vineControl;
   public BGCloudControl[] bgCloudControl;
   public TextManager textManager;
   public TextManager textManagerEng;
   public CharacterLevelManager levelManager;
   /// <summary>
   /// Set only by StartGame; HitItemProcess ignores every pickup until it is true.
   /// </summary>
   public bool startStatus;
   public GameObject msgStart;
   public GameObject[] meteorMark;
   public GameObject[] meteorCautionLine;
   /// <summary>
   /// Latches the first drop below the camera so the fall sound and the FallDown coroutine start
   /// once; cleared again by ReverseModeEnd and PiyoUse.
   /// </summary>
   public bool fallDown;
   /// <summary>
   /// Latches the second miss during the falling phase so Update sends the player to PiyoUseCheck
   /// only once.
   /// </summary>
   public bool death;
   public bool pauseStatus;
   #endregion
   
   #region Panels and Ending
   public GameObject gameOverPanel;
   public SpriteText gameOverCoinTxt;
   public TextMesh bonusCoinTxt;
   public SpriteText gameOverScoreTxt;
   public TextMesh bonusScoreTxt;
   public SpriteText gameOverHighScoreTxt;
   public GameObject gameOverHighScoreTag;
   public GameObject tutoJump, tutoFall;
   public TextMesh tutoJumpTxt, tutoFallTxt;
   public GameObject auraFever;
   public GameObject auraBlackPoison;
   public GameObject auraBluePoison;
   public GameObject auraRedPoison;
   public GameObject auraGrayWing;
   public GameObject auraGoldWing;
   public ParticleSystem auraEndEffect, jumpEffect, thunderEffect, dropCoinEffect;
   #endregion
 
   #region Score Variable   
   public SpriteText scoreTxt;
   /// <summary>
   /// Points from pickups only; each handler adds through ScoreProcess.
   /// </summary>
   public int score;
   /// <summary>
   /// Points from climbing: the whole units of height gained, added in Update.
   /// </summary>
   public int posScore;
   /// <summary>
   /// score plus posScore, recomputed by ScoreProcess; this is the value shown, compared with the
   /// rank target and the saved best.
   /// </summary>
   public int totalScore;
   /// <summary>
   /// Best score loaded from PlayerPrefs at Start; used to show the new-high-score marker and to
   /// decide whether GameOver saves a new record.
   /// </summary>
   public int preScore;
   public SpriteText coinTxt;
   public int coin;
   public Transform playerPos;
   /// <summary>
   /// Last height counted for score and fever. Going up, it only moves when the player rises, so it
   /// tracks the highest point reached; in the falling phase it only moves when the player drops.
   /// </summary>
   public float prePos;
   public float curPosY;   
   #endregion

   #region Fever Variable
   public bool feverStatus;
   public UIProgressBar feverGauge;
   /// <summary>
   /// Fever gauge in the range 0 to 100, kept there by FeverGaugeProcess; reaching 100 starts fever
   /// mode.
   /// </summary>
   public float feverAmount;
   public GameObject feverPanel;
   public GameObject feverActSprite, feverEffect, feverBooster, feverFrame;
   public ParticleSystem feverFocusEffect;
   public TextMesh feverAmountTxt;
   /// <summary>
   /// Remembers whether the gauge's flicker animation is running, so "Flicker" and "FlickerZero"
   /// are played only when the 90 threshold is crossed and not every frame.
   /// </summary>
   public bool feverGaugeFlickerStatus;
   public float addFeverAmount;
   public float addFeverAmountReverse;
   public AudioClip gameBGM, feverBGM;
   public GameObject bgCloud;
   public GameObject ivyController;
   public Material[] skyBox;
   public int bgNum;
   public PackedSprite bgSprite;
   public float stepper;
   public GameObject bottom;
   public bool blackOutStatus;
   #endregion

   #region Facebook Variable
   public FBLoginManager fbManager;
   /// <summary>
   /// Position in the friend ranking list of the entry the player is currently chasing, counted
   /// from 1; starts at the list length (the last entry) and moves down as that entry's score is
   /// beaten.
   /// </summary>
   public int userRank;
   /// <summary>
   /// Score of the entry at userRank; beating it moves the target up one place.
   /// </summary>
   public int userRankScore;
   public GameObject userRankPicture;
   public UserRankControl userRankControl;
   public SpriteText userRankTxt, userNameTxt;
   public GameObject effectTargetClear;
   public GameObject targetPanel;
   #endregion
   public bool numberOne;
   public bool newHighScore;
   public GameObject newHighScoreTxt, numberOneTxt;
   
   #region SoundManager
   public SoundManager soundManager;
   public GameObject pausePanel;
   public GameObject[] bgmToggleBtn, seToggleBtn;
   public GameObject exitPanel;
   #endregion

   #region Loading Effect
   public GameObject loading;
   public TextMesh exitPanelMSG;
   #endregion

   #region Item Effect
   public GameObject effHeart;
   public GameObject effStar;
   public GameObject effClear;
   public GameObject effLeaves;
   public GameObject effFlower;
   public GameObject effFeather;
   public GameObject effCloud;
   public GameObject effGoldWing;
   public GameObject effBomb;
   public ParticleSystem CloudEffect;

   #endregion

   #region Special Item
   public GameObject playerRocket;
   public GameObject playerBalloon;
   public GameObject playerUFO;
   /// <summary>
   /// Seconds the current timed effect has run; advanced in Update and zeroed by ItemStatusReset.
   /// </summary>
   float itemTimer;
   public bool hitRedPoison;
   public bool hitBlackPoison;
   public bool hitBluePoison;
   public bool hitGoldWing;
   public bool hitGrayWing;
   public bool hitBalloon;
   public bool hitUFO;
   public bool hitFlower;
   public bool hitLeaves;
   public bool hitStatusItem;
   public bool hitItemNum;
   public bool ignoreColl;
   public bool rangeImpactStatus;
   /// <summary>
   /// Length in seconds of the current timed effect. ItemStatusReset sets it to 0, so every effect
   /// that uses it must assign it after the reset.
   /// </summary>
   public float itemTimerMax;
   /// <summary>
   /// Adds to most effect lengths: for example 50 gives 4 + 50 * 0.04 = 6 seconds for fever,
   /// balloon, UFO and blue poison, and 2 + 50 * 0.02 = 3 seconds for gold wing.
   /// </summary>
   public float itemBonusTime;
   #endregion

   #region Piyo Variable
   public int piyoCount;
   /// <summary>
   /// Slot to pet kind: piyoKindNumber[slot] is the kind shown in that slot, for up to 3 slots.
   /// </summary>
   public int[] piyoKindNumber;
   public GameObject[] piyoPet;
   public PackedSprite[] piyo;
   public bool piyoUse;
   public ParticleSystem piyoBooster;
   public GameObject piyoPanel;
   public GameObject piyoUseBT;
   /// <summary>
   /// Per-kind skill value, indexed by kind 0 to 5. In this class kind 0 is revive charges, 1
   /// shields against bombs and lightning, 2 is a fever gain percentage, 3 is a coin limit for the
   /// magnet, 4 shields against the other hazards and 5 is a gold wing length at start. A value of
   /// 0 means that kind is not brought.
   /// </summary>
   public float[] piyoSkillAmount;
   /// <summary>
   /// Kind to slot: the inverse of piyoKindNumber, so piyoArrayNumber[kind] says which slot holds
   /// that kind's pet and is what PiyoArray is given.
   /// </summary>
   public int[] piyoArrayNumber;
   public bool piyoMagnetStatus;
   /// <summary>
   /// Coins collected while the magnet pet is active; when it reaches the kind 3 skill value, that
   /// pet is used up.
   /// </summary>
   public int piyoCoin;
   public PackedSprite piyoFlicker;
   #endregion

   #region Reverse Mode
   public PackedSprite activeItem;
   /// <summary>
   /// Not read or written in this class.
   /// </summary>
   public int activeItemStatus;
   public float activeItemTime;
   public bool reverseStatus;
   public bool reverseCamStatus;
   #endregion

   #region Mission Mode
   /// <summary>
   /// The accrue counters are loaded from PlayerPrefs at Start and written back in GameOver, so
   /// they keep counting across sessions.
   /// </summary>
   public int accrueCoinCount = 0;
   /// <summary>
   /// Gold coins picked up in this session only; not loaded or saved, but checked by two
   /// achievement thresholds in GameOver.
   /// </summary>
   public int onceGoldCoinCount = 0;
   public int accrueUFOCount = 0;
   public int accrueBalloonCount = 0;
   public int accrueCondorCount = 0;
   public int accrueCloudCount = 0;
   public int accrueFlowerCount = 0;
   public int accrueGrayWingCount = 0;
   public int accrueBluePoisonCount = 0;
   public int accrueRedPoisonCount = 0;
   public int accrueBlackPoisonCount = 0;
   public int accrueLeafCount = 0; 
   public int accrueMeteorCount = 0;
   public int accrueGoldWingCount = 0;
   public int accrueFeverCount = 0;
   public int accrueLightningCount = 0;
   public int accrueThunderCount = 0;
   public int missionNum;
   /// <summary>
   /// Goal per mission number, matched by index with missionSuccessNum; for example mission 1
   /// counts coins and needs 100, and mission 0 compares the final bonus score with 50000.
   /// </summary>
   int[] missionSuccessMax = {50000, 100, 5, 3, 1, 3, 1, 30, 3, 10, 30, 5, 5, 5, 5, 5 };
   public bool missionStatus;
   public GameObject missionPanel;
   public TextMesh missionTxt, missionTxtGameOver;
   /// <summary>
   /// Progress per mission number for this session, filled in by the pickup handlers and
   /// FeverGaugeProcess; GameOver compares only the chosen mission's entry.
   /// </summary>
   int[] missionSuccessNum;
   public GameObject missionSuccessPanel;
   #endregion

   void Start () 
   {
      // Keeps the device screen from dimming during play.
      Screen.sleepTimeout = SleepTimeout.NeverSleep;

      // When the "Korean" preference is 1, every text lookup below and later reads from
      // textManagerEng instead.
      if(PlayerPrefs.GetInt("Korean") == 1)
      { textManager = textManagerEng; }

      tutoJumpTxt.text = textManager.tutorial[0];
      tutoFallTxt.text = textManager.tutorial[1];
      exitPanelMSG.text = textManager.etcList[1];
      // Marks the first achievement flag as earned as soon as a game scene starts.
      if(PlayerPrefs.GetInt("FameStatus0") == 0) { PlayerPrefs.SetInt("FameStatus0", 1); }
      preScore = PlayerPrefs.GetInt("PlayerScore");
      startStatus = false;
      newHighScoreTxt.SetActive(false);
      numberOneTxt.SetActive(false);
      gameOverHighScoreTag.SetActive(false);
      // TutorialStatus 0 means the tutorials have not been finished: show the jump tutorial
      // instead of the start message. TutorialFallModeEnd sets it to 1.
      if(PlayerPrefs.GetInt("TutorialStatus") == 0)
      {  
         tutoJump.SetActive(true);
         msgStart.SetActive(false);
      }
      else
      {   msgStart.SetActive(true);   }

      piyoCount = PlayerPrefs.GetInt("SelectedPiyoAmount");
      // Needs piyoCount read first, since it decides how many pet slots are filled.
      PiyoSetting();
      piyoFlicker.gameObject.SetActive(false);


      BGSetting();

      feverAmount = 0;
      feverAmountTxt.renderer.material.color = new Color(1,1,1,1);
      // Called with 0 + 0 so the gauge, its text and its flicker state start in step with an empty
      // gauge.
      FeverGaugeProcess(feverAmount, 0);
      feverActSprite.SetActive(false);
      missionStatus = false;
      missionSuccessPanel.SetActive(false);
      // Sized to 16 to match missionSuccessMax and the mission numbers 0 to 15.
      missionSuccessNum = new int[16];
      // Random.Range with integers excludes the upper bound, so this gives 0 to 10 and a mission
      // is offered in about one session in eleven.
      int missionTime = UnityEngine.Random.Range(0, 11);
      if(missionTime == 0)
      {
         missionStatus = true; 
         missionNum = UnityEngine.Random.Range(0, 16);
         missionTxt.text = textManager.missionList[missionNum];
         missionPanel.SetActive(true);
      }   
      else
      {   missionPanel.SetActive(false);  }
      


      SettingBGM();
      SettingSE();

      // The ranking target only exists when an FBManager object survives from an earlier scene;
      // otherwise userRank stays 0 and no target is shown.
      GameObject fbObject = GameObject.Find("FBManager");
      if(fbObject != null)
      {
         fbManager = GameObject.Find("FBManager").GetComponent<FBLoginManager>();
         userRank = fbManager.userInfoList.Count;
      }
      if(fbManager != null && userRank != 0)
      {  ShowUserRank(userRank);  }

      accrueCoinCount = PlayerPrefs.GetInt("FameCoinCount");
      accrueUFOCount = PlayerPrefs.GetInt("FameUFOCount");
      accrueBalloonCount = PlayerPrefs.GetInt("FameBalloonCount");
      accrueCondorCount = PlayerPrefs.GetInt("FameCondorCount");
      accrueCloudCount = PlayerPrefs.GetInt("FameCloudCount");
      accrueFlowerCount = PlayerPrefs.GetInt("FameFlowerCount");
      accrueGrayWingCount = PlayerPrefs.GetInt("FameGrayWingCount");
      accrueBluePoisonCount = PlayerPrefs.GetInt("FameBluePoisonCount");
      accrueRedPoisonCount = PlayerPrefs.GetInt("FameRedPoisonCount");
      accrueBlackPoisonCount = PlayerPrefs.GetInt("FameBlackPoisonCount");
      accrueLeafCount = PlayerPrefs.GetInt("FameLeafCount");
      accrueMeteorCount = PlayerPrefs.GetInt("FameMeteorCount");
      accrueGoldWingCount = PlayerPrefs.GetInt("FameGoldWingCount");
      accrueFeverCount = PlayerPrefs.GetInt("FameFeverCount");
      accrueLightningCount = PlayerPrefs.GetInt("FameLightningCount");
      accrueThunderCount = PlayerPrefs.GetInt("FameThunderCount");
   }

   /// <summary>
   /// Fills the three pet slots from the saved selection. For each used slot it records both maps
   /// (slot to kind and kind to slot), shows the pet at x = 60 + 38 * slot, plays the kind's
   /// animation and copies the skill value for the saved level into piyoSkillAmount by kind. Kinds
   /// not selected keep a skill value of 0, which is what the rest of the class checks to see
   /// whether a kind is present.
   /// </summary>
   void PiyoSetting()
   {
      piyoKindNumber = new int[3];
      // Sized 6 because both kind-indexed arrays are indexed by pet kind, so saved kind numbers
      // must be 0 to 5.
      piyoArrayNumber = new int[6];
      piyoSkillAmount = new float[6];

      int piyoNumber, piyoLevel;
      float skillAmount;

      for(int i = 0; i < 3; i++)
      {  
         if(i < piyoCount)
         {
            piyoNumber = PlayerPrefs.GetInt("SelectedPiyoNumber" + i);
            piyoLevel = PlayerPrefs.GetInt("PiyoLevel" + piyoNumber);
            piyoArrayNumber[piyoNumber] = i;
            piyoKindNumber[i] = piyoNumber;
            
            piyoPet[i].gameObject.SetActive(true);
            piyo[i].PlayAnim(piyoNumber);
            piyoPet[i].gameObject.transform.position = new Vector3(60 + 38 * i, -163, 10);

            // Levels are stored from 1, so level n reads entry n - 1 of that kind's skill table.
            skillAmount = levelManager.piyoSkill[piyoNumber].piyoSkillAmount[piyoLevel - 1];
            piyoSkillAmount[piyoNumber] = skillAmount;
         }
         else   
         {  piyoPet[i].gameObject.SetActive(false);   }
      }
   }

   /// <summary>
   /// Runs on the second miss in the falling phase. It puts the player back at 430 units below the
   /// camera, hides the item indicator, then spends one revive charge (kind 0) if there is one;
   /// otherwise the session ends. Example: a charge of 2 leaves 1 and keeps the pet, while a charge
   /// of 1 drops to 0 and the pet is removed through PiyoCollisionCheck.
   /// </summary>
   void PiyoUseCheck()
   {
      playerControl.StandBy();
      player.transform.position = new Vector3(0, cameraPosition.position.y - 430, 0);
      activeItem.transform.position = new Vector3(-400, 254, 0);
      activeItem.gameObject.animation.Stop();

      if(piyoSkillAmount[0] >= 1)
      { 
         PiyoUse();
         PiyoCollisionCheck(0);
      }

      else{ GameOver();  }
   }

   /// <summary>
   /// Leaves the falling phase and relaunches the player upward. reverseStatus is cleared before
   /// ItemStatusReset so that reset uses the normal ResetStatus branch, not the reverse one.
   /// </summary>
   public void PiyoUse()
   {
      reverseStatus = false;
      reverseCamStatus = false;
      cameraControl.reverseModeStatus = false;
      fallDown = false;
      death = false;

      ItemStatusReset();
      playerControl.canControl = true;
      playerControl.Jumping(128);
      piyoBooster.Play();
      piyoUse = true;
      // Setting hitStatusItem with no item flag makes Update's item block run but stop no effect.
      hitStatusItem = true;
   }

   /// <summary>
   /// Removes the pet in one slot and shifts the later slots left, keeping both maps in step.
   /// Example: slots hold kinds 2, 4, 0 and slot 0 is removed: piyoCount goes 3 to 2, slot 0 takes
   /// kind 4 and piyoArrayNumber[4] goes 1 to 0, then slot 1 takes kind 0 and piyoArrayNumber[0]
   /// goes 2 to 1. Each moved pet is renamed after its new slot and told to retarget.
   /// </summary>
   void PiyoArray(int arrayNum)
   {
      Destroy(piyoPet[arrayNum].gameObject);
      piyoCount -= 1;
      for(int i = arrayNum; i < piyoCount; i++)
      {
         piyoKindNumber[i] = piyoKindNumber[i + 1];
         piyoArrayNumber[piyoKindNumber[i]] -= 1;

         piyoPet[i] = piyoPet[i+1];
         piyoPet[i].gameObject.name = "PiyoPet" + i;

         PiyoControl PiyoControl = piyoPet[i].GetComponent<PiyoControl>();
         PiyoControl.TargetSetting();
      }
   }

   /// <summary>
   /// Picks one of four themes at random and applies it to the vines, both cloud layers and the
   /// skybox, then sets the skybox tint to mid grey, the level that BlackProcess darkens from and
   /// fades back to.
   /// </summary>
   void BGSetting()
   {  
      bgNum = UnityEngine.Random.Range(0,4);
      vineControl.VineSetting(bgNum);
      bgCloudControl[0].BGCloudSetting(bgNum);
      bgCloudControl[1].BGCloudSetting(bgNum);
      RenderSettings.skybox = skyBox[bgNum];
      RenderSettings.skybox.SetColor("_Tint", new Color(0.5f, 0.5f, 0.5f, 0.5f));
   }

   /// <summary>
   /// Called from the pause panel while time is stopped. The time scale is raised only around the
   /// click sound and set back to 0, so the game stays paused.
   /// </summary>
   public void BGMToggle(int status)
   {
      Time.timeScale = 1;
      soundManager.PlayMainSE(0);
      Time.timeScale = 0;

      PlayerPrefs.SetInt("BGMStatus", status);
      SettingBGM();
   }

   /// <summary>
   /// BGMStatus must be 0 or 1: it picks which of the two toggle buttons is shown, and 0 means
   /// music on.
   /// </summary>
   void SettingBGM()
   {
      for(int i = 0; i < 2; i++)
      {  bgmToggleBtn[i].SetActive(false);   }
      bgmToggleBtn[PlayerPrefs.GetInt("BGMStatus")].SetActive(true);

      if(PlayerPrefs.GetInt("BGMStatus") == 0)
      {  audio.mute = false;  }
      else
      {  audio.mute = true;   }
   }

   public void SEToggle(int status)
   {
      PlayerPrefs.SetInt("SEStatus", status);
      SettingSE();

      Time.timeScale = 1;
      soundManager.PlayMainSE(0);
      Time.timeScale = 0;
   }

   void SettingSE()
   {
      for(int i = 0; i < 2; i++)
      {  seToggleBtn[i].SetActive(false);   }
      // SEStatus must be 0 or 1, for the same reason as BGMStatus; this only switches the buttons,
      // and the sound manager is expected to read the saved value itself.
      seToggleBtn[PlayerPrefs.GetInt("SEStatus")].SetActive(true);
   }

   /// <summary>
   /// Shows the ranking entry the player is chasing. userRank counts from 1, so entry userRank - 1
   /// of the list is used, and userRankScore becomes the score Update checks against.
   /// </summary>
   public void ShowUserRank(int userRank)
   {
      targetPanel.transform.position = new Vector3(200, 260.75f, -10);

      userRankScore = fbManager.userInfoList[userRank - 1].userScore;
      userRankControl.PictureChange(fbManager.userInfoList[userRank - 1].userID);
      userRankTxt.Text = userRank.ToString();
      userNameTxt.Text = fbManager.userInfoList[userRank - 1].userName;
   }

   /// <summary>
   /// Adds to the gauge, clamps the result to 0..100 and redraws it. Crossing 90 upward starts the
   /// flicker animation and dropping below 90 stops it. Reaching exactly 100 after clamping stops
   /// any running FallDown, starts fever mode and counts it for fame and mission 6. Example: 95 +
   /// 10 gives 105, clamped to 100, so fever starts; 20 - 25 gives 0.
   /// </summary>
   void FeverGaugeProcess(float curAmount, float addAmount)
   {
      feverAmount = curAmount + addAmount;
      if(feverAmount > 100) { feverAmount = 100; }
      if(feverAmount <= 0) { feverAmount = 0; }

      if(feverAmount >= 90 && !feverGaugeFlickerStatus)
      {  
         feverGaugeFlickerStatus = true;
         feverGauge.gameObject.animation.Play("Flicker");
      }
      if(feverAmount < 90 && feverGaugeFlickerStatus)
      {  
         feverGaugeFlickerStatus = false;
         feverGauge.gameObject.animation.Play("FlickerZero");
      }

      feverGauge.Value = feverAmount * 0.01f;
      int num = (int)feverAmount;
      // The percentage text shows the whole part only, so 89.9 reads as 89%.
      feverAmountTxt.text = num + "%";

      if(feverAmount >= 100)
      {
         // Stopping by name works only because FallDown is always started by name.
         StopCoroutine("FallDown");
         FeverModeStart();
         accrueFeverCount ++;
         missionSuccessNum[6] ++;
      }   
   }

   /// <summary>
   /// Each frame: converts new height into score and fever, updates the ranking and high-score
   /// markers, detects falling below the camera, manages the magnet pet, opens the exit panel on
   /// Escape or Home, and advances whichever timed item is active.
   /// </summary>
   void Update()
   {
      curPosY = playerPos.position.y;
      
      if(!reverseStatus)
      {
         if(prePos < curPosY)
         {
            // Only the whole part of each frame's climb is scored and prePos then jumps to the
            // exact height, so fractions are dropped. Example: prePos 100 and height 150.7 adds 50
            // points and sets prePos to 150.7.
            posScore += (int)(curPosY - prePos);
            if(feverAmount < 100 && !feverStatus)
            { 
               // Climbing fills the gauge at 0.002 per unit, and kind 2 adds its value as a
               // percentage. Example: a 50.7 climb gives 0.1014, and with a kind 2 value of 20
               // that becomes 0.1014 + 0.1014 * 20 * 0.01 = 0.12168.
               addFeverAmount = (curPosY - prePos) * 0.002f;
               if(piyoSkillAmount[2] > 0)
               {  addFeverAmount += addFeverAmount * piyoSkillAmount[2] * 0.01f;   } 
               FeverGaugeProcess(feverAmount, addFeverAmount);
            }
            
            prePos = curPosY;
         }
         // Called with 0 every frame so totalScore and its text stay in step with posScore.
         ScoreProcess(0);
      }

      else
      {
         if(prePos > curPosY)
         {
            if(feverAmount < 100 && !feverStatus)
            { 
               addFeverAmountReverse = (prePos - curPosY) * 0.001f;
               if(piyoSkillAmount[2] > 0)
               {  addFeverAmountReverse += addFeverAmountReverse * piyoSkillAmount[2] * 0.01f;   } 
               FeverGaugeProcess(feverAmount, addFeverAmountReverse);
            }
            
            prePos = curPosY;
         }
      }   
      // Beating the target moves it one place up the ranking. When userRank reaches 0 the target
      // score is not replaced, so the next frame goes to the else branch and marks the player as
      // first. With no ranking list, userRank and userRankScore are 0, so the first positive total
      // marks first place.
      if(totalScore > userRankScore && !numberOne)
      {
         if(userRank != 0)
         { 
            Instantiate(effectTargetClear);
            userRank--; 
            if(userRank != 0) { ShowUserRank(userRank); }  
         }
         else
         {
            numberOne = true;
            targetPanel.transform.position = new Vector3(300, 260.75f, -10);
            numberOneTxt.SetActive(true);
         }
      }
      if(totalScore > preScore && !newHighScore)
      {
         newHighScore = true;
         newHighScoreTxt.SetActive(true);
      }
         
      // The player counts as missed once they are 440 or more units below the camera. While a
      // revive relaunch is running (piyoUse) this check is skipped.
      if(curPosY + 440 <= cameraPosition.position.y && !piyoUse)
      {  
         if(!fallDown)
         {
            fallDown = true;
            soundManager.PlayGameSE(7);
            StartCoroutine("FallDown");
         } 
         // The second stage of a miss needs reverseCamStatus, which FallDown only sets half a
         // second after the falling phase starts, so the first drop cannot immediately become a
         // death.
         if(reverseStatus && !death && reverseCamStatus) 
         {
            death = true;
            soundManager.PlayGameSE(7);
            spawnManager.ReverseModeEnd();
            vineControl.VineStatusChange(false);
            PiyoUseCheck();
         }
      }
      // The magnet pet (kind 3) stays active while no UFO is running and fewer coins than its
      // skill value have been collected under it. Once the limit is reached, piyoCoin is clamped
      // to the limit, the skill is zeroed so this block stops running, and the pet is removed.
      if(piyoSkillAmount[3] > 0)
      {
         if(!hitUFO && piyoCoin < piyoSkillAmount[3])
         {  piyoMagnetStatus = true; }
         else
         {
            piyoMagnetStatus = false;
            if(piyoCoin >= piyoSkillAmount[3])
            {
               piyoCoin = (int)piyoSkillAmount[3];
               piyoSkillAmount[3] = 0;
               StartCoroutine(PiyoFlicker(3));
               PiyoArray(piyoArrayNumber[3]);
            }
         }
      }

      if(Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Home))
      {
         // Stops time and shows the exit panel by scaling it to full size; ContinueGame scales it
         // back to zero.
         Time.timeScale = 0;
         exitPanel.transform.localScale = new Vector3(1,1,1);
      }

      // At most one item flag is normally set, since every item start calls ItemStatusReset first,
      // but they share itemTimer, so each active flag advances it. Red poison, black poison and
      // gray wing always last 8 seconds; the others use itemTimerMax.
      if(hitStatusItem)
      {
         if(hitRedPoison)
         {
            itemTimer += Time.deltaTime;
            if(itemTimer >= 8)
            {   
               auraRedPoison.SetActive(false);
               ItemStatusReset();
               auraEndEffect.Play();
            }
         }
         if(hitBlackPoison)
         {
            itemTimer += Time.deltaTime;
            if(itemTimer >= 8)
            {   
               auraBlackPoison.SetActive(false);
               ItemStatusReset();
               auraEndEffect.Play();
            }
         }
         if(hitBluePoison)
         {
            itemTimer += Time.deltaTime;
            if(itemTimer >= itemTimerMax)
            {  
               auraBluePoison.SetActive(false);
               ItemStatusReset();
               auraEndEffect.Play();
            }
         }
         if(hitGrayWing)
         {
            itemTimer += Time.deltaTime;
            if(itemTimer >= 8)
            {   
               auraGrayWing.SetActive(false);
               ItemStatusReset();
               auraEndEffect.Play();
            }
         }
         if(hitBalloon)
         {
            itemTimer += Time.deltaTime;
            if(itemTimer >= itemTimerMax)
            {  
               ItemStatusReset(); 
               playerBalloon.SetActive(false);
               // Ending a balloon or UFO gives the player a final 32 jump and returns control from
               // the special-item state.
               playerControl.Jumping(32);
               playerControl.specialItemStatus = false;
               auraEndEffect.Play();
            }
         }
         if(hitUFO)
         {
            itemTimer += Time.deltaTime;
            if(itemTimer >= itemTimerMax)
            {  
               ItemStatusReset(); 
               playerUFO.SetActive(false);
               playerControl.Jumping(32);
               playerControl.specialItemStatus = false;
               auraEndEffect.Play();
            }
         }
         if(feverStatus)
         {
            itemTimer += Time.deltaTime;
            // From one second before fever ends, spawning is told to stop every frame, so the
            // fever spawns end before the mode does.
            if(itemTimer >= itemTimerMax - 1)
            { spawnManager.FeverSpawnEnd(); }
            if(itemTimer >= itemTimerMax)
            {
               FeverModeEnding();
               playerControl.specialItemStatus = false;
            }
         }
         if(hitGoldWing)
         {
            itemTimer += Time.deltaTime;
            if(itemTimer >= itemTimerMax)
            {  
               GoldWingModeEnding();
               playerControl.specialItemStatus = false;
               auraEndEffect.Play();
            }
         }
      }   
   }
   
   /// <summary>
   /// Starts the falling phase on the first miss. After 0.2 seconds a first-time player sees the
   /// fall tutorial with time stopped; WaitForSeconds uses scaled time, so the next wait does not
   /// finish until TutorialFallModeEnd restores it. Half a second in total after the start, the
   /// camera and the death check switch to falling mode.
   /// </summary>
   IEnumerator FallDown()
   {
      spawnManager.ReverseModeStart();
      playerControl.ReverseModeStart();
      reverseStatus = true;
      yield return new WaitForSeconds(0.2f);
      if(PlayerPrefs.GetInt("TutorialStatus") == 0)
      {
         tutoFall.SetActive(true);
         Time.timeScale = 0;
      }

      yield return new WaitForSeconds(0.3f);

      reverseCamStatus = true;
      cameraControl.reverseModeStatus = true;
   }

   /// <summary>
   /// Coins also count towards the magnet pet's limit while it is active.
   /// </summary>
   void CoinProcess(int addCoin)
   {
      coin += addCoin;
      coinTxt.Text = coin.ToString();

      if(piyoMagnetStatus)
      {  piyoCoin += addCoin; }
   }

   void ScoreProcess(int addScore)
   {
      score += addScore;
      totalScore = score + posScore;
      scoreTxt.Text = totalScore.ToString();
   }

   /// <summary>
   /// A gold wing adds 20 to the gauge. If that reaches 100, fever starts through FeverGaugeProcess
   /// instead of gold wing mode. Otherwise, when climbing, gold wing mode starts; in the falling
   /// phase only the gauge fills. Example: 85 gives 105, clamped to 100, and fever; 50 gives 70 and
   /// a gold wing run of 2 + itemBonusTime * 0.02 seconds.
   /// </summary>
   public void HitGoldWing()
   {
      if(feverAmount >= 100) { return; }
      if(feverAmount < 100)
      {
         if(feverAmount + 20 >= 100)
         { FeverGaugeProcess(feverAmount, 20); }

         else
         {
            if(!reverseStatus)
            {    
               FeverGaugeProcess(feverAmount, 20); 
               GoldWingModeStart();
               accrueGoldWingCount ++;
               // Set after GoldWingModeStart, because the reset inside it zeroes itemTimerMax.
               itemTimerMax = 2 + itemBonusTime * 0.02f;
               ActiveItemAnimation("GoldWing", itemTimerMax);
            }
            else if(reverseStatus) 
            { FeverGaugeProcess(feverAmount, 20); }
         }
      }
   }

   /// <summary>
   /// Switches to fever. It leaves the falling phase if needed, clears any item, then sets the
   /// length (4 + itemBonusTime * 0.04 seconds) after the reset so it is not zeroed. It enlarges
   /// the player, tints the sky red and starts the fever spawns; Update ends the mode when
   /// itemTimer reaches the length.
   /// </summary>
   void FeverModeStart()
   {
      if(reverseStatus)
      {  ReverseModeEnd();  }
      ItemStatusReset();
      itemTimerMax = 4 + itemBonusTime * 0.04f;
      player.transform.localScale = new Vector3(2,2,2);
      auraFever.SetActive(true);
      playerBalloon.SetActive(false);
      playerUFO.SetActive(false);
      hitStatusItem = true;
      feverStatus = true;
      StartCoroutine(FeverModeProcess());
      RenderSettings.skybox.SetColor("_Tint", new Color(1, 0, 0, 0.5f));
      playerControl.SpecialItem(2);
      feverBooster.SetActive(true);
      soundManager.PlayGameSE(11);
      
      spawnManager.FeverSpawnStart();
   }

   /// <summary>
   /// Plays the fever intro over about 1.15 seconds: music swap, the banner growing in over 0.15
   /// seconds, a 0.5 second shake, then the effects after another 0.5. The banner then slides down
   /// over the rest of the fever time; for example, a 6 second fever gives 6 - 1.15 = 4.85 seconds.
   /// </summary>
   IEnumerator FeverModeProcess()
   {
      audio.clip = feverBGM;
      audio.Play();
      bgCloud.SetActive(false);
      ivyController.SetActive(false);
      feverFocusEffect.Play();

      feverActSprite.SetActive(true);
      feverActSprite.transform.position = new Vector3(0, 0, 0);
      feverActSprite.transform.localScale = new Vector3(0, 0, 0);
      iTween.ScaleTo(feverActSprite, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 0.8f), "time", 0.15f, "easetype", "linear"));
      yield return new  WaitForSeconds(0.15f);
      iTween.ShakeScale(feverActSprite, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0.5f), "time", 0.5f));
      soundManager.PlayGameSE(20);
      yield return new  WaitForSeconds(0.5f);
      feverEffect.SetActive(true);
      feverFrame.SetActive(true);

      yield return new  WaitForSeconds(0.5f);
      float feverTime = itemTimerMax - 1.15f;
      iTween.MoveBy(feverActSprite, iTween.Hash("y",-406, "time", feverTime, "easetype", "linear"));
   }

   /// <summary>
   /// Ends fever. A new random background is picked, normal music resumes, the gauge is emptied and
   /// the player gets a 32 jump. The sky tint returns to mid grey.
   /// </summary>
   public void FeverModeEnding()
   {
      BGSetting();
      audio.clip = gameBGM;
      audio.Play();

      ItemStatusReset();
      feverFrame.SetActive(false);
      feverEffect.SetActive(false);
      feverActSprite.SetActive(false);
      // Set directly rather than through FeverGaugeProcess, so the gauge bar and text are not
      // redrawn here.
      feverAmount = 0;
      playerControl.Jumping(32);
      feverBooster.SetActive(false);
      RenderSettings.skybox.SetColor("_Tint", new Color(0.5f, 0.5f, 0.5f, 0.5f));
      bgCloud.SetActive(true);
      ivyController.SetActive(true);
      auraEndEffect.Play();
      auraFever.SetActive(false);
   }

   /// <summary>
   /// Begins play. It removes the start message, floor and jump tutorial and slides the mission
   /// panel away. If the gold wing pet (kind 5) is present, gold wing mode starts with its skill
   /// value as the length, assigned after GoldWingModeStart so the reset does not zero it.
   /// </summary>
   public void StartGame()
   {  
      startStatus = true;
      Destroy(msgStart.gameObject);
      Destroy(bottom);
      Destroy(tutoJump);
      iTween.MoveBy(missionPanel, iTween.Hash("y", -400f, "time", 0.2f, "easeType", "linear"));

      if(piyoSkillAmount[5] > 0)
      {  
         GoldWingModeStart();
         itemTimerMax = piyoSkillAmount[5];
      }

      for(int i = 0; i < piyoCount; i++)
      {
         piyo[i].gameObject.animation.Stop();
      }
      playerControl.StartGame();
   }   

   /// <summary>
   /// The time scale is raised only around the click sound before quitting.
   /// </summary>
   public void ExitGame()
   {
      Time.timeScale = 1;
      soundManager.PlayMainSE(0);
      Time.timeScale = 0;

      Application.Quit();
   }

   public void ContinueGame()
   {
      pauseStatus = false;
      Time.timeScale = 1;
      soundManager.PlayMainSE(0);
      exitPanel.transform.localScale = new Vector3(0, 0, 0);
      pausePanel.transform.localScale = new Vector3(0, 0, 0);
   }

   /// <summary>
   /// Ends the session and saves results. Character bonuses are percentages of score and coins.
   /// Example: total 12345 with a score chance of 10 gives a bonus of 1234 and a final 13579. Bonus
   /// coins are added to the saved coin total, and a final score above the saved best replaces it
   /// and is sent to the ranking service when it is present. Mission progress, achievements and
   /// counters are then saved.
   /// </summary>
   public void GameOver()
   {
      playerControl.canControl = false;
      soundManager.PlayGameSE(8);
      gameOverPanel.transform.localScale = new Vector3(1,1,1);

      float tempScore = totalScore * playerControl.characterScoreChance / 100; 
      float tempGold = coin * playerControl.characterGoldChance / 100;
      int bonusScore = (int)tempScore + totalScore;
      int bonusGold = (int)tempGold + coin;
      int temp_Gold = (int)tempGold;
      int temp_Score = (int)tempScore;

      bonusCoinTxt.text = "(Bonus Coin : " +temp_Gold+")";
      bonusScoreTxt.text = "(Bonus Score : " +temp_Score+")";
      
      int tempCoin = PlayerPrefs.GetInt("Coin");
      tempCoin += bonusGold;
      PlayerPrefs.SetInt("Coin", tempCoin);
      gameOverScoreTxt.Text = bonusScore.ToString();
      gameOverCoinTxt.Text = bonusGold.ToString();

      if(bonusScore > preScore)
      {
         gameOverHighScoreTag.SetActive(true);
         PlayerPrefs.SetInt("PlayerScore", bonusScore);
         PlayerPrefs.SetString("HighScore", "YES");
         gameOverHighScoreTxt.Text = bonusScore.ToString();
         if(fbManager != null)
         { fbManager.SendHighScoreMSG(bonusScore); }
      }
      else
      {  
         PlayerPrefs.SetString("HighScore", "NO");
         gameOverHighScoreTxt.Text = preScore.ToString();
      }


      if(missionStatus)
      {
         // Mission 0 is judged on the final score including the bonus, so its progress is filled
         // in only here.
         missionSuccessNum[0] = bonusScore;
         if(missionSuccessNum[missionNum] >= missionSuccessMax[missionNum])
         {
            missionSuccessPanel.SetActive(true);
            missionTxtGameOver.text = textManager.etcList[0];
            // A completed mission adds one to the saved "Clover" count.
            int tempClover = PlayerPrefs.GetInt("Clover");
            tempClover ++;
            PlayerPrefs.SetInt("Clover", tempClover);
         }
      }

      // Each achievement flag is written only once; flags already earned are left alone.
      if(bonusGold >= 100 && PlayerPrefs.GetInt("FameStatus12") == 0)
      { PlayerPrefs.SetInt("FameStatus12", 1); }

      if(bonusGold >= 200 && PlayerPrefs.GetInt("FameStatus13") == 0)
      { PlayerPrefs.SetInt("FameStatus13", 1); }

      if(bonusGold >= 300 && PlayerPrefs.GetInt("FameStatus14") == 0)
      { PlayerPrefs.SetInt("FameStatus14", 1); }

      if(bonusGold >= 500 && PlayerPrefs.GetInt("FameStatus15") == 0)
      { PlayerPrefs.SetInt("FameStatus15", 1); }

      if(bonusGold >= 1000 && PlayerPrefs.GetInt("FameStatus16") == 0)
      { PlayerPrefs.SetInt("FameStatus16", 1); }

      if(onceGoldCoinCount >= 30 && PlayerPrefs.GetInt("FameStatus17") == 0)
      { PlayerPrefs.SetInt("FameStatus17", 1); }

      if(onceGoldCoinCount >= 50 && PlayerPrefs.GetInt("FameStatus18") == 0)
      { PlayerPrefs.SetInt("FameStatus18", 1); }

      if(bonusScore >= 10000 && PlayerPrefs.GetInt("FameStatus19") == 0)
      { PlayerPrefs.SetInt("FameStatus19", 1); }

      if(bonusScore >= 20000 && PlayerPrefs.GetInt("FameStatus20") == 0)
      { PlayerPrefs.SetInt("FameStatus20", 1); }
      
      if(bonusScore >= 30000 && PlayerPrefs.GetInt("FameStatus21") == 0)
      { PlayerPrefs.SetInt("FameStatus21", 1); }

      if(bonusScore >= 50000 && PlayerPrefs.GetInt("FameStatus22") == 0)
      { PlayerPrefs.SetInt("FameStatus22", 1); }

      if(bonusScore >= 100000 && PlayerPrefs.GetInt("FameStatus23") == 0)
      { PlayerPrefs.SetInt("FameStatus23", 1); }

      if(bonusScore >= 200000 && PlayerPrefs.GetInt("FameStatus24") == 0)
      { PlayerPrefs.SetInt("FameStatus24", 1); }
      
      if(bonusScore >= 300000 && PlayerPrefs.GetInt("FameStatus25") == 0)
      { PlayerPrefs.SetInt("FameStatus25", 1); }

      if(bonusScore >= 500000 && PlayerPrefs.GetInt("FameStatus26") == 0)
      { PlayerPrefs.SetInt("FameStatus26", 1); }

      if(bonusScore >= 1000000 && PlayerPrefs.GetInt("FameStatus27") == 0)
      { PlayerPrefs.SetInt("FameStatus27", 1); }

      PlayerPrefs.SetInt("FameGoldWingCount", accrueGoldWingCount);
      PlayerPrefs.SetInt("FameFeverCount", accrueFeverCount);
      if(accrueFeverCount!= 0 && PlayerPrefs.GetInt("FameStatus95") == 0)
      {  PlayerPrefs.SetInt("FameStatus95", 1); }

      PlayerPrefs.SetInt("FameCoinCount", accrueCoinCount);
      PlayerPrefs.SetInt("FameCondorCount", accrueCondorCount);
      PlayerPrefs.SetInt("FameCloudCount", accrueCloudCount);
      PlayerPrefs.SetInt("FameLeafCount", accrueLeafCount);
      PlayerPrefs.SetInt("FameFlowerCount", accrueFlowerCount);
      PlayerPrefs.SetInt("FameRedPoisonCount", accrueRedPoisonCount);
      PlayerPrefs.SetInt("FameBlackPoisonCount", accrueBlackPoisonCount);
      PlayerPrefs.SetInt("FameBluePoisonCount", accrueBluePoisonCount);
      PlayerPrefs.SetInt("FameGrayWingCount", accrueGrayWingCount);
      PlayerPrefs.SetInt("FameBalloonCount", accrueBalloonCount);
      PlayerPrefs.SetInt("FameMeteorCount", accrueMeteorCount);
      PlayerPrefs.SetInt("FameUFOCount", accrueUFOCount);
      PlayerPrefs.SetInt("FameLightningCount", accrueLightningCount);
      PlayerPrefs.SetInt("FameThunderCount", accrueThunderCount);
   }

   /// <summary>
   /// The time scale is raised only around the click sound. The surviving FBManager object is
   /// destroyed before the "Main" scene loads in the background behind a loading overlay.
   /// </summary>
   public void MainMenu()
   {
      Time.timeScale = 1;
      soundManager.PlayMainSE(0);
      Time.timeScale = 0;

      if(fbManager) { Destroy(fbManager.gameObject); }
      Instantiate(loading, new Vector3(0,0,-900), Quaternion.identity);
      Application.LoadLevelAsync("Main");
   }

   /// <summary>
   /// Plays the click every time, but only the first press pauses; ContinueGame clears pauseStatus.
   /// </summary>
   void PausePressed()
   {
      soundManager.PlayMainSE(0);
      if(pauseStatus == false)
      {
         pauseStatus = true;
         Time.timeScale = 0;
         pausePanel.transform.localScale = new Vector3(1,1,1);
      }  
   }

   /// <summary>
   /// Leaves the falling phase and clears every timed item. Unlike PiyoUse it does not relaunch the
   /// player; it is used when fever starts during a fall.
   /// </summary>
   void ReverseModeEnd()
   {
      reverseStatus = false;
      reverseCamStatus = false;
      cameraControl.reverseModeStatus = false;
      fallDown = false;
      death = false;

      ItemStatusReset();
      spawnManager.ReverseModeEnd();
   }

   /// <summary>
   /// Shows the item indicator with the given animation and restarts its countdown. It is stopped
   /// and started by name so a new item replaces the old countdown instead of running two.
   /// </summary>
   public void ActiveItemAnimation(string hitItemName, float itemTime)
   {
      activeItemTime = itemTime;
      activeItem.transform.position = new Vector3(-200, 254, 0);
      activeItem.PlayAnim(hitItemName);
      StopCoroutine("ActiveItemFlicker");
      StartCoroutine("ActiveItemFlicker");
   }

   /// <summary>
   /// Spreads the indicator's time so it disappears when the item ends: steady for itemTime - 2
   /// seconds, flickering for 1, flickering fast for 1, then hidden. Example: an 8 second poison
   /// flickers from second 6.
   /// </summary>
   IEnumerator ActiveItemFlicker()
   {
      yield return new WaitForSeconds(activeItemTime - 2);
      activeItem.gameObject.animation.Play("Flicker");
      yield return new WaitForSeconds(1);
      activeItem.gameObject.animation.Play("FastFlicker");
      yield return new WaitForSeconds(1);
      activeItem.transform.position = new Vector3(-400, 254, 0);
      activeItem.gameObject.animation.Play("FlickerZero");
   }

   /// <summary>
   /// Clears every timed item: the player component is reset (the reverse variant while falling),
   /// all hit flags, fever and the timer pair are cleared, and balloon, UFO, indicator and all
   /// auras are hidden. Because it also zeroes itemTimerMax and feverStatus, callers set new values
   /// after calling it.
   /// </summary>
   void ItemStatusReset()
   {
      if(!reverseStatus){  playerControl.ResetStatus();  }
      else{    playerControl.ReverseResetStatus();  }
      hitStatusItem = false;
      hitRedPoison = false;
      hitBlackPoison = false;
      hitBluePoison = false;
      hitGoldWing = false;
      hitGrayWing = false;
      hitUFO = false;
      hitFlower = false;
      hitLeaves = false;
      hitBalloon = false;
      feverStatus = false;
      itemTimer = 0;
      itemTimerMax = 0;
      playerBalloon.SetActive(false);
      playerUFO.SetActive(false);
      activeItem.transform.position = new Vector3(-400, 254, 0);
      activeItem.gameObject.animation.Play("FlickerZero");
      auraBlackPoison.SetActive(false);
      auraBluePoison.SetActive(false);
      auraGoldWing.SetActive(false);
      auraGrayWing.SetActive(false);
      auraRedPoison.SetActive(false);
      auraFever.SetActive(false);
   }

   /// <summary>
   /// Entry point for pickups and hazards, dispatched on the collided object's tag and ignored
   /// before the game starts. Unknown tags fall through with no effect. Fame counters and mission
   /// progress are counted for each hit, including hits that a shield pet absorbs.
   /// </summary>
   public void HitItemProcess(GameObject other)
   {
      if(!startStatus)
      { return; }

      string collName = other.gameObject.tag;
      Vector3 collPosition = other.gameObject.transform.position;
      
      switch(collName)
      {
         #region ItemHit
         #region ScoreUp
         case "Heart":
         {
            CollisionHeart(collPosition);
            break;
         }
         case "ClearHeart":
         {
            CollisionClearHeart(collPosition);
            break;
         }
         #endregion
         #region CoinGain
         case "Coin":
         {
            CollisionCoin(collPosition);
            accrueCoinCount ++;
            missionSuccessNum[1] ++;
            break;
         }
         case "GoldCoin":
         {
            CollisionGoldCoin(collPosition);
            onceGoldCoinCount ++;
            missionSuccessNum[9] ++;
            break;
         }
         #endregion
         #region FallSlower
         case "Condor":
         {
            // The shield pet (kind 4) absorbs this hazard and loses a charge instead, unless gold
            // wing mode is running; gold wing hits go to the normal handler, which ignores them.
            if(piyoSkillAmount[4] > 0 && !hitGoldWing)
            { PiyoCollisionCheck(4); }
            else
            { CollisionCondor(collPosition); }

            accrueCondorCount ++;
            missionSuccessNum[15] ++;
            break;
         }
         case "Cloud":
         {
            if(piyoSkillAmount[4] > 0 && !hitGoldWing)
            { PiyoCollisionCheck(4); }
            else
            { CollisionCloud(collPosition); }

            accrueCloudCount ++;
            break;
         }
         case "Leaves":
         {
            CollisionLeaves(collPosition);
            accrueLeafCount ++;
            missionSuccessNum[7] ++;
            break;
         }
         #endregion
         #region SpeedSlower
         case "Flower":
         {
            CollisionFlower(collPosition);
            accrueFlowerCount ++;
            missionSuccessNum[10] ++;
            break;
         }
         case "RedPoison":
         {
            if(piyoSkillAmount[4] > 0 && !hitGoldWing)
            { PiyoCollisionCheck(4); }
            else
            { CollisionRedPoison(collPosition); }
            
            accrueRedPoisonCount ++;
            missionSuccessNum[13] ++;
            break;
         }
         case "BlackPoison":
         {
            if(piyoSkillAmount[4] > 0 && !hitGoldWing)
            { PiyoCollisionCheck(4); }
            else
            { CollisionBlackPoison(collPosition); }
            
            accrueBlackPoisonCount ++;
            missionSuccessNum[14] ++;
            break;
         }
         case "BluePoison":
         {
            CollisionBluePoison(collPosition);
            accrueBluePoisonCount ++;
            missionSuccessNum[12] ++;
            break;
         }
         #endregion
         #region FeverActivate
         case "GoldWing":
         {
            CollisionGoldWing(collPosition);
            missionSuccessNum[2] ++;
            break;         
         }
         case "GrayWing":
         {
            if(piyoSkillAmount[4] > 0 && !hitGoldWing)
            { PiyoCollisionCheck(4); }
            else
            { CollisionGrayWing(collPosition); }

            
            accrueGrayWingCount ++;
            missionSuccessNum[11] ++;
            break;
         }
         #endregion
         #region ItemAcquisition
         case "Bomb":
         {
            // Bombs and lightning are absorbed by kind 1 instead; when not absorbed they also
            // shake the camera and set rangeImpactStatus.
            if(piyoSkillAmount[1] > 0 && !hitGoldWing)
            { PiyoCollisionCheck(1); }
            else
            {
               CollisionBomb(collPosition);
               cameraControl.MeteorImpact();
               rangeImpactStatus = true;
            } 
            accrueMeteorCount ++;
            missionSuccessNum[4] ++;
            break;
         }
         case "Balloon":
         {
            CollisionBalloon(collPosition);
            accrueBalloonCount ++;
            missionSuccessNum[3] ++;
            break;
         }
          case "UFO":
         {
            CollisionUFO(collPosition);
            accrueUFOCount ++;
            missionSuccessNum[8] ++;
            break;
         }
         #endregion
         #region Enemy
         case "Lightning":
         { 
            if(piyoSkillAmount[1] > 0 && !hitGoldWing)
            { PiyoCollisionCheck(1); }
            else
            {
               CollisionThunder(collPosition);
               cameraControl.MeteorImpact();
               rangeImpactStatus = true;
            } 
            accrueThunderCount ++;
            break;
         }
         case "CloudThunder":
         {
            if(piyoSkillAmount[4] > 0 && !hitGoldWing)
            { PiyoCollisionCheck(4); }
            else
            { CollisionCloudThunder(collPosition); }
            
            accrueLightningCount ++;
            missionSuccessNum[5] ++;
            break;
         }
         #endregion
         #endregion
      }
   }

   /// <summary>
   /// Spends one charge of the given pet kind, plays the end effect and shows that pet's flash. The
   /// pet is removed once fewer than 1 charge is left, so a value of 1 allows a single use.
   /// </summary>
   void PiyoCollisionCheck(int piyoKindNum)
   {
      auraEndEffect.Play();
      StartCoroutine(PiyoFlicker(piyoKindNum));
      piyoSkillAmount[piyoKindNum] -= 1;

      if(piyoSkillAmount[piyoKindNum] < 1)
      { PiyoArray(piyoArrayNumber[piyoKindNum]); }
   }

   /// <summary>
   /// Shows the pet flash for 1.5 seconds; a second call during that time restarts the animation,
   /// and the first call's timer still hides it.
   /// </summary>
   IEnumerator PiyoFlicker(int piyoNum)
   {
      piyoFlicker.gameObject.SetActive(true);
      piyoFlicker.PlayAnim(piyoNum);

      yield return new WaitForSeconds(1.5f);
      piyoFlicker.gameObject.SetActive(false);
   }

   void CollisionHeart(Vector3 collPosition)
   {
      Instantiate(effHeart, collPosition, Quaternion.identity);
      soundManager.PlayGameSE(0);
      // The 32 jump from a heart only happens when no special movement state is running; the score
      // point is given either way.
      if(!piyoUse && !hitBalloon && !hitUFO && !feverStatus && !reverseStatus
      && !hitFlower && !hitLeaves)
      {  playerControl.Jumping(32);   }
      ScoreProcess(1);
   }
   
   void CollisionClearHeart(Vector3 collPosition)
   {
      Instantiate(effClear, collPosition, Quaternion.identity);
      soundManager.PlayGameSE(1);
   }
   
   void CollisionCoin(Vector3 collPosition)
   {   
      Instantiate(effStar, collPosition, Quaternion.identity);
      soundManager.PlayGameSE(2);
      // Coins add no jump while the magnet is pulling them in, so collecting by magnet does not
      // launch the player.
      if(!piyoUse && !hitBalloon && !hitUFO && !feverStatus && !reverseStatus
      && !hitGoldWing && !hitFlower && !hitLeaves && !piyoMagnetStatus)
      {  playerControl.Jumping(32);  }
      CoinProcess(1);
      ScoreProcess(1);
   }

   void CollisionGoldCoin(Vector3 collPosition)
   {   
      Instantiate(effStar, collPosition, Quaternion.identity);
      soundManager.PlayGameSE(2);
      if(!piyoUse && !hitBalloon && !hitUFO && !feverStatus && !reverseStatus
      && !hitGoldWing && !hitFlower && !hitLeaves && !piyoMagnetStatus)
      {  
         playerControl.Jumping(32);
         jumpEffect.Play();
      }  
      // A gold coin counts as 5 coins but still 1 point.
      CoinProcess(5);
      ScoreProcess(1);
   }

   void CollisionCondor(Vector3 collPosition)
   {
      Instantiate(effFeather, collPosition, Quaternion.identity);
      soundManager.PlayGameSE(3);
      // A condor stops the jump (Jumping with 0) and takes 5 off the gauge. Unlike the other
      // hazards this also applies in the falling phase.
      if(!piyoUse && !hitBalloon && !hitUFO && !feverStatus && !hitGoldWing)
      {
         playerControl.Jumping(0);
         FeverGaugeProcess(feverAmount, -5);
      }
      ScoreProcess(1);
   }

   void CollisionCloud(Vector3 collPosition)
   {
      Instantiate(effCloud, collPosition, Quaternion.identity);
      soundManager.PlayGameSE(4);
      if(!piyoUse && !hitBalloon && !hitUFO && !feverStatus && !hitGoldWing)
      {  
         playerControl.Jumping(32);
         CloudEffect.Play();
      }
      ScoreProcess(1);
   }

   void CollisionLeaves(Vector3 collPosition)
   {
      Instantiate(effLeaves, collPosition, Quaternion.identity);
      soundManager.PlayGameSE(6);
      // Leaves give a 64 jump and flowers a 128 jump. The hitLeaves and hitFlower flags block the
      // smaller heart and coin jumps until the next reset. In the falling phase, leaves stop the
      // jump instead.
      if(!piyoUse && !hitBalloon && !hitUFO && !feverStatus && !reverseStatus && !hitGoldWing && !hitFlower)
      {
         playerControl.Jumping(64);
         hitLeaves = true;
         jumpEffect.Play();
      }
      if(reverseStatus)
      {  playerControl.Jumping(0);  }
      ScoreProcess(1);
   }

   void CollisionFlower(Vector3 collPosition)
   {
      Instantiate(effFlower, collPosition, Quaternion.identity);
      soundManager.PlayGameSE(5);
      if(!piyoUse && !hitBalloon && !hitUFO && !feverStatus && !reverseStatus && !hitGoldWing)
      {
         playerControl.Jumping(128);
         hitFlower = true;
         jumpEffect.Play();
      }
      
      ScoreProcess(1);
   }
   
   void CollisionRedPoison(Vector3 collPosition)
   {
      Instantiate(effCloud, collPosition, Quaternion.identity);
      soundManager.PlayGameSE(4);
      // Red and black poison are ignored while blue poison is active, so they cannot replace it.
      if(!piyoUse && !hitBalloon && !hitUFO && !feverStatus && !hitBluePoison && !hitGoldWing)
      {
         ItemStatusReset();
         playerControl.Jumping(32);
         player.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
         hitStatusItem = true;
         hitRedPoison = true;
         ActiveItemAnimation("RedPoison", 8);
         auraRedPoison.SetActive(true);
      }
      ScoreProcess(1);
   }
   
   void CollisionBlackPoison(Vector3 collPosition)
   {
      Instantiate(effCloud, collPosition, Quaternion.identity);
      soundManager.PlayGameSE(4);
      // Black poison also clears the special-item state on the player component after the reset.
      if(!piyoUse && !hitBalloon && !hitUFO && !feverStatus && !hitBluePoison && !hitGoldWing)
      {  
         ItemStatusReset();
         playerControl.specialItemStatus = false;
         playerControl.Jumping(32);
         hitStatusItem = true;
         hitBlackPoison = true;
         ActiveItemAnimation("BlackPoison", 8);
         auraBlackPoison.SetActive(true);
      }
      ScoreProcess(1);
   }

   void CollisionBluePoison(Vector3 collPosition)
   {
      Instantiate(effGoldWing, collPosition, Quaternion.identity);
      soundManager.PlayGameSE(4);
      if(!piyoUse && !hitBalloon && !hitUFO && !feverStatus && !hitGoldWing)
      {  
         ItemStatusReset();
         playerControl.Jumping(32);
         player.transform.localScale = new Vector3(2,2,2);
         hitStatusItem = true;
         hitBluePoison = true;
         auraBluePoison.SetActive(true);
         // Length set after ItemStatusReset, as the reset zeroes it; blue poison is the one poison
         // whose length grows with itemBonusTime.
         itemTimerMax = 4 + itemBonusTime * 0.04f;
         ActiveItemAnimation("BluePoison", itemTimerMax);
      }
      ScoreProcess(1);
   }

   void CollisionGoldWing(Vector3 collPosition)
   {
      Instantiate(effGoldWing, collPosition, Quaternion.identity);
      soundManager.PlayGameSE(9);
      // Runs first, so by the jump check below hitGoldWing or feverStatus is already set when gold
      // wing or fever began; the 32 jump then only happens when the wing only filled the gauge.
      HitGoldWing();
      if(!piyoUse && !hitUFO && !feverStatus && !hitBalloon && !reverseStatus && !hitGoldWing)
      {  
         playerControl.Jumping(32);
         jumpEffect.Play();
      }
      // In the falling phase a gold wing gives an 8 jump.
      if(reverseStatus)
      {  playerControl.Jumping(8);  }
      ScoreProcess(1);
   }
   
   void CollisionGrayWing(Vector3 collPosition)
   {
      Instantiate(effCloud, collPosition, Quaternion.identity);
      soundManager.PlayGameSE(4);
      if(!piyoUse && !hitBalloon && !hitUFO && !feverStatus && !hitGoldWing)
      {  
         ItemStatusReset();
         playerControl.Jumping(32);
         hitStatusItem = true;
         hitGrayWing = true;
         playerControl.jumpSpeed = 0.7f;
         ActiveItemAnimation("GrayWing", 8);
         auraGrayWing.SetActive(true);
         jumpEffect.Play();
      }
      ScoreProcess(1);
   }
   
   void CollisionBalloon(Vector3 collPosition)
   {  
      soundManager.PlayGameSE(0);
      // A balloon cannot replace a UFO, fever or gold wing, but it does replace poisons and wings,
      // since ItemStatusReset clears them first.
      if(!hitUFO && !feverStatus && !hitGoldWing)
      {
         ItemStatusReset();
         playerBalloon.SetActive(true);
         playerControl.SpecialItem(0);
         hitStatusItem = true;
         hitBalloon = true;
         itemTimerMax = 4 + itemBonusTime * 0.04f;
         ActiveItemAnimation("Balloon", itemTimerMax);
      }
      ScoreProcess(1);
   }
   
   void CollisionUFO(Vector3 collPosition)
   {
      soundManager.PlayGameSE(0);
      if(!feverStatus && !hitGoldWing)
      {
         ItemStatusReset();
         playerUFO.SetActive(true);
         playerControl.SpecialItem(1);
         hitStatusItem = true;
         hitUFO = true;
         itemTimerMax = 4 + itemBonusTime * 0.04f;
         ActiveItemAnimation("UFO", itemTimerMax);
      }
      ScoreProcess(1);
   }

   void CollisionBomb(Vector3 collPosition)
   {
      soundManager.PlayGameSE(16);
      // A bomb clears any timed item and stops the jump unless a revive relaunch, fever or gold
      // wing is running; no score point is given.
      if(!piyoUse && !feverStatus && !hitGoldWing)
      {
         Instantiate(effBomb, collPosition, Quaternion.identity); 
         ItemStatusReset();
         playerControl.Jumping(0);
         playerControl.specialItemStatus = false;   
      }
   }
 
   void CollisionThunder(Vector3 collPosition)
   {
      soundManager.PlayGameSE(19);
      if(!piyoUse && !feverStatus && !hitGoldWing)
      {
         thunderEffect.Play();
         ItemStatusReset();
         playerControl.Jumping(0);
         playerControl.specialItemStatus = false;
      }
   }

   void CollisionCloudThunder(Vector3 collPosition)
   {
      soundManager.PlayGameSE(19);
      if(!piyoUse && !feverStatus && !hitGoldWing)
      {
         cameraControl.MeteorImpact();
         thunderEffect.Play();
         dropCoinEffect.Play();
         ItemStatusReset();
         playerControl.Jumping(0);
         // The coin penalty is clamped so the count never goes below 0.
         if(coin >= 5)
         {  coin -= 5;  }
         else
         {  coin = 0;  }
         coinTxt.Text = coin.ToString();
         playerControl.specialItemStatus = false;
      }
   }
   
   /// <summary>
   /// Starts gold wing mode: clears items, enlarges the player and turns on the fever visuals. The
   /// length is not set here, since the reset zeroes it; callers assign itemTimerMax afterwards.
   /// When the gold wing pet is present, its flash stays on for the whole mode.
   /// </summary>
   void GoldWingModeStart()
   {
      ItemStatusReset();
      player.transform.localScale = new Vector3(2,2,2);
      playerBalloon.SetActive(false);
      playerUFO.SetActive(false);
      auraGoldWing.SetActive(true);
      hitStatusItem = true;
      hitGoldWing = true;
      feverEffect.SetActive(true);
      feverFrame.SetActive(true);
      playerControl.SpecialItem(3);
      feverBooster.SetActive(true);
      soundManager.PlayGameSE(11);

      if(piyoSkillAmount[5] > 0)
      {  piyoFlicker.gameObject.SetActive(true);
         piyoFlicker.PlayAnim(5);   }
   }

   /// <summary>
   /// Ends gold wing mode with a 32 jump. If the mode came from the gold wing pet, that pet is used
   /// up: its skill is zeroed and it is removed.
   /// </summary>
   public void GoldWingModeEnding()
   {
      ItemStatusReset();
      auraGoldWing.SetActive(false);
      feverFrame.SetActive(false);
      feverEffect.SetActive(false);
      playerControl.Jumping(32);
      feverBooster.SetActive(false);
      piyoFlicker.gameObject.SetActive(false);
      if(piyoSkillAmount[5] > 0)
      {
         piyoSkillAmount[5] = 0;
         PiyoArray(piyoArrayNumber[5]);
      }
   }

   public void MeteorAppear(int num, Vector3 meteorPos)
   {
      if(num != 2)
      {
         blackOutStatus = true;
         BlackOut();
      }

      soundManager.PlayGameSE(17);

      switch(num)
      {
         case 0:
         {
            meteorMark[0].SetActive(true);
            meteorCautionLine[0].SetActive(true);
            break;
         }
         case 1:
         {
            meteorMark[0].SetActive(true);
            meteorCautionLine[1].SetActive(true);
            break;
         }
         case 2: 
         {
            meteorMark[1].SetActive(true);
            break;
         }
      }
      StartCoroutine(MeteorMarkProcess(num));
   }

   /// <summary>
   /// After 1 second both marks are hidden and, except for kind 2, a second sound plays. After
   /// another second both caution lines are hidden and, if a blackout was started, the sky fades
   /// back.
   /// </summary>
   IEnumerator MeteorMarkProcess(int num)
   {
      yield return new WaitForSeconds(1);
      meteorMark[0].SetActive(false);
      meteorMark[1].SetActive(false);
      if(num != 2) { soundManager.PlayGameSE(15); }
      yield return new WaitForSeconds(1);
      meteorCautionLine[0].SetActive(false);
      meteorCautionLine[1].SetActive(false);
      if(blackOutStatus)
      {
         blackOutStatus = false;
         BlackOut();
      }
   }
   
   /// <summary>
   /// Tweens a value from 0 to 0.5 over one second and passes it to BlackProcess each update;
   /// blackOutStatus decides whether that darkens or brightens.
   /// </summary>
   void BlackOut()
   {
      iTween.ValueTo(gameObject, iTween.Hash(
      "time", 1f,
      "from", 0f,
      "to", 0.5f,
      "easetype", iTween.EaseType.linear,
      "onupdate", "BlackProcess"));
   }

   /// <summary>
   /// While darkening, the tint goes from 0.5 down to 0 grey; while brightening, from 0 back up to
   /// 0.5, the level BGSetting uses. Example: halfway through, amount 0.25 gives 0.25 grey either
   /// way.
   /// </summary>
   void BlackProcess(float amount)
   {
      if(blackOutStatus)
      { RenderSettings.skybox.SetColor("_Tint", new Color(0.5f - amount, 0.5f - amount, 0.5f - amount, 0.5f)); }
      else
      {  RenderSettings.skybox.SetColor("_Tint", new Color(0.0f + amount, 0.0f + amount, 0.0f + amount, 0.5f)); }
   }

   /// <summary>
   /// Closes the fall tutorial, lets the paused FallDown continue by restoring time, and saves
   /// TutorialStatus 1 so neither tutorial appears in later sessions.
   /// </summary>
   public void TutorialFallModeEnd()
   {
      Time.timeScale = 1;
      Destroy(tutoFall);
      PlayerPrefs.SetInt("TutorialStatus", 1);
   }
}
