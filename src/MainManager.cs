/*
 * Runs the title scene: the main menu, the shop (characters, costumes and Piyo), the field of
 * owned characters, and the coin and clover balances, with all progress saved in PlayerPrefs.
 * Start seeds defaults on the first run, then loads saved state and builds the shop characters,
 * the costume list and the Piyo panels. Button handlers write new values to PlayerPrefs and then
 * call the matching Setting method, which rebuilds the visuals from the stored values. Coroutines
 * sequence iTween animations for the clover pickup, egg hatching, the costume derby and scene
 * loading. curCharacter chooses which character every shop, costume and level call acts on, and
 * startStatus locks the menus once StartGame runs.
 */
using UnityEngine;
using System.Collections;

public class MainManager : MonoBehaviour {
	
	public GameObject playerCharacter;
	
	public FameManager fameManager;
	public CharacterLevelManager levelManager;
	public TextManager textManager;
	public TextManager textManagerEng;
	
	public FBLoginManager fbManager;

	public GameObject title;
	public GameObject mainMenu;
	public GameObject menuStart;
	public GameObject menuShop;
	public GameObject menuRank;
	public GameObject menuOption;
	public GameObject exitPanel;
	public GameObject loading;
	/// <summary>
	/// Becomes true in StartGame. CharacterSelected, OptionPanel and the two buy-panel openers
	/// return early while it is true, so the menus stay locked during the transition to the game
	/// scene.
	/// </summary>
	public bool startStatus = false;
	
	public SoundManager soundManager;
	public GameObject[] bgmToggleBtn;
	public GameObject[] seToggleBtn;
	
	public AudioClip mainBGM;
	public AudioClip derbyBGM;
	

	/// <summary>
	/// Working copies of the saved balances. Every change is written straight back to the Clover or
	/// Coin key, and Update redraws both texts from these fields each frame.
	/// </summary>
	public int 	clover;
	public int 	coin;
	
	public SpriteText cloverTxt;
	public SpriteText coinTxt;
	
	/// <summary>
	/// CoinCashBuy sets priceCloverAmount and buyCoinAmount from the chosen pack, and
	/// CoinCashBuyCheck then charges and credits them.
	/// </summary>
	public int	priceCloverAmount;
	public int	buyCoinAmount;
	public int	priceCloverCash;
	public int	buyCloverAmount;

	public GameObject	characterBuyBT;
	public GameObject	characterSelectBT;
	public GameObject	shopCharacterSelectedTag;
	
	public GameObject	shopPanel;
	public TextMesh		characterNameInfo;
	public GameObject	characterLvUpBT;
	public SpriteText	characterLvUpPriceTxt;
	/// <summary>
	/// Equals the current level times 100. CharacterLevelSetting computes it, and CharacterLevelUP
	/// charges it.
	/// </summary>
	public int			characterLvUpPrice;
	
	public int			characterLevel;
	public SpriteText 	characterLevelTxt;
	
	public TextMesh	characterSpecialSkillTxt;
	public TextMesh	characterSpecialSkillAmountTxt;
	
	public TextMesh	characterNormalSkillTxt;
	public float	characterNormalSkillAmount;
	public TextMesh characterNormalSkillAmountTxt;
	
	public LevelUPPanelControl lvPanelControl;
	
	
	//Piyo Status.
	public int						piyoCount;
	public PackedSprite				piyo;
	
	public SpriteText				piyoCountTxt;
	
	/// <summary>
	/// Index (0 to 5) of the Piyo picked by the last call to PiyoBuyPressed or PiyoLVUPPressed.
	/// PiyoBuyConfirm, PiyoBuyProcess and PiyoLVUPConfirm act on this index.
	/// </summary>
	public int						curPiyo;
	public PackedSprite[]			selectedPiyo;
	public GameObject[] 			fieldPiyo;
	public PackedSprite[] 			fieldPiyoSprite;
	public int[]					selectedPiyoKindNumber;
	
	public GameObject[]				piyoBuyPanel;
	public GameObject[]				piyoActivePanel;

	public GameObject[]				piyoLVUP_BT;
	public GameObject[]				piyoUse_BT;
	public GameObject[]				piyoUnuse_BT;
	
	public int[]					piyoLevel;
	public SpriteText[]				piyoLevelTxt;
	/// <summary>
	/// Number of filled selection slots, mirrored from the SelectedPiyoAmount key. The handlers
	/// below keep it between 0 and 3.
	/// </summary>
	public int 						selectedPiyoAmount;
	
	/// <summary>
	/// Computed in PiyoLVUPPressed and charged in PiyoLVUPConfirm, so the popup shows the same
	/// price that is later charged.
	/// </summary>
	public int						piyoLVUPPrice;
	public SpriteText				piyoLVUPPriceTxt;
	public GameObject				piyoBuyPanelLock;
	public GameObject				piyoBuyPanelActive;
	public ParticleSystem			piyoBuyEffect;
	public PackedSprite				piyoBuyEgg;
	public PackedSprite				piyoBuyPiyo;
	public GameObject				piyoBuyPanelCloseBT;
	public GameObject				piyoBuyPanelBuyBT;
	
	//Shop Costume Status.
	public GameObject[]				shopCostumeItem;
	/// <summary>
	/// CostumeBTSetting rebuilds this with one row per owned costume. Column 0 holds the use button
	/// and column 1 the clear button, and exactly one of the two is active in each row.
	/// </summary>
	public GameObject[,]			shopCostumeBT;
	/// <summary>
	/// Each page shows two items. Items are 220 units apart and each page turn slides the
	/// collection by 440.
	/// </summary>
	public int						curCostumePage = 0;
	public int						haveCostumeAmount;
	public GameObject				costumeListItem;
	public GameObject[] 			costumeCollection;
	public GameObject 				costumeLeftBT;
	public GameObject 				costumeRightBT;
	//Shop Costume Value.
	public int[]					costumeStatus;
	/// <summary>
	/// Scratch values for the list item that SettingCostume is building. They are overwritten on
	/// every loop pass.
	/// </summary>
	public int						costumeStyleKind;
	public float					costumeStyleSkill;
	public string					costumeRank;
	/// <summary>
	/// costumeExistStatus means the derby result matched an owned costume, so no new entry is
	/// added. costumeComposeStatus stays true while the merge animation runs and blocks
	/// CostumeDerbyConfirm.
	/// </summary>
	public bool						costumeExistStatus;
	public bool						costumeComposeStatus;
	
	//Dress Shop Derby.
	public GameObject[]				shopMenuPanel;
	public GameObject				shopMenuCharacterPanel;
	public GameObject				dressShop_DerbyPanel;
	
	/// <summary>
	/// The three derby entries, filled by CostumeBuy: style number (1 to 5, plus 100 for rank S and
	/// above), skill amount and rank text.
	/// </summary>
	public int[]					derbyCharacterNum;
	public float[]					derbyCharacterSkillAmount;
	public string[]					derbyCharacterSkillRank;
	public PackedSprite[]			derbyCharacterSkillAmountTxt;
	
	public GameObject[]				derbyCharacter;
	public SpriteText 				derbyCountTxt;
	
	/// <summary>
	/// False during the intro and countdown of CostumeDerby, and set to true when the race starts.
	/// </summary>
	public bool						derbyStatus;
	public bool						derbyEndStatus;
	
	public GameObject				derbyVictoryEffect;
	public GameObject				derbyEndEffect;
	
	public GameObject				derbyResultPanel;
	public GameObject[]				derbyPiyo;
	
	public GameObject[]				derbyResultTxt;
	public GameObject 				derbyResultImg;
	public GameObject 				derbyResultImgNormal;
	public GameObject 				derbyResultImgRare;
	
	public GameObject 				derbyComposeImg;
	public GameObject 				derbyComposeImgNormal;
	public GameObject 				derbyComposeImgRare;
	
	public GameObject 				derbyCloseBT;
	public ParticleSystem			derbyComposeEffect;
	
	public GameObject				derbyImpact;
	public GameObject[]				derbyImpactPanel;
	public PackedSprite[]			derbyImpactNormal;
	public PackedSprite[]			derbyImpactRare;
	

	//Select Shop Character Status.
	public GameObject[]				shopCharacterParent;
	public GameObject[]				shopCharacter;
	public int[]					shopCharacterStyleNum;
	/// <summary>
	/// Index 0 to 3 of the character shown in the shop. The costume, level and buy PlayerPrefs keys
	/// all end with this number.
	/// </summary>
	public int						curCharacter = 0;
	public int						prevCharacter = 0;
	public bool[]					buyCharacter;

	/// <summary>
	/// Drives the idle animation in Update. timer counts up to maxTime, and prevAction keeps the
	/// same clip from being chosen twice in a row.
	/// </summary>
	private float					timer = 0.0f;
	private float					maxTime = 7.88f;
	private int						prevAction = 0;

	public UIPanelManager			panelManager;
	public UIPanelManager			popupManager;
	public UIPanelManager			cashPopupManager;
	
	public int						curBuyCoinNum;
	public int						curBuyCloverNum;
	
	public int						curBuyCostume;
	
	public CharacterManager			characterManager;
	public GameObject[]				fieldCharacter;
	/// <summary>
	/// Per character, 1 means owned. It mirrors the SheepStatus, PonyStatus, PigStatus and
	/// CowStatus keys in that order.
	/// </summary>
	public int[]					CharacterBuyStatus;
	public int 						playerCharacterNum;
	public MainCharacterControl[] 	mainCharacterControl;
	
	/// <summary>
	/// Points to the CharacterSelectedTag child of the selected field character. CharacterSelected
	/// reassigns it, and the clover code and StartGame hide or show it.
	/// </summary>
	public GameObject				fieldCharacterSelectedTag;

	/// <summary>
	/// Field slot that holds the bonus clover this session. It is only valid when Start activated a
	/// clover.
	/// </summary>
	public int						cloverCharacterNum;
	public GameObject[]				fieldClover;
	/// <summary>
	/// Set by the first press, so RandomCloverProcess runs at most once per scene from here.
	/// </summary>
	public bool						randomCloverStatus = false;

	//Accrue Count For Fame.
	public int						accrueFieldCloverCount;
	public int						accrueSheepNormalCostumeCount;
	public int						accruePonyNormalCostumeCount;
	public int						accruePigNormalCostumeCount;
	public int						accrueCowNormalCostumeCount;
	public int						accrueSheepRareCostumeCount;
	public int						accruePonyRareCostumeCount;
	public int						accruePigRareCostumeCount;
	public int						accrueCowRareCostumeCount;
	
	public Material					helpMat;
	public Texture2D				helpKor;
	public Texture2D				helpEng;
	
	void 	Start () {

		// A stored Korean flag of 1 selects textManagerEng and the helpEng texture. Any other
		// value keeps the assigned textManager and uses helpKor.
		if(PlayerPrefs.GetInt("Korean") == 1)
		{
			textManager = textManagerEng;
			helpMat.mainTexture = helpEng;
		}
		else
		{
			textManager = textManager;
			helpMat.mainTexture = helpKor;
		}

		// On the first run GameRunStatus is unset, so the defaults are written: only the sheep
		// owned, every level 1, no costumes, 1000 coins and 10 clovers.
		if(PlayerPrefs.GetInt("GameRunStatus") != 1)
		{
			PlayerPrefs.SetInt("GameRunStatus", 1);
			PlayerPrefs.SetInt("SheepStatus", 1);
			PlayerPrefs.SetInt("PonyStatus", 0);
			PlayerPrefs.SetInt("PigStatus", 0);
			PlayerPrefs.SetInt("CowStatus", 0);
			PlayerPrefs.SetInt("CharacterLevel0", 1);
			PlayerPrefs.SetInt("CharacterLevel1", 1);
			PlayerPrefs.SetInt("CharacterLevel2", 1);
			PlayerPrefs.SetInt("CharacterLevel3", 1);
			
			PlayerPrefs.SetInt("CostumeStyle0", 0);
			PlayerPrefs.SetInt("CostumeStyle1", 0);
			PlayerPrefs.SetInt("CostumeStyle2", 0);
			PlayerPrefs.SetInt("CostumeStyle3", 0);
			PlayerPrefs.SetInt("HaveCostumeAmount0", 0);
			PlayerPrefs.SetInt("HaveCostumeAmount1", 0);
			PlayerPrefs.SetInt("HaveCostumeAmount2", 0);
			PlayerPrefs.SetInt("HaveCostumeAmount3", 0);		
			
			PlayerPrefs.SetInt("PlayerCharacter", 0);
			
			PlayerPrefs.SetInt("Coin", 1000);
			PlayerPrefs.SetInt("Clover", 10);
			
			PlayerPrefs.SetInt("PiyoCount", 0);
			
			curCharacter = 0;
		}
		
		// Each menu button rocks back and forth around z endlessly, using pingPong over 0.3 s.
		iTween.RotateBy(menuStart, iTween.Hash("z", 0.005f, "time", 0.3, "easeType", "linear", "loopType", "pingPong"));
		iTween.RotateBy(menuShop, iTween.Hash("z", 0.005f, "time", 0.3, "easeType", "linear", "loopType", "pingPong"));
		iTween.RotateBy(menuRank, iTween.Hash("z", 0.005f, "time", 0.3, "easeType", "linear", "loopType", "pingPong"));
		iTween.RotateBy(menuOption, iTween.Hash("z", 0.005f, "time", 0.3, "easeType", "linear", "loopType", "pingPong"));
		
		// Restores normal time, which Update sets to 0 when the exit panel opens.
		Time.timeScale = 1.0f;
		
		accrueFieldCloverCount				= PlayerPrefs.GetInt("FameFieldCloverCount");
		
		accrueSheepNormalCostumeCount		= PlayerPrefs.GetInt("FameSheepNormalCostumeCount");
		accruePonyNormalCostumeCount		= PlayerPrefs.GetInt("FamePonyNormalCostumeCount");
		accruePigNormalCostumeCount			= PlayerPrefs.GetInt("FamePigNormalCostumeCount");
		accrueCowNormalCostumeCount			= PlayerPrefs.GetInt("FameCowNormalCostumeCount");
		
		accrueSheepRareCostumeCount			= PlayerPrefs.GetInt("FameSheepRareCostumeCount");
		accruePonyRareCostumeCount			= PlayerPrefs.GetInt("FamePonyRareCostumeCount");
		accruePigRareCostumeCount			= PlayerPrefs.GetInt("FamePigRareCostumeCount");
		accrueCowRareCostumeCount			= PlayerPrefs.GetInt("FameCowRareCostumeCount");
		
		// Each of the four field characters sets itself up before the shop and selection code
		// touches them.
		for(int i = 0; i < 4; i++)
		{
			mainCharacterControl[i].CharacterSetting();
		}
		
		// SettingShopCharacter must run before any costume change, because CharacterCostume
		// destroys the shopCharacter entries it creates.
		SettingShopCharacter();
		SettingBGM();
		SettingSE();
		
		int characterBuyTotal = 0;
		
		// Built before CharacterSelected, because that call reaches CheckShopCharacterSelected,
		// which indexes this array.
		CharacterBuyStatus = new int[4];
		
		CharacterBuyStatus[0] = PlayerPrefs.GetInt("SheepStatus");
		CharacterBuyStatus[1] = PlayerPrefs.GetInt("PonyStatus");
		CharacterBuyStatus[2] = PlayerPrefs.GetInt("PigStatus");
		CharacterBuyStatus[3] = PlayerPrefs.GetInt("CowStatus");
		
		// Shows only the owned field characters, counts them for the clover roll, and hides every
		// clover.
		for(int i = 0; i < 4; i++)
		{
			if(CharacterBuyStatus[i] == 1)
			{
				fieldCharacter[i].gameObject.SetActive(true);
				characterBuyTotal++;
			}
			
			else
			{
				fieldCharacter[i].gameObject.SetActive(false);				
			}
			fieldClover[i].SetActive(false);
		}
		playerCharacterNum = PlayerPrefs.GetInt("PlayerCharacter");
		
		// Restores the saved selection, which sets fieldCharacterSelectedTag and the shop buttons.
		CharacterSelected(playerCharacterNum);	
		
		clover = PlayerPrefs.GetInt("Clover");
		coin = PlayerPrefs.GetInt("Coin");
		
		dressShop_DerbyPanel.SetActive(false);
		
		// The shop opens on panel 0 with panels 1 and 2 hidden, matching ShopMenuPanel(0).
		shopMenuPanel[0].SetActive(true);
		for(int i = 1; i < 3; i++)
		{
			shopMenuPanel[i].SetActive(false);
		}

		curCostumePage = 0;
		
		// SettingCostume reads curCharacter, which is 0 at this point, so the list starts with the
		// first character's costumes.
		SettingCostume();
		PiyoSetting();
		
		// A roll of 1.0 or less out of 0 to 100 places a bonus clover on one owned character,
		// roughly one session in a hundred.
		float randomValue = Random.Range(0.0f, 100.0f);
		print(randomValue);
		if(randomValue <= 1.0f)
		{
			// The integer Random.Range excludes its upper bound, so this picks one of the
			// characterBuyTotal owned characters; unowned slots before it are skipped.
			cloverCharacterNum = Random.Range(0, characterBuyTotal);
			// Example: owned {1,0,1,1} gives a total of 3. A roll of 1 stays 1 at i=0, becomes 2
			// at i=1 because slot 1 is not owned, and the loop ends after i=2, so the clover lands
			// on slot 2.
			for(int i = 0; i <= cloverCharacterNum; i++)
			{
				if(CharacterBuyStatus[i] != 1) { cloverCharacterNum++; }
			}
			
			fieldClover[cloverCharacterNum].SetActive(true);
			iTween.ScaleTo(fieldClover[cloverCharacterNum], iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.3f, "loopType", "pingPong", "easeType", "linear"));
			// The selection tag is hidden while the clover sits on the selected character.
			// RandomCloverProcess shows it again afterwards.
			if(cloverCharacterNum == playerCharacterNum)
			{
				fieldCharacterSelectedTag.SetActive(false);
			}
		}
		
	}
	
	/// <summary>
	/// Starts the pickup only once. Later presses return because the flag is never cleared here.
	/// </summary>
	public void RandomCloverPressed()
	{
		if(randomCloverStatus)
		{
			return;
		}
		randomCloverStatus = true;
		StartCoroutine(RandomCloverProcess());
	}
	
	/// <summary>
	/// Grows the clover over 0.3 s, flies it to a fixed screen point while shrinking it over 1 s,
	/// then scales it to zero over 0.5 s. The clover is added and saved when the final shrink
	/// starts.
	/// </summary>
	IEnumerator RandomCloverProcess()
	{
		iTween.ScaleTo(fieldClover[cloverCharacterNum], iTween.Hash("scale", new Vector3(2.0f, 2.0f, 2.0f), "time", 0.3f));
		
		yield return new WaitForSeconds(0.3f);
		
		iTween.MoveTo(fieldClover[cloverCharacterNum], iTween.Hash("position", new Vector3(218f, 337f, -500f), "time", 1.0f));
		iTween.ScaleTo(fieldClover[cloverCharacterNum], iTween.Hash("scale", new Vector3(0.5f, 0.5f, 0.5f), "time", 1.0f));
		
		yield return new WaitForSeconds(1.0f);
		
		iTween.ScaleTo(fieldClover[cloverCharacterNum], iTween.Hash("scale", new Vector3(0.0f, 0.0f, 0.0f), "time", 0.5f));
		
		clover		+= 1;
		PlayerPrefs.SetInt("Clover", clover);
		
		yield return new WaitForSeconds(0.5f);

		// The selection tag is restored only if Start hid it, which happens when the clover sat on
		// the selected character.
		fieldClover[cloverCharacterNum].SetActive(false);
		if(cloverCharacterNum == playerCharacterNum)
		{
			fieldCharacterSelectedTag.SetActive(true);
		}
		
		accrueFieldCloverCount++;
		PlayerPrefs.SetInt("FameFieldCloverCount", accrueFieldCloverCount);
				
		// Fame 28 is granted on the first pickup, 29 at five total pickups and 30 at ten. Each is
		// flagged once so it is reported a single time.
		if(PlayerPrefs.GetInt("FameStatus28") == 0)
		{
			PlayerPrefs.SetInt("FameStatus28", 1);
			fameManager.FameListInfoChange(28);
		}
			
		if(accrueFieldCloverCount >= 5 && PlayerPrefs.GetInt("FameStatus29") == 0)
		{
			PlayerPrefs.SetInt("FameStatus29", 1);
			fameManager.FameListInfoChange(29);
		}
		
		if(accrueFieldCloverCount >= 10 && PlayerPrefs.GetInt("FameStatus30") == 0)
		{
			PlayerPrefs.SetInt("FameStatus30", 1);
			fameManager.FameListInfoChange(30);
		}
	}
	
	/// <summary>
	/// Plays the click, stores the status and reapplies it. Status 0 unmutes the background music
	/// and 1 mutes it.
	/// </summary>
	public void BGMToggle(int status)
	{
		soundManager.PlayMainSE(0);
		PlayerPrefs.SetInt("BGMStatus", status);
		SettingBGM();
	}
	void SettingBGM()
	{
		for(int i = 0; i < 2; i++)
		{
			bgmToggleBtn[i].SetActive(false);
		}
		// The stored status indexes the two-button array, so only 0 or 1 is valid. An unset key
		// reads as 0, which means music on.
		bgmToggleBtn[PlayerPrefs.GetInt("BGMStatus")].SetActive(true);
		if(PlayerPrefs.GetInt("BGMStatus") == 0)
		{
			audio.mute = false;
		}
		else
		{
			audio.mute = true;
		}
	}
	
	/// <summary>
	/// Stores the sound-effect flag, updates the toggle buttons, then plays the click.
	/// </summary>
	public void SEToggle(int status)
	{
		PlayerPrefs.SetInt("SEStatus", status);
		SettingSE();
		soundManager.PlayMainSE(0);
	}
	void SettingSE()
	{
		for(int i = 0; i < 2; i++)
		{
			seToggleBtn[i].SetActive(false);
		}
		// As with the music toggle, the stored status picks which of the two buttons is shown.
		// Nothing else here reads SEStatus.
		seToggleBtn[PlayerPrefs.GetInt("SEStatus")].SetActive(true);
	}
	
	
	/// <summary>
	/// Rebuilds all Piyo shop state from PlayerPrefs: levels, bought and in-use flags for the six
	/// Piyo, fame checks, and the three selection slots shown in the shop and on the field. Every
	/// Piyo handler calls it after saving.
	/// </summary>
	void PiyoSetting()
	{
		piyoLevel 		= new int[6];
		piyoLevelTxt	= new SpriteText[6];

		piyoLVUP_BT		= new GameObject[6];
		piyoUse_BT		= new GameObject[6];
		piyoUnuse_BT	= new GameObject[6];

		selectedPiyoKindNumber	= new int[3];

		int piyoTotalStatus	= 0;
		int piyoTotalLevel	= 0;
		
		for(int i = 0; i < 6; i++)
		{
			// Buttons and labels are found by child name inside each active panel, so a panel
			// prefab must contain LV_Level, Piyo_LVUPBT, Piyo_UseBT and Piyo_ClearBT.
			piyoLevelTxt[i] = piyoActivePanel[i].transform.FindChild("LV_Level").gameObject.GetComponent<SpriteText>();
			
			piyoLVUP_BT[i]	= piyoActivePanel[i].transform.FindChild("Piyo_LVUPBT").gameObject;
			piyoUse_BT[i]	= piyoActivePanel[i].transform.FindChild("Piyo_UseBT").gameObject;
			piyoUnuse_BT[i]	= piyoActivePanel[i].transform.FindChild("Piyo_ClearBT").gameObject;
			
			piyoLevel[i] = PlayerPrefs.GetInt("PiyoLevel"+i);
			// An unset level key reads as 0. It is stored as 1 so the price math in
			// PiyoLVUPPressed never sees zero.
			if(piyoLevel[i] == 0)	// Piyo Level Init.
			{
				piyoLevel[i] = 1;
				PlayerPrefs.SetInt("PiyoLevel"+i, 1);
			}
			
			// Level 9 is the cap. The level-up button is hidden, and the Piyo counts toward the
			// all-max fame.
			if(piyoLevel[i] >= 9)
			{
				piyoLevelTxt[i].Text = "LV.MAX";	
				piyoLVUP_BT[i].SetActive(false);
				
				piyoTotalLevel++;
			}
			else
			{
				piyoLevelTxt[i].Text = "LV."+piyoLevel[i];
				piyoLVUP_BT[i].SetActive(true);
			}
			
			
			// An unbought Piyo shows its buy panel. A bought one shows its active panel and counts
			// toward the all-bought fame.
			if(PlayerPrefs.GetInt("PiyoBuyStatus"+i) == 0)
			{
				piyoBuyPanel[i].SetActive(true);
				piyoActivePanel[i].SetActive(false);
			}
			else
			{
				piyoBuyPanel[i].SetActive(false);
				piyoActivePanel[i].SetActive(true);
				
				piyoTotalStatus++;
			}
			
			if(PlayerPrefs.GetInt("PiyoUseStatus"+i) == 0)
			{
				piyoUse_BT[i].SetActive(true);
				piyoUnuse_BT[i].SetActive(false);
			}
			else
			{
				piyoUse_BT[i].SetActive(false);
				piyoUnuse_BT[i].SetActive(true);
			}
		}
		
		// Fame 100 requires all six bought, and fame 101 requires all six at level 9 or above.
		if(PlayerPrefs.GetInt("FameStatus100") == 0 && piyoTotalStatus == 6)
		{
			PlayerPrefs.SetInt("FameStatus100", 1);
			fameManager.FameListInfoChange(100);
		}

		if(PlayerPrefs.GetInt("FameStatus101") == 0 && piyoTotalLevel == 6)
		{
			PlayerPrefs.SetInt("FameStatus101", 1);
			fameManager.FameListInfoChange(101);
		}

		selectedPiyoAmount = PlayerPrefs.GetInt("SelectedPiyoAmount");

		for(int i = 0; i < 3; i++)
		{
			// Slot i is shown when i is below the selected count. Example: a count of 2 shows
			// slots 0 and 1 and hides slot 2. Each shown slot plays the stored Piyo number as its
			// animation.
			if(i <= selectedPiyoAmount-1)
			{
				selectedPiyo[i].gameObject.SetActive(true);
				selectedPiyo[i].PlayAnim(PlayerPrefs.GetInt("SelectedPiyoNumber"+i));
				
				fieldPiyo[i].gameObject.SetActive(true);
				fieldPiyoSprite[i].PlayAnim(PlayerPrefs.GetInt("SelectedPiyoNumber"+i));
				
			}
			else
			{
				selectedPiyo[i].gameObject.SetActive(false);
				fieldPiyo[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Opens the buy popup in its locked state, with the egg of the chosen Piyo, the buy button
	/// shown and the close button hidden until the hatch finishes.
	/// </summary>
	public void PiyoBuyPressed(int piyoNum)
	{
		soundManager.PlayMainSE(0);
		curPiyo = piyoNum;
		
		piyoBuyPanelLock.SetActive(true);
		piyoBuyPanelBuyBT.SetActive(true);
		piyoBuyEgg.PlayAnim(curPiyo);
		
		piyoBuyPanelActive.SetActive(false);
		piyoBuyPanelCloseBT.SetActive(false);
		
		popupManager.BringIn("Piyo_Buy_Panel");
	}
	
	/// <summary>
	/// A Piyo costs 500 coins. If coins are short, only the coin warning popup opens and nothing is
	/// saved.
	/// </summary>
	public void PiyoBuyConfirm()
	{
		soundManager.PlayMainSE(0);
		if(coin >= 500)
		{
			coin -= 500;
			PlayerPrefs.SetInt("Coin", coin);
			PlayerPrefs.SetInt("PiyoBuyStatus"+curPiyo, 1);
			// The hatch animation runs over the next frames, while PiyoSetting refreshes the shop
			// at once, so the panel behind the popup switches to active immediately.
			StartCoroutine(PiyoBuyProcess());
			
			PiyoSetting();
		}
		else
		{
			cashPopupManager.BringIn("Warning_Coin_Popup");
		}
	}
	
	/// <summary>
	/// The egg shakes twice one second apart, with the particle effect on the second shake. 1.5 s
	/// later the hatched Piyo and the close button appear.
	/// </summary>
	IEnumerator PiyoBuyProcess()
	{
		piyoBuyPanelBuyBT.SetActive(false);
		piyoBuyEgg.animation.Stop();
		iTween.ShakeRotation(piyoBuyEgg.gameObject, iTween.Hash("amount", new Vector3(0f, 0f, 10f), "time", 0.5f));
		yield return new WaitForSeconds(1.0f);
		iTween.ShakeRotation(piyoBuyEgg.gameObject, iTween.Hash("amount", new Vector3(0f, 0f, 10f), "time", 0.5f));
		piyoBuyEffect.Play();
		yield return new WaitForSeconds(1.5f);
		soundManager.PlayGameSE(0);
		piyoBuyPanelLock.SetActive(false);
		piyoBuyPanelActive.SetActive(true);
		piyoBuyPiyo.PlayAnim(curPiyo);
		piyoBuyPanelCloseBT.SetActive(true);
	}
	
	public void PiyoLVUPPressed(int piyoNum)
	{
		soundManager.PlayMainSE(0);
		curPiyo	= piyoNum;
		
		// The price is the saved level times 500. Example: a level 3 Piyo costs 1500 coins.
		piyoLVUPPrice		= PlayerPrefs.GetInt("PiyoLevel"+curPiyo) * 500;
		piyoLVUPPriceTxt.Text	= piyoLVUPPrice.ToString();

		popupManager.BringIn("Piyo_LevelUP_Check_Popup");

	}
	
	/// <summary>
	/// Charges the price shown by PiyoLVUPPressed and raises the saved level by one. PiyoSetting
	/// then redraws the label, or shows MAX at level 9.
	/// </summary>
	public void PiyoLVUPConfirm()
	{
		soundManager.PlayMainSE(0);
		if(coin >= piyoLVUPPrice)
		{
			coin -= piyoLVUPPrice;
			PlayerPrefs.SetInt("Coin", coin);
			
			// This local piyoLevel hides the array field of the same name, so only the saved key
			// is changed here.
			int piyoLevel = PlayerPrefs.GetInt("PiyoLevel"+curPiyo);
			piyoLevel++;
			
			PlayerPrefs.SetInt("PiyoLevel"+curPiyo, piyoLevel);
			
			popupManager.BringIn("Piyo_LevelUP_Confirm_Popup");

			PiyoSetting();
		}
		else
		{
			cashPopupManager.BringIn("Warning_Coin_Popup");
		}
		
		
	}
	
	/// <summary>
	/// Adds the Piyo to the next free slot and marks it in use. With three already selected, only
	/// the warning popup opens.
	/// </summary>
	public void PiyoUsePressed(int piyoNum)
	{
		soundManager.PlayMainSE(0);
		
		selectedPiyoAmount = PlayerPrefs.GetInt("SelectedPiyoAmount");
		
		if(selectedPiyoAmount >= 3)
		{
			popupManager.BringIn("PiyoUse_Warning_Popup");
		}
		else
		{
			selectedPiyoAmount++;
			PlayerPrefs.SetInt("SelectedPiyoAmount", selectedPiyoAmount);
			
			PlayerPrefs.SetInt("SelectedPiyoNumber"+(selectedPiyoAmount-1), piyoNum);
			
			PlayerPrefs.SetInt("PiyoUseStatus"+piyoNum, 1);

			PiyoSetting();
		}
	}
	
	/// <summary>
	/// Finds the Piyo by number among the filled slots and removes it by shifting the later slots
	/// down. Example: slots [4,1,5] with Piyo 1 removed become [4,5], with a count of 2.
	/// </summary>
	public void PiyoUnusePressed(int piyoNum)
	{
		soundManager.PlayMainSE(0);
		
		selectedPiyoAmount = PlayerPrefs.GetInt("SelectedPiyoAmount");
		
		for(int i = 0; i < selectedPiyoAmount; i++)
		{
			if(PlayerPrefs.GetInt("SelectedPiyoNumber"+i) == piyoNum)
			{
				PlayerPrefs.SetInt("PiyoUseStatus"+piyoNum, 0);
				selectedPiyoAmount--;
				PlayerPrefs.SetInt("SelectedPiyoAmount", selectedPiyoAmount);

				for(int k = i; k < selectedPiyoAmount; k++)
				{
					PlayerPrefs.SetInt("SelectedPiyoNumber"+k, PlayerPrefs.GetInt("SelectedPiyoNumber"+(k+1)));
				}
			}
		}
		PiyoSetting();
	}
	
	/// <summary>
	/// Removes by slot position rather than by Piyo number. It clears that Piyo's in-use flag and
	/// shifts the later slots down one place, the same way PiyoUnusePressed does.
	/// </summary>
	public void PiyoClearPressed(int arrayNum)
	{
		soundManager.PlayMainSE(0);
		selectedPiyoAmount = PlayerPrefs.GetInt("SelectedPiyoAmount");
		
		int piyoNum = PlayerPrefs.GetInt("SelectedPiyoNumber"+arrayNum);
		PlayerPrefs.SetInt("PiyoUseStatus"+piyoNum, 0);

		selectedPiyoAmount--;
		PlayerPrefs.SetInt("SelectedPiyoAmount", selectedPiyoAmount);
		
		for(int k = arrayNum; k < selectedPiyoAmount; k++)
		{
			PlayerPrefs.SetInt("SelectedPiyoNumber"+k, PlayerPrefs.GetInt("SelectedPiyoNumber"+(k+1)));
		}
		
		PiyoSetting();
	}
	
	//costume
	void CostumeBTSetting()
	{
		shopCostumeBT 						= new GameObject[haveCostumeAmount, 2];
		costumeStatus 						= new int[haveCostumeAmount];
		
		for(int i = 0; i < haveCostumeAmount; i++)
		{
			costumeStatus[i] = PlayerPrefs.GetInt("CostumeStatus"+curCharacter+i);
			
			for(int k = 0; k < 2; k++)
			{
				if(k == 0)
				{
					shopCostumeBT[i,k] = shopCostumeItem[i].transform.FindChild("Shop_CodyUseBT").gameObject;
					// methodIndex carries the costume's list index to the button's handler, so
					// CostumeUse and CostumeClear get the right costumeNum.
					shopCostumeBT[i,k].GetComponent<UIButton>().methodIndex = i;
				}
				else
				{
					shopCostumeBT[i,k] = shopCostumeItem[i].transform.FindChild("Shop_CodyClearBT").gameObject;
					shopCostumeBT[i,k].GetComponent<UIButton>().methodIndex = i;
				}
				shopCostumeBT[i,k].SetActive(false);
			}
			
			if(costumeStatus[i] == 0)
			{
				shopCostumeBT[i, 0].SetActive(true);
			}
			else
			{
				shopCostumeBT[i, 1].SetActive(true);
			}
		}
		
		if(curCostumePage == 0)
		{
			costumeLeftBT.SetActive(false);
		}
		else
		{
			costumeLeftBT.SetActive(true);
		}
		
		// The right arrow hides once the page shows the last two items. Example with 5 costumes:
		// pages 0 and 1 keep it (0 and 2 are below 3), and page 2 hides it (4 is 3 or more).
		if(curCostumePage*2 >= haveCostumeAmount - 2)
		{
			costumeRightBT.SetActive(false);
		}
		else
		{
			costumeRightBT.SetActive(true);
		}
	}
	
	/// <summary>
	/// Called right after curCharacter changes, while haveCostumeAmount still holds the previous
	/// character's count. It destroys that character's items before SettingCostume loads the new
	/// count.
	/// </summary>
	void ResetCostume()
	{
		if(haveCostumeAmount != 0)
		{
			for(int i = 0; i < haveCostumeAmount; i++)
			{
				Destroy(shopCostumeItem[i]);
			}
		}
		SettingCostume();
	}
		
	/// <summary>
	/// Shows only the current character's collection and creates one list item per owned costume
	/// from the saved kind and skill amount. It then calls CostumeBTSetting, which reads the new
	/// shopCostumeItem array.
	/// </summary>
	void SettingCostume()
	{
		curCostumePage = 0;
		
		for(int i = 0; i < 4; i++)
		{
			if(curCharacter == i)
			{
				costumeCollection[i].SetActive(true);
			}
			else
			{
				costumeCollection[i].SetActive(false);
			}
		}
		
		haveCostumeAmount = PlayerPrefs.GetInt("HaveCostumeAmount"+curCharacter);
			
		if(haveCostumeAmount >= 1)
		{
			shopCostumeItem	= new GameObject[haveCostumeAmount];
			
			
			for(int i = 0; i < haveCostumeAmount; i++)
			{
				costumeStyleKind = PlayerPrefs.GetInt("HaveCostumeSkill"+curCharacter+""+i);
				
				costumeStyleSkill = PlayerPrefs.GetFloat("HaveCostumeSkillAmount"+curCharacter+""+i);
				// Maps the skill amount to a rank in steps of 1, with one step of 2 for SS.
				// Example: 4.5 is B and 12.0 is SS, and anything from 13 up is SSS.
				if(costumeStyleSkill < 2.0f)
				{
					costumeRank	= "C";
				}
				else if(costumeStyleSkill < 3.0f)
				{
					costumeRank	= "C+";
				}
				else if(costumeStyleSkill < 4.0f)
				{
					costumeRank	= "C++";
				}
				else if(costumeStyleSkill < 5.0f)
				{
					costumeRank	= "B";
				}
				else if(costumeStyleSkill < 6.0f)
				{
					costumeRank	= "B+";
				}
				else if(costumeStyleSkill < 7.0f)
				{
					costumeRank	= "B++";
				}
				else if(costumeStyleSkill < 8.0f)
				{
					costumeRank	= "A";
				}
				else if(costumeStyleSkill < 9.0f)
				{
					costumeRank	= "A+";
				}
				else if(costumeStyleSkill < 10.0f)
				{
					costumeRank	= "A++";
				}
				else if(costumeStyleSkill < 11.0f)
				{
					costumeRank	= "S";
				}
				else if(costumeStyleSkill < 13.0f)
				{
					costumeRank	= "SS";
				}
				else
				{
					costumeRank	= "SSS";
				}
				
				shopCostumeItem[i] = Instantiate(costumeListItem) as GameObject;
				// The name packs index, character, kind and rank, separated by slashes. The derby
				// result panel name uses the same layout.
				shopCostumeItem[i].name = i+"/"+curCharacter+"/"+costumeStyleKind+"/"+costumeRank;
				shopCostumeItem[i].transform.parent = costumeCollection[curCharacter].transform;
				// Items are spaced 220 units apart in x, two per 440-unit page.
				shopCostumeItem[i].transform.position = new Vector3(0 + (i*220), shopPanel.transform.position.y, -100f);
			}
		}
		
		CostumeBTSetting();
	}
	
	/// <summary>
	/// Replaces the shop model of curCharacter with the prefab for the saved CostumeStyle key. The
	/// caller must therefore save the style first, as CostumeUse and CostumeClear do.
	/// </summary>
	void CharacterCostume(int styleNum)
	{		
		Destroy(shopCharacter[curCharacter].gameObject);
		
		shopCharacterStyleNum[curCharacter] = PlayerPrefs.GetInt("CostumeStyle"+curCharacter);
		
		shopCharacter[curCharacter] = Instantiate(characterManager.character[curCharacter].style[shopCharacterStyleNum[curCharacter]].styleCharacter) as GameObject ;
		shopCharacter[curCharacter].transform.parent = shopCharacterParent[curCharacter].transform;
		shopCharacter[curCharacter].transform.position = new Vector3(0f, -8f, -200f);
		shopCharacter[curCharacter].transform.localScale = new Vector3(20f, 20f, 60f);
		
		SetLayerRecursively(shopCharacter[curCharacter].gameObject, 8);
	}
	
	/// <summary>
	/// Sets the layer on obj and all its descendants by recursion, skipping null entries.
	/// </summary>
	void SetLayerRecursively(GameObject obj, int newLayer)
	{
		if(null == obj)
		{
			return;
		}
		
		obj.layer = newLayer;
		
		foreach(Transform child in obj.transform)
		{
			if(null == child)
			{
				continue;
			}
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}
	
	/// <summary>
	/// Costume derby entry. It needs the shown character to be owned and costs 500 coins. It rolls
	/// three candidate costumes with ranks, shows the derby panel and starts the countdown.
	/// </summary>
	public void CostumeBuy()
	{
		
		soundManager.PlayMainSE(0);
		if(CharacterBuyStatus[curCharacter] == 1)
		{
			if(coin >= 500)
			{
				coin -= 500;
				PlayerPrefs.SetInt("Coin", coin);
				
				derbyStatus = false;
				derbyEndStatus = false;
			
				dressShop_DerbyPanel.SetActive(true);
				dressShop_DerbyPanel.transform.position = new Vector3(0f, 0f, -500f);
				
				shopPanel.SetActive(false);
			
				derbyCharacterNum 			= new int[3];
				derbyCharacterSkillAmount 	= new float[3];
				derbyCharacterSkillRank 	= new string[3];
				
				for(int i = 0; i < 3; i++)
				{
					// The integer Random.Range excludes its upper bound, so each candidate style
					// is 1 to 5.
					derbyCharacterNum[i] = Random.Range(1, 6);
				
					// Cumulative thresholds give roughly: SSS 0.1%, SS 0.2%, S 0.4%, A++ 0.7%, A+
					// 1%, A 1.4%, B++ 3.2%, B+ 6%, B 12%, C++ 20%, C+ 25% and C 30%.
					float skillRandom = Random.Range(0.0f, 100f);
				
					if(skillRandom > 99.9)
					{
						derbyCharacterSkillAmount[i]	= 15.0f;
						derbyCharacterSkillRank[i]		= "SSS";
						
						// The S ranks add 100 to the style number, so rare styles are 101 to 105.
						// Later code tests for a value under 6 or under 100 to tell normal from
						// rare.
						derbyCharacterNum[i] += 100;
						derbyImpactPanel[i].renderer.material.color = new Color(0.35f, 0.0f, 0.5f, 1.0f);
					}
					else if(skillRandom > 99.7)
					{
						derbyCharacterSkillAmount[i]	= 12.0f;
						derbyCharacterSkillRank[i]		= "SS";
						
						derbyCharacterNum[i] += 100;
						derbyImpactPanel[i].renderer.material.color = new Color(0.35f, 0.0f, 0.5f, 1.0f);
					}
					else if(skillRandom > 99.3)
					{
						derbyCharacterSkillAmount[i]	= 10.0f;
						derbyCharacterSkillRank[i]		= "S";
						
						derbyCharacterNum[i] += 100;
						derbyImpactPanel[i].renderer.material.color = new Color(0.35f, 0.0f, 0.5f, 1.0f);
					}		
					
					else if(skillRandom > 98.6)
					{
						derbyCharacterSkillAmount[i]	= 9.0f;		
						derbyCharacterSkillRank[i]		= "A++";				
						derbyImpactPanel[i].renderer.material.color = new Color(0.0f, 0.4f, 0.5f, 1.0f);
					}
					else if(skillRandom > 97.6)
					{
						derbyCharacterSkillAmount[i]	= 8.0f;	
						derbyCharacterSkillRank[i]		= "A+";					
						derbyImpactPanel[i].renderer.material.color = new Color(0.0f, 0.4f, 0.5f, 1.0f);
					}
					else if(skillRandom > 96.2)
					{
						derbyCharacterSkillAmount[i]	= 7.0f;		
						derbyCharacterSkillRank[i]		= "A";				
						derbyImpactPanel[i].renderer.material.color = new Color(0.0f, 0.4f, 0.5f, 1.0f);
					}
				
					else if(skillRandom > 93.0f)
					{
						derbyCharacterSkillAmount[i]	= 6.0f;		
						derbyCharacterSkillRank[i]		= "B++";				
						derbyImpactPanel[i].renderer.material.color = new Color(0.25f, 0.5f, 0.0f, 1.0f);
					}
					else if(skillRandom > 87.0f)
					{
						derbyCharacterSkillAmount[i]	= 5.0f;		
						derbyCharacterSkillRank[i]		= "B+";				
						derbyImpactPanel[i].renderer.material.color = new Color(0.25f, 0.5f, 0.0f, 1.0f);
					}
					else if(skillRandom > 75.0f)
					{
						derbyCharacterSkillAmount[i]	= 4.0f;		
						derbyCharacterSkillRank[i]		= "B";				
						derbyImpactPanel[i].renderer.material.color = new Color(0.25f, 0.5f, 0.0f, 1.0f);
					}
				
					else if(skillRandom > 55.0f)
					{
						derbyCharacterSkillAmount[i]	= 3.0f;	
						derbyCharacterSkillRank[i]		= "C++";					
						derbyImpactPanel[i].renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
					}
					else if(skillRandom > 30.0f)
					{
						derbyCharacterSkillAmount[i]	= 2.0f;	
						derbyCharacterSkillRank[i]		= "C+";					
						derbyImpactPanel[i].renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
					}
					else
					{
						derbyCharacterSkillAmount[i]	= 1.0f;
						derbyCharacterSkillRank[i]		= "C";					
						derbyImpactPanel[i].renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
					}
					
					print("CostumeNum"+i+" : "+derbyCharacterNum[i]);
					
					derbyCharacterSkillAmountTxt[i].PlayAnim(derbyCharacterSkillRank[i]);
					
					// Each runner is put back at x 170 before its control is set up with the
					// character, style and line index.
					derbyCharacter[i].transform.position = new Vector3(170, derbyCharacter[i].transform.position.y, derbyCharacter[i].transform.position.z);
					derbyCharacter[i].GetComponent<DerbyCharacterControl>().CharacterSetting(curCharacter, derbyCharacterNum[i], i);
					
					// The S ranks use the rare impact sprite and all others use the normal one.
					// Both play the style's name as the animation.
					if(derbyCharacterSkillRank[i] == "S" || derbyCharacterSkillRank[i] == "SS" || derbyCharacterSkillRank[i] == "SSS")
					{
						derbyImpactNormal[i].gameObject.SetActive(false);
						derbyImpactRare[i].gameObject.SetActive(true);
						derbyImpactRare[i].PlayAnim(characterManager.character[curCharacter].style[derbyCharacterNum[i]].styleName);
					}
					else
					{
						derbyImpactNormal[i].gameObject.SetActive(true);
						derbyImpactRare[i].gameObject.SetActive(false);
						derbyImpactNormal[i].PlayAnim(characterManager.character[curCharacter].style[derbyCharacterNum[i]].styleName);
					}
				}
				StartCoroutine(CostumeDerby());
				
				      
				if(PlayerPrefs.GetInt("FameStatus36") == 0)
				{
					PlayerPrefs.SetInt("FameStatus36", 1);
					fameManager.FameListInfoChange(36);
				}
			}
			else
			{
				cashPopupManager.BringIn("Warning_Coin_Popup");
			}
		}
		else
		{
			popupManager.BringIn("CostumeBuy_Warning_Popup");
		}
	}
	
	/// <summary>
	/// Switches to the derby music, slides the three impact panels in and out, then shows the 3, 2,
	/// 1, START countdown, 0.4 s per step. derbyStatus turns true only at the end.
	/// </summary>
	IEnumerator CostumeDerby()
	{
		audio.clip = derbyBGM;
		audio.Play();
		
		derbyCountTxt.gameObject.SetActive(false);
		
		derbyImpact.SetActive(true);
	
		iTween.MoveBy(derbyImpactPanel[0], iTween.Hash("x", -170f, "time", 0.3f));
		soundManager.PlayGameSE(11);
		yield return new WaitForSeconds(0.2f);
		iTween.MoveBy(derbyImpactPanel[2], iTween.Hash("x", -170f, "time", 0.3f));
		yield return new WaitForSeconds(0.2f);
		iTween.MoveBy(derbyImpactPanel[1], iTween.Hash("x", -170f, "time", 0.3f));
		yield return new WaitForSeconds(0.7f);
		
		iTween.MoveBy(derbyImpactPanel[0], iTween.Hash("x", 170f, "time", 0.3f));
		yield return new WaitForSeconds(0.2f);
		iTween.MoveBy(derbyImpactPanel[1], iTween.Hash("x", 170f, "time", 0.3f));
		yield return new WaitForSeconds(0.2f);
		iTween.MoveBy(derbyImpactPanel[2], iTween.Hash("x", 170f, "time", 0.3f));
		
		yield return new WaitForSeconds(0.2f);
		
		derbyImpact.SetActive(false);
		
		yield return new WaitForSeconds(0.1f);
		
		soundManager.PlayGameSE(12);
		
		derbyCountTxt.gameObject.SetActive(true);
		derbyCountTxt.Text = "3";
		derbyCountTxt.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		iTween.ScaleTo(derbyCountTxt.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.3f));
		yield return new WaitForSeconds(0.4f);
		
		soundManager.PlayGameSE(12);
		
		derbyCountTxt.Text = "2";
		derbyCountTxt.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		iTween.ScaleTo(derbyCountTxt.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.3f));
		yield return new WaitForSeconds(0.4f);
		
		soundManager.PlayGameSE(12);
		
		derbyCountTxt.Text = "1";
		derbyCountTxt.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		iTween.ScaleTo(derbyCountTxt.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.3f));
		yield return new WaitForSeconds(0.4f);
		
		soundManager.PlayGameSE(11);
		
		derbyCountTxt.Text = "START!!";
		derbyCountTxt.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
		iTween.ScaleTo(derbyCountTxt.gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.3f));
		
		yield return new WaitForSeconds(0.5f);
		derbyCountTxt.gameObject.SetActive(false);
		
		derbyStatus = true;
	}
	
	/// <summary>
	/// Public counterparts of the slides in CostumeDerby. Start moves a panel 170 to the left and
	/// End moves it back.
	/// </summary>
	public void DerbyImpactStart(int num)
	{
		iTween.MoveBy(derbyImpactPanel[num], iTween.Hash("x", -170f, "time", 0.3f));
	}
	public void DerbyImpactEnd(int num)
	{
		iTween.MoveBy(derbyImpactPanel[num], iTween.Hash("x", 170f, "time", 0.3f));
	}
	
	/// <summary>
	/// Awards derby entry lineNum. It plays the result popup, stops the runners, updates the fame
	/// counters, and then either merges the result into a matching owned costume or saves it as a
	/// new one.
	/// </summary>
	public void CostumeDerbyResult(int lineNum)
	{	
		StartCoroutine(CostumeDerbyResultProcess(lineNum));
		soundManager.PlayGameSE(14);
		
		// The panel name uses the same slash-separated layout as the list items built in
		// SettingCostume, with 1000 in the index position and the panel's own name last, which
		// makes CostumeListControl fill the derby result texts.
		derbyResultPanel.name = "1000/"+curCharacter+"/"+derbyCharacterNum[lineNum]+"/"+derbyCharacterSkillRank[lineNum]+"/CostumeDerby_ResultPanel";
		derbyResultPanel.GetComponent<CostumeListControl>().CostumeInfoSetting();
		
		for(int i = 0; i < 3; i++)
		{
			derbyCharacter[i].GetComponent<DerbyCharacterControl>().EndDerby();
			// The impact panels are put back at x 330 so the next derby starts from the same
			// place.
			derbyImpactPanel[i].transform.position = new Vector3(330, derbyImpactPanel[i].transform.position.y, derbyImpactPanel[i].transform.position.z);
		}
		
		// A style under 6 counts as normal and anything else counts as rare. Each character has
		// first-time fames plus one at 3 normal costumes or 2 rare ones.
		if(curCharacter == 0)
		{
			if(derbyCharacterNum[lineNum] < 6)
			{
				accrueSheepNormalCostumeCount++;
				PlayerPrefs.SetInt("FameSheepNormalCostumeCount", accrueSheepNormalCostumeCount);
				
				if(PlayerPrefs.GetInt("FameStatus37") == 0)
				{
					PlayerPrefs.SetInt("FameStatus37", 1);
					fameManager.FameListInfoChange(37);
				}
				
				if(accrueSheepNormalCostumeCount >= 3 && PlayerPrefs.GetInt("FameStatus39") == 0)
				{
					PlayerPrefs.SetInt("FameStatus39", 1);
					fameManager.FameListInfoChange(39);
				}
			}
			else
			{
				accrueSheepRareCostumeCount++;
				PlayerPrefs.SetInt("FameSheepRareCostumeCount", accrueSheepRareCostumeCount);
				
				if(PlayerPrefs.GetInt("FameStatus38") == 0)
				{
					PlayerPrefs.SetInt("FameStatus38", 1);
					fameManager.FameListInfoChange(38);
				}
				
				if(accrueSheepRareCostumeCount >= 2 && PlayerPrefs.GetInt("FameStatus40") == 0)
				{
					PlayerPrefs.SetInt("FameStatus40", 1);
					fameManager.FameListInfoChange(40);
				}
			}
		}
		
		if(curCharacter == 1)
		{
			if(derbyCharacterNum[lineNum] < 6)
			{
				accruePonyNormalCostumeCount++;
				PlayerPrefs.SetInt("FamePonyNormalCostumeCount", accruePonyNormalCostumeCount);
				
				if(PlayerPrefs.GetInt("FameStatus41") == 0)
				{
					PlayerPrefs.SetInt("FameStatus41", 1);
					fameManager.FameListInfoChange(41);
				}
				
				if(accruePonyNormalCostumeCount >= 3 && PlayerPrefs.GetInt("FameStatus43") == 0)
				{
					PlayerPrefs.SetInt("FameStatus43", 1);
					fameManager.FameListInfoChange(43);
				}
			}
			else
			{
				accruePonyRareCostumeCount++;
				PlayerPrefs.SetInt("FamePonyRareCostumeCount", accruePonyRareCostumeCount);
				
				if(PlayerPrefs.GetInt("FameStatus42") == 0)
				{
					PlayerPrefs.SetInt("FameStatus42", 1);
					fameManager.FameListInfoChange(42);
				}
				
				if(accruePonyRareCostumeCount >= 2 && PlayerPrefs.GetInt("FameStatus44") == 0)
				{
					PlayerPrefs.SetInt("FameStatus44", 1);
					fameManager.FameListInfoChange(44);
				}
			}
		}
		
		if(curCharacter == 2)
		{
			if(derbyCharacterNum[lineNum] < 6)
			{
				accruePigNormalCostumeCount++;
				PlayerPrefs.SetInt("FamePigNormalCostumeCount", accruePigNormalCostumeCount);
				
				if(PlayerPrefs.GetInt("FameStatus45") == 0)
				{
					PlayerPrefs.SetInt("FameStatus45", 1);
					fameManager.FameListInfoChange(45);
				}
				
				if(accruePigNormalCostumeCount >= 3 && PlayerPrefs.GetInt("FameStatus47") == 0)
				{
					PlayerPrefs.SetInt("FameStatus47", 1);
					fameManager.FameListInfoChange(47);
				}
			}
			else
			{
				accruePigRareCostumeCount++;
				PlayerPrefs.SetInt("FamePigRareCostumeCount", accruePigRareCostumeCount);
				
				if(PlayerPrefs.GetInt("FameStatus46") == 0)
				{
					PlayerPrefs.SetInt("FameStatus46", 1);
					fameManager.FameListInfoChange(46);
				}
				
				if(accruePigRareCostumeCount >= 2 && PlayerPrefs.GetInt("FameStatus48") == 0)
				{
					PlayerPrefs.SetInt("FameStatus48", 1);
					fameManager.FameListInfoChange(48);
				}
			}
		}
		
		if(curCharacter == 3)
		{
			if(derbyCharacterNum[lineNum] < 6)
			{
				accrueCowNormalCostumeCount++;
				PlayerPrefs.SetInt("FameCowNormalCostumeCount", accrueCowNormalCostumeCount);
				
				if(PlayerPrefs.GetInt("FameStatus49") == 0)
				{
					PlayerPrefs.SetInt("FameStatus49", 1);
					fameManager.FameListInfoChange(49);
				}
				
				if(accrueCowNormalCostumeCount >= 3 && PlayerPrefs.GetInt("FameStatus51") == 0)
				{
					PlayerPrefs.SetInt("FameStatus51", 1);
					fameManager.FameListInfoChange(51);
				}
			}
			else
			{
				accrueCowRareCostumeCount++;
				PlayerPrefs.SetInt("FameCowRareCostumeCount", accrueCowRareCostumeCount);
				
				if(PlayerPrefs.GetInt("FameStatus50") == 0)
				{
					PlayerPrefs.SetInt("FameStatus50", 1);
					fameManager.FameListInfoChange(50);
				}
				
				if(accrueCowRareCostumeCount >= 2 && PlayerPrefs.GetInt("FameStatus52") == 0)
				{
					PlayerPrefs.SetInt("FameStatus52", 1);
					fameManager.FameListInfoChange(52);
				}
			}
		}
		

		costumeExistStatus = false;
		costumeComposeStatus = false;
		
		if(haveCostumeAmount != 0)
		{
			int costumeKind				= 0;
			float costumeSkillLevel		= 0.0f;
			float derbyCostumeSkill		= 0.0f;
			
			for(int i = 0; i < haveCostumeAmount; i++)
			{
				costumeKind			= PlayerPrefs.GetInt("HaveCostumeSkill"+curCharacter+""+i);
				// Each owned entry with the same style number is merged. Normal styles cap at 9.0
				// and rare ones at 15.0.
				if(costumeKind == derbyCharacterNum[lineNum])
				{
					costumeSkillLevel	= PlayerPrefs.GetFloat("HaveCostumeSkillAmount"+curCharacter+""+i);
					derbyCostumeSkill	= derbyCharacterSkillAmount[lineNum];
					if(costumeKind < 100)
					{
						if(costumeSkillLevel < 9.0f && derbyCostumeSkill < 9.0f)
						{
							costumeExistStatus = true;
							costumeComposeStatus = true;
							StartCoroutine(CostumeComposeProcess(false));
							// The higher of the two values gets a random bonus scaled by the other
							// value. Example: owned 5.0 and derby 3.0 gives 5.0 plus 0.01 to 0.3,
							// so about 5.2, clamped to the cap.
							if(costumeSkillLevel >= derbyCostumeSkill)
							{
								costumeSkillLevel += Random.Range(0.01f, derbyCostumeSkill/10.0f);
								if(costumeSkillLevel >= 9.0f)
								{
									costumeSkillLevel = 9.0f;
								}
								PlayerPrefs.SetFloat("HaveCostumeSkillAmount"+curCharacter+""+i, costumeSkillLevel);
							}
							else
							{
								derbyCostumeSkill += Random.Range(0.1f, costumeSkillLevel/10.0f);
								if(derbyCostumeSkill >= 9.0f)
								{
									derbyCostumeSkill = 9.0f;
								}
								PlayerPrefs.SetFloat("HaveCostumeSkillAmount"+curCharacter+""+i, derbyCostumeSkill);
							}
						}
						else if(costumeSkillLevel >= 9.0f)
						{
							costumeExistStatus = true;
							PlayerPrefs.SetFloat("HaveCostumeSkillAmount"+curCharacter+""+i, costumeSkillLevel);
						}
						else if(derbyCostumeSkill >= 9.0f)
						{
							costumeExistStatus = true;
							PlayerPrefs.SetFloat("HaveCostumeSkillAmount"+curCharacter+""+i, derbyCostumeSkill);
						}
					}
					else
					{
						if(costumeSkillLevel < 15.0f && derbyCostumeSkill < 15.0f)
						{
							costumeExistStatus = true;
							costumeComposeStatus = true;
							StartCoroutine(CostumeComposeProcess(true));
							if(costumeSkillLevel >= derbyCostumeSkill)
							{
								costumeSkillLevel += Random.Range(0.01f, derbyCostumeSkill/10.0f);
								if(costumeSkillLevel >= 15.0f)
								{
									costumeSkillLevel = 15.0f;
								}
								PlayerPrefs.SetFloat("HaveCostumeSkillAmount"+curCharacter+""+i, costumeSkillLevel);
							}
							else
							{
								derbyCostumeSkill += Random.Range(0.1f, costumeSkillLevel/10.0f);
								if(derbyCostumeSkill >= 15.0f)
								{
									derbyCostumeSkill = 15.0f;
								}
								PlayerPrefs.SetFloat("HaveCostumeSkillAmount"+curCharacter+""+i, derbyCostumeSkill);
							}
						}
						else if(costumeSkillLevel >= 15.0f)
						{
							costumeExistStatus = true;
							PlayerPrefs.SetFloat("HaveCostumeSkillAmount"+curCharacter+""+i, costumeSkillLevel);
						}
						else if(derbyCostumeSkill >= 15.0f)
						{
							costumeExistStatus = true;
							PlayerPrefs.SetFloat("HaveCostumeSkillAmount"+curCharacter+""+i, derbyCostumeSkill);
						}
					}
				}
			}
			// All list items are destroyed here and rebuilt by SettingCostume below, which picks
			// up the merged amounts.
			for(int i = 0; i < haveCostumeAmount; i++)
			{
				Destroy(shopCostumeItem[i]);
			}
		}
		
		// No match found: the result is appended as a new, unused costume at the next index with
		// the rolled style and skill amount.
		if(!costumeExistStatus)
		{
			derbyResultTxt[0].SetActive(true);
			derbyResultTxt[1].SetActive(false);
			
			haveCostumeAmount++;
			PlayerPrefs.SetInt("HaveCostumeAmount"+curCharacter, haveCostumeAmount);
			
			PlayerPrefs.SetInt("HaveCostumeSkill"+curCharacter+""+(haveCostumeAmount-1), derbyCharacterNum[lineNum]);
			
			PlayerPrefs.SetFloat("HaveCostumeSkillAmount"+curCharacter+""+(haveCostumeAmount-1), derbyCharacterSkillAmount[lineNum]);
			
			PlayerPrefs.SetInt("CostumeStatus"+curCharacter+""+(haveCostumeAmount-1), 0);
		}
		
		SettingCostume();
	}
	
	/// <summary>
	/// Bursts the effect at the winning Piyo, flies it to the centre while scaling it up, then
	/// brings in the popup whose name CostumeDerbyResult just set, followed by the victory effect.
	/// </summary>
	IEnumerator CostumeDerbyResultProcess(int costumeNum)
	{
		Instantiate(derbyEndEffect, new Vector3(derbyPiyo[costumeNum].transform.position.x, derbyPiyo[costumeNum].transform.position.y, -510.0f), Quaternion.identity);
		derbyPiyo[costumeNum].animation.Stop();
		
		iTween.ScaleTo(derbyPiyo[costumeNum], iTween.Hash("scale", new Vector3(6.0f, 6.0f, 6.0f), "time", 0.3f, "easeType", "linear"));
		iTween.MoveTo(derbyPiyo[costumeNum], iTween.Hash("position", new Vector3(0f, 0f, -600f), "time", 0.3f, "easeType", "linear"));
		
		yield return new WaitForSeconds(0.15f);

		cashPopupManager.BringIn(derbyResultPanel.name);
		yield return new WaitForSeconds(0.1f);
		Instantiate(derbyVictoryEffect);

	}
	
	/// <summary>
	/// Plays the merge: it picks the normal or rare images and, after 1.5 s, spins the compose
	/// image down to nothing and plays Shining on the result. After 2.5 s in total it swaps the
	/// result texts, clears costumeComposeStatus and shows the close button.
	/// </summary>
	IEnumerator CostumeComposeProcess(bool rareStatus)
	{
		
		if(!rareStatus)
		{
			derbyResultImg = derbyResultImgNormal;
			derbyComposeImg = derbyComposeImgNormal;
		}
		else
		{
			derbyResultImg = derbyResultImgRare;
			derbyComposeImg = derbyComposeImgRare;
		}
		derbyComposeEffect.gameObject.SetActive(false);
		
		derbyResultTxt[0].SetActive(true);
		derbyResultTxt[1].SetActive(false);
			
		derbyCloseBT.SetActive(false);
		
		yield return new WaitForSeconds(1.5f);
		
		derbyComposeImg.transform.localScale = new Vector3(5.0f, 5.0f, 5.0f);
		derbyComposeImg.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		derbyComposeEffect.gameObject.SetActive(true);
		derbyComposeEffect.startSize = 120f; 

		iTween.ScaleTo(derbyComposeImg, iTween.Hash("scale", new Vector3(0.0f, 0.0f, 0.0f), "time", 0.5f, "easeType", "linear"));
		iTween.RotateBy(derbyComposeImg, iTween.Hash("z", -1.0, "time", 0.5f, "easeType", "linear", "loopType", "loop"));
		
		yield return new WaitForSeconds(0.5f);
		
		derbyResultImg.animation.Play("Shining");
		
		derbyComposeEffect.startSize = 200f;
		
		yield return new WaitForSeconds(0.5f);
		
		derbyResultTxt[0].SetActive(false);
		derbyResultTxt[1].SetActive(true);
			
		derbyComposeEffect.startSize = 0f;
		
		costumeComposeStatus = false;
		
		derbyCloseBT.SetActive(true);
	}
	
	/// <summary>
	/// Ignored while the merge animation runs. Otherwise it hides the derby panel by moving it up
	/// to y 1000, shows the shop again and returns to the main music.
	/// </summary>
	public void CostumeDerbyConfirm()
	{
		if(costumeComposeStatus)
		{
			return;
		}
		soundManager.PlayMainSE(0);
		dressShop_DerbyPanel.SetActive(false);
		dressShop_DerbyPanel.transform.position = new Vector3(0f, 1000f, -500f);
		shopPanel.SetActive(true);
		
		audio.clip = mainBGM;
		audio.Play();
		
	}
	
	
	
	/// <summary>
	/// Makes costumeNum the worn costume. It clears every in-use flag of this character, marks the
	/// chosen one, saves its style, rebuilds the shop model and buttons, and tells the field
	/// character to change.
	/// </summary>
	public void CostumeUse(int costumeNum)
	{
		soundManager.PlayMainSE(0);
		for(int i = 0; i < haveCostumeAmount; i++)
		{
			if(costumeStatus[i] == 1)
			{
				PlayerPrefs.SetInt("CostumeStatus"+curCharacter+""+i, 0);
			}
		}
		
		PlayerPrefs.SetInt("CostumeStatus"+curCharacter+""+costumeNum, 1);
		
		//Use new Costume.
		int styleNum = PlayerPrefs.GetInt("HaveCostumeSkill"+curCharacter+""+costumeNum);
		PlayerPrefs.SetInt("CostumeStyle"+curCharacter, styleNum);
		
		//Save use costume skill level.
		PlayerPrefs.SetInt("CostumeUseSkill"+curCharacter, costumeNum+1);
		
		CharacterCostume(styleNum);
		CostumeBTSetting();
		
		mainCharacterControl[curCharacter].CostumeChange();
	}
	
	/// <summary>
	/// Takes off the costume: style 0 and a use-skill of 0 are stored, and the shop and field
	/// models are rebuilt.
	/// </summary>
	public void CostumeClear(int costumeNum)
	{
		soundManager.PlayMainSE(0);
		PlayerPrefs.SetInt("CostumeStatus"+curCharacter+""+costumeNum, 0);
		PlayerPrefs.SetInt("CostumeStyle"+curCharacter, 0);
		
		//Clear costume skill level.
		PlayerPrefs.SetInt("CostumeUseSkill"+curCharacter, 0);
		
		CharacterCostume(0);
		CostumeBTSetting();
		
		mainCharacterControl[curCharacter].CostumeChange();
	}
	
	/// <summary>
	/// The page number changes at once. The right arrow is hidden during the 0.2 s slide, and
	/// CostumeBTSetting then sets both arrows for the new page.
	/// </summary>
	public void NextCostume()
	{
		soundManager.PlayMainSE(0);
		curCostumePage++;
		
		StartCoroutine(NextCostumePage());
	}
	
	IEnumerator NextCostumePage()
	{
		costumeRightBT.SetActive(false);
		
		iTween.MoveBy(costumeCollection[curCharacter], iTween.Hash("x", -440, "time", 0.2f, "easeType", "linear"));
		yield return new WaitForSeconds(0.2f);
		CostumeBTSetting();
	}
	
	/// <summary>
	/// Mirror of NextCostume: decrements the page and slides the collection 440 to the right.
	/// </summary>
	public void PrevCostume()
	{
		soundManager.PlayMainSE(0);
		curCostumePage--;
		StartCoroutine(PrevCostumePage());
	}
	
	IEnumerator PrevCostumePage()
	{
		costumeLeftBT.SetActive(false);
	
		iTween.MoveBy(costumeCollection[curCharacter], iTween.Hash("x", 440, "time", 0.2f, "easeType", "linear"));
		yield return new WaitForSeconds(0.2f);
		CostumeBTSetting();
	}
	//costume end.
	void SettingShopCharacter()
	{
		shopCharacterStyleNum = new int[4];
		
		shopCharacterStyleNum[0] = PlayerPrefs.GetInt("CostumeStyle0");
		shopCharacterStyleNum[1] = PlayerPrefs.GetInt("CostumeStyle1");
		shopCharacterStyleNum[2] = PlayerPrefs.GetInt("CostumeStyle2");
		shopCharacterStyleNum[3] = PlayerPrefs.GetInt("CostumeStyle3");
		
		for(int i = 0; i < 4; i++)
		{
			shopCharacter[i] 							= Instantiate(characterManager.character[i].style[shopCharacterStyleNum[i]].styleCharacter) as GameObject;
			shopCharacter[i].layer 						= 8;
			shopCharacter[i].transform.parent 			= shopCharacterParent[i].transform;
			shopCharacter[i].transform.position 		= new Vector3(0f, 992f, -200f);
			shopCharacter[i].transform.localScale		= new Vector3(20f, 20f, 60f);	
			
			if(i != 0)
			{
				shopCharacterParent[i].SetActive(false);
			}
			
		}
	}
	
	/// <summary>
	/// Sets FameStatus31 to 34 when the matching character reaches level 31 and FameStatus35 when
	/// all four do. It then fills the level, price and skill texts for curCharacter.
	/// </summary>
	void CharacterLevelSetting()
	{
		if(PlayerPrefs.GetInt("CharacterLevel0") == 31 && PlayerPrefs.GetInt("FameStatus31") == 0)
		{
			PlayerPrefs.SetInt("FameStatus31", 1);
		}
		
		if(PlayerPrefs.GetInt("CharacterLevel1") == 31 && PlayerPrefs.GetInt("FameStatus32") == 0)
		{
			PlayerPrefs.SetInt("FameStatus32", 1);
		}
			
		if(PlayerPrefs.GetInt("CharacterLevel2") == 31 && PlayerPrefs.GetInt("FameStatus33") == 0)
		{
			PlayerPrefs.SetInt("FameStatus33", 1);
		}
			
		if(PlayerPrefs.GetInt("CharacterLevel3") == 31 && PlayerPrefs.GetInt("FameStatus34") == 0)
		{
			PlayerPrefs.SetInt("FameStatus34", 1);
		}
			
			
		if(PlayerPrefs.GetInt("CharacterLevel0") == 31 && PlayerPrefs.GetInt("CharacterLevel1") == 31 && PlayerPrefs.GetInt("CharacterLevel2") == 31 && PlayerPrefs.GetInt("CharacterLevel3") == 31 && PlayerPrefs.GetInt("FameStatus35") == 0)
		{
			PlayerPrefs.SetInt("FameStatus35", 1);
		}
			
		characterNameInfo.text = textManager.characterName[curCharacter];
		
		characterLevel = PlayerPrefs.GetInt("CharacterLevel"+curCharacter);
		
		// An unset level reads as 0 and is stored as 1. That keeps the level-1 index used below
		// from going negative.
		if(characterLevel == 0)
		{
			characterLevel = 1;
			PlayerPrefs.SetInt("CharacterLevel"+curCharacter, 1);
		}
		
		// Level 31 is the maximum. The level-up button is hidden, and the price is left unchanged.
		if(characterLevel == 31)
		{
			characterLevelTxt.Text = "LV.MAX";
			characterLvUpBT.SetActive(false);
		}
		else
		{
			characterLevelTxt.Text = "LV."+characterLevel.ToString();
			
			characterLvUpPrice = characterLevel * 100;
			characterLvUpPriceTxt.Text = characterLvUpPrice.ToString();
		}
		
		characterNormalSkillTxt.text = textManager.characterSkillInfo[4];
		// The normal skill grows 4% per level above 1. Example: level 5 gives (5-1)*4 = 16%.
		characterNormalSkillAmount = (characterLevel-1) * 4.0f;
		
		characterNormalSkillAmountTxt.renderer.material.color = new Color(0.6f, 1.0f, 0.0f, 1.0f);
		characterNormalSkillAmountTxt.text = characterNormalSkillAmount.ToString()+"%";
		
		characterSpecialSkillTxt.text = textManager.characterSkillInfo[curCharacter];
		characterSpecialSkillAmountTxt.renderer.material.color = new Color(0.6f, 1.0f, 0.0f, 1.0f);
		// characterSkillAmount is indexed from 0 for level 1, so it needs at least 31 entries per
		// character.
		characterSpecialSkillAmountTxt.text = levelManager.characterSkill[curCharacter].characterSkillAmount[characterLevel-1].ToString()+"%";
		
	}
	
	public void CharacterLevelUPCheck()
	{
		soundManager.PlayMainSE(0);
		
		if(characterLevel >= 31)
		{
			return;
		}
		
		// info1 is the skill gain of the next level: the entry for the next level minus the entry
		// for the current level. The popup shows it with the new level number.
		float info1 = levelManager.characterSkill[curCharacter].characterSkillAmount[characterLevel] - levelManager.characterSkill[curCharacter].characterSkillAmount[characterLevel-1];
		
		lvPanelControl.ResultInfo(curCharacter, characterLevel+1, info1);
		
		popupManager.BringIn("LevelUP_Check_Popup");
		
	}
	
	/// <summary>
	/// Charges the price computed by CharacterLevelSetting, raises and saves the level, and redraws
	/// the texts before showing the confirm popup.
	/// </summary>
	public void CharacterLevelUP()
	{
		soundManager.PlayMainSE(0);
		if(coin >= characterLvUpPrice)
		{
			coin -= characterLvUpPrice;
			PlayerPrefs.SetInt("Coin", coin);
			characterLevel++;
			PlayerPrefs.SetInt("CharacterLevel"+curCharacter, characterLevel);
			CharacterLevelSetting();
			popupManager.BringIn("LevelUP_Confirm_Popup");
		}
		else
		{
			cashPopupManager.BringIn("Warning_Coin_Popup");
		}
	}
	
	/// <summary>
	/// Stores the selection and shows the CharacterSelectedTag only on the chosen field character.
	/// It then refreshes the shop buttons. It does nothing once the game is starting.
	/// </summary>
	void CharacterSelected(int selectCharacterNum)
	{
		if(startStatus)
		{
			return;
		}
		playerCharacterNum = selectCharacterNum;
		
		PlayerPrefs.SetInt("PlayerCharacter", selectCharacterNum);
		
		for(int i = 0; i < 4; i++)
		{
			if(selectCharacterNum == i)
			{
				fieldCharacter[i].transform.FindChild("CharacterSelectedTag").gameObject.SetActive(true);
				fieldCharacterSelectedTag = fieldCharacter[i].transform.FindChild("CharacterSelectedTag").gameObject;
				mainCharacterControl[i].CharacterSelect();
			}
			else
			{
				fieldCharacter[i].transform.FindChild("CharacterSelectedTag").gameObject.SetActive(false);
			}
		}
		
		CheckShopCharacterSelected();
	}
	
	/// <summary>
	/// Three shop states: not owned shows the buy button; owned but not selected shows the select
	/// button; owned and selected shows the tag, with a punch animation, and the level-up button.
	/// </summary>
	void CheckShopCharacterSelected()
	{
		int checkCharacter = PlayerPrefs.GetInt("PlayerCharacter");
		
		if(CharacterBuyStatus[curCharacter] == 1)
		{
			characterBuyBT.SetActive(false);
			if(checkCharacter == curCharacter)
			{
				shopCharacterSelectedTag.SetActive(true);
				
				iTween.PunchScale(shopCharacterSelectedTag, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0.5f), "time", 0.5f));

				characterSelectBT.SetActive(false);
				characterLvUpBT.SetActive(true);
			}
			else
			{
				shopCharacterSelectedTag.SetActive(false);
				
				
				characterSelectBT.SetActive(true);
				characterLvUpBT.SetActive(false);
			}
		}
		else
		{
			characterBuyBT.SetActive(true);
			shopCharacterSelectedTag.SetActive(false);
			
			characterSelectBT.SetActive(false);
			characterLvUpBT.SetActive(false);
		}
		CharacterLevelSetting();
	}
	
	/// <summary>
	/// Waits one second, shrinks obj to zero over 0.3 s, then hides it and resets its scale to 1 so
	/// it can be shown again later.
	/// </summary>
	IEnumerator ScaleAnimation(GameObject obj)
	{
		
		yield return new WaitForSeconds(1.0f);
		
		iTween.ScaleBy(obj, iTween.Hash("amount", new Vector3(0f, 0f, 0f), "time", 0.3f, "easeType", "easeInBack"));
		
		yield return new WaitForSeconds(0.3f);
		iTween.Stop();
		obj.SetActive(false);
		
		obj.transform.localScale = new Vector3(1f, 1f, 1f);

	}
	
	/// <summary>
	/// Cross-fades the shown shop character into one of four clips. Each case sets maxTime, the
	/// time Update waits before choosing again.
	/// </summary>
	void ShopCharacterAnimation(int actionNum)
	{
		switch(actionNum)
		{
			case 0:
				maxTime = 7.88f;
				shopCharacter[curCharacter].animation.CrossFade("normal01");
				break;
			case 1:
				maxTime = 3.94f;
				shopCharacter[curCharacter].animation.CrossFade("normal02");
				break;
			case 2:
				maxTime = 2.67f;
				shopCharacter[curCharacter].animation.CrossFade("motion01");
				break;
			case 3:
				maxTime = 2.0f;
				shopCharacter[curCharacter].animation.CrossFade("motion02");
				break;
		}
	}
	
	void Update()
	{
		// The balance texts are redrawn every frame, so any code that changes clover or coin shows
		// up without an explicit refresh.
		cloverTxt.Text = clover.ToString();
		coinTxt.Text = coin.ToString();

		timer += Time.deltaTime;
		
		if(timer >= maxTime)
		{
			 timer = 0.0f;
			 
			 // Random.Range(0, 4) picks 0 to 3. A repeat of the last clip moves down one, or up to
			 // 1 from 0. Example: previous 2 and rolled 2 gives 1.
			 int act = Random.Range(0, 4);
			 if(act == prevAction)
			 {
			 	if(act != 0)
				{
				 	act--;	 
				}
				else
				{
					act++;
				}
			}
			 prevAction = act;
			 
			 ShopCharacterAnimation(act);
		}
		
		// Escape or Home freezes time and moves the exit panel onto the screen. ContinueGame
		// undoes both.
		if(Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Home))
		{
			Time.timeScale = 0.0f;
			exitPanel.transform.position = new Vector3(0f, 0f, -950f);
		}
	}
	
	//buy clover
	public void CloverBuyPanel()
	{
		soundManager.PlayMainSE(0);
		popupManager.BringIn("CloverCash_Buy_Panel");
	}
	
	/// <summary>
	/// Adds addAmount clovers and saves them, with no checks. This is the single place in the
	/// document where clovers are bought rather than earned.
	/// </summary>
	public void CloverBuyProcess(int addAmount)
	{
		
		clover += addAmount;
		PlayerPrefs.SetInt("Clover", clover);
		
	}
	
	
	//buy coin
	public void CoinBuyPanel()
	{
		soundManager.PlayMainSE(0);
		popupManager.BringIn("Coin_Buy_Panel");
	}
	
	/// <summary>
	/// Maps a pack index to its clover price and coin amount. Example: pack 2 costs 10 clovers for
	/// 5000 coins. An index outside 0 to 5 keeps the previous pack's values.
	/// </summary>
	public void CoinCashBuy(int priceNum)
	{
		soundManager.PlayMainSE(0);
		curBuyCoinNum = priceNum;
		switch (priceNum)
		{
			case 0:
				priceCloverAmount	= 2;
				buyCoinAmount		= 1000;
				break;
			case 1:
				priceCloverAmount	= 5;
				buyCoinAmount		= 2000;
				break;
			case 2:
				priceCloverAmount	= 10;
				buyCoinAmount		= 5000;
				break;
			case 3:
				priceCloverAmount	= 18;
				buyCoinAmount		= 10000;
				break;
			case 4:
				priceCloverAmount	= 30;
				buyCoinAmount		= 20000;
				break;
			case 5:
				priceCloverAmount	= 45;
				buyCoinAmount		= 30000;
				break;
			
			
		}
		
		cashPopupManager.BringIn("CoinBuy_Check_Popup");	
	}
	
	/// <summary>
	/// Spends the clovers and adds the coins only if the balance covers the price. Otherwise the
	/// clover warning opens.
	/// </summary>
	public void CoinCashBuyCheck()
	{
		soundManager.PlayMainSE(0);
		if(clover >= priceCloverAmount)
		{
			clover -= priceCloverAmount;
			coin += buyCoinAmount;
			PlayerPrefs.SetInt("Clover", clover);
			PlayerPrefs.SetInt("Coin", coin);
			cashPopupManager.BringIn("CoinBuy_Confirm_Popup");
		}
		else
		{
			cashPopupManager.BringIn("Warning_Clover_Popup");
		}
	}
	
	
	//Character Buy
	
	public void CharacterBuyPopup()
	{
		soundManager.PlayMainSE(0);
		popupManager.BringIn("CharacterBuy_Popup");
	}
	
	/// <summary>
	/// A character costs 20 clovers. There is no case 0 because the sheep is owned from the first
	/// run.
	/// </summary>
	public void CharacterBuy()
	{
		soundManager.PlayMainSE(0);
		
		if(20 <= clover)
		{
			clover -= 20;
			PlayerPrefs.SetInt("Clover", clover);
		
		
			switch(curCharacter)
			{
				case 1:
					PlayerPrefs.SetInt("PonyStatus", 1);
				break;
			
				case 2:
					PlayerPrefs.SetInt("PigStatus", 1);
				break;
			
				case 3:
					PlayerPrefs.SetInt("CowStatus", 1);
				break;
			}
		
			// The owned array is reloaded from the keys so CheckShopCharacterSelected sees the
			// purchase, and the field character is then shown.
			CharacterBuyStatus[0] = PlayerPrefs.GetInt("SheepStatus");
			CharacterBuyStatus[1] = PlayerPrefs.GetInt("PonyStatus");
			CharacterBuyStatus[2] = PlayerPrefs.GetInt("PigStatus");
			CharacterBuyStatus[3] = PlayerPrefs.GetInt("CowStatus");

			CheckShopCharacterSelected();
		
			popupManager.BringIn("CharacterBuy_Confirm_Popup");
			
			fieldCharacter[curCharacter].gameObject.SetActive(true);
		}
		else
		{
			cashPopupManager.BringIn("Warning_Clover_Popup");
		}

	}
	
	//Character Change
	
	public void CharacterSelectBTPressed()
	{
		soundManager.PlayMainSE(0);
		playerCharacterNum = curCharacter;
		PlayerPrefs.SetInt("PlayerCharacter", playerCharacterNum);
		
		CheckShopCharacterSelected();
		CharacterSelected(playerCharacterNum);
	}
	
	/// <summary>
	/// Steps to the next character, wrapping from 3 to 0. It swaps the visible shop model,
	/// refreshes the buttons and rebuilds the costume list for the new character.
	/// </summary>
	public void NextCharacter()
	{
		soundManager.PlayMainSE(0);
		shopCharacterParent[curCharacter].SetActive(false);
		prevCharacter = curCharacter;
		
		if(curCharacter != 3)
		{
			curCharacter++;
		}
		else
		{
			curCharacter = 0;
		}
		
		shopCharacterParent[curCharacter].SetActive(true);
		CheckShopCharacterSelected();
		
		curCostumePage = 0;
		ResetCostume();
	}
	
	/// <summary>
	/// Steps to the previous character, wrapping from 0 to 3. Otherwise it behaves like
	/// NextCharacter.
	/// </summary>
	public void PrevCharacter()
	{
		soundManager.PlayMainSE(0);
		shopCharacterParent[curCharacter].SetActive(false);
		prevCharacter = curCharacter;
		
		if(curCharacter != 0)
		{
			curCharacter--;
		}
		else
		{
			curCharacter = 3;
		}
		
		shopCharacterParent[curCharacter].SetActive(true);
		CheckShopCharacterSelected();
		
		curCostumePage = 0;
		ResetCostume();
	}
	
	/// <summary>
	/// Runs once. It drops the menu, hides the field tag, starts the chosen character's play
	/// animation, stores a random background number from 0 to 3 for the next scene and begins
	/// loading.
	/// </summary>
	public void StartGame()
	{
		
		if(startStatus)
		{
			return;
		}
		
		startStatus = true;
		soundManager.PlayMainSE(0);
		
		iTween.MoveBy(mainMenu , iTween.Hash("y" , -150 , "time" , 0.5f , "easeType" , "easeInOutBack"));
		fieldCharacterSelectedTag.SetActive(false);

		mainCharacterControl[playerCharacterNum].StartPlay();
		
		int bgNumber = Random.Range(0, 4);
		PlayerPrefs.SetInt("BGNumber", bgNumber);
		
		StartCoroutine(LoadScene());
		
	
	}
	
	/// <summary>
	/// Waits 2 s in total, places the loading screen in front, and after another 0.5 s starts
	/// loading the GamePlay scene asynchronously.
	/// </summary>
	IEnumerator LoadScene()
	{
		yield return new WaitForSeconds(1.5f);

		yield return new WaitForSeconds(0.5f);
		
		Instantiate(loading, new Vector3(0, 0, -900), Quaternion.identity);
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevelAsync("GamePlay");
	}
	
	/// <summary>
	/// Shows only panel panelNum of the three. Panels 0 and 1 keep the character panel visible, and
	/// panel 2 hides it and refreshes the Piyo state.
	/// </summary>
	public void ShopMenuPanel(int panelNum)
	{
		soundManager.PlayMainSE(0);
		for(int i = 0; i < 3; i++)
		{
			if(i == panelNum)
			{
				shopMenuPanel[i].SetActive(true);
			}
			else
			{
				shopMenuPanel[i].SetActive(false);
			}
			
			if(panelNum == 2)
			{
				PiyoSetting();
			}
			
			if(panelNum <= 1)
			{
				shopMenuCharacterPanel.SetActive(true);
			}
			else
			{
				shopMenuCharacterPanel.SetActive(false);
			}
		}
	}
	
	//Option Panel.
	
	public void ExitGame()
	{
		soundManager.PlayMainSE(0);
		Application.Quit();
	}
	/// <summary>
	/// Restores time and moves the exit panel back off screen to x 600.
	/// </summary>
	public void ContinueGame()
	{
		soundManager.PlayMainSE(0);
		Time.timeScale = 1.0f;
		exitPanel.transform.position = new Vector3(600f, 0f, -950f);
	}
	
	/// <summary>
	/// The option panel and the buy-panel openers below do nothing once StartGame has set
	/// startStatus.
	/// </summary>
	public void OptionPanel()
	{
		if(startStatus)
		{
			return;
		}
		
		soundManager.PlayMainSE(0);
		panelManager.BringIn("Option_Panel");
	}
	
	public void CloverBuyPanelOpen()
	{
		if(startStatus)
		{
			return;
		}
		soundManager.PlayMainSE(0);
		popupManager.BringIn("CloverCash_Buy_Panel");
	}

	public void CoinBuyPanelOpen()
	{
		if(startStatus)
		{
			return;
		}
		soundManager.PlayMainSE(0);
		popupManager.BringIn("Coin_Buy_Panel");
	}
}
