using UnityEngine;

/// <summary>
/// Keeps lifetime pickup totals in PlayerPrefs, unlocks numbered fame entries when totals pass
/// thresholds, and fills the scroll list. Each entry's status is 0 while locked, 1 while cleared
/// but not yet acknowledged, and any other nonzero value once acknowledged.
/// </summary>
public class FameManager : MonoBehaviour {

	public MainManager mainManager;

	public UIScrollList Fame_ScrollList;
	public GameObject Fame_ListItem;
	public FameListControl[] fameListControl;		//FameList 노드 배열
	/// <summary>
	/// One slot per entry, indexed by fame number. It is filled from the "FameStatus" + i keys.
	/// </summary>
	public int[] fameStatus;				//FameList ClearStatuse 배열
	public int[] fameConditionCount;		//FameList 노드 조건
	/// <summary>
	/// This is the number of entries whose status is exactly 1. The NEW tag is shown while it is
	/// nonzero.
	/// </summary>
	public int newFameCount;				//NEW 수
	public GameObject newFameTag;			//NEW 태그

	/// <summary>
	/// This is the number of entries whose status is nonzero, so it includes both new and
	/// acknowledged entries.
	/// </summary>
	public int fameSucessNum;				//클리어 수
	public SpriteText fameSucessNumTxt;		

	public int accrueCoinCount;				//획득 코인
	public int accruePiyoUseCount;			//삐요링
	public int accrueUFOCount;				//UFO
	public int accrueBalloonCount;			//풍선
	public int accrueCondorCount;			//콘도르
	public int accrueCloudCount;			//구름
	public int accrueFlowerCount;			//꽃잎
	public int accrueGrayWingCount;			//회색날개
	public int accrueBluePoisonCount;		//파란독
	public int accrueRedPoisonCount;		//빨간독
	public int accrueBlackPoisonCount;		//검은독
	public int accrueLeafCount;				//나뭇잎
	public int accrueMeteorCount;			//유성
	public int accrueGoldWingCount;			//황금날개
	public int accrueFeverCount;			//피버모드
	public int accrueLightningCount;		//전격모드
	public int accrueThunderCount;			//벼락모드

	/// <summary>
	/// Unset PlayerPrefs keys read as 0, so a first launch starts every total at zero.
	/// </summary>
	void Start()
	{
		accrueCoinCount = PlayerPrefs.GetInt("FameCoinCount");		//획득 코인 수
		accrueUFOCount = PlayerPrefs.GetInt("FameUFOCount");		//UFO획득 코인 수
		accrueBalloonCount = PlayerPrefs.GetInt("FameBalloonCount");//풍선획득 코인 수
		accrueCondorCount = PlayerPrefs.GetInt("FameCondorCount");	//콘도르획득 코인 수
		accrueCloudCount = PlayerPrefs.GetInt("FameCloudCount");	//구름획득 코인 수
		accrueFlowerCount = PlayerPrefs.GetInt("FameFlowerCount");	//꽃잎획득 코인 수
		accrueGrayWingCount = PlayerPrefs.GetInt("FameGrayWingCount");	//회색날개획득 코인 수
		accrueBluePoisonCount = PlayerPrefs.GetInt("FameBluePoisonCount");	//파란독획득 코인 수
		accrueRedPoisonCount = PlayerPrefs.GetInt("FameRedPoisonCount");	//빨간독획득 코인 수
		accrueBlackPoisonCount = PlayerPrefs.GetInt("FameBlackPoisonCount");//검은독획득 코인 수
		accrueLeafCount = PlayerPrefs.GetInt("FameLeafCount");		//나뭇입획득 코인 수
		accrueMeteorCount = PlayerPrefs.GetInt("FameMeteorCount");	//유성획득 코인 수
		accrueGoldWingCount = PlayerPrefs.GetInt("FameGoldWingCount");	//황금날개획득 코인 수
		accrueFeverCount = PlayerPrefs.GetInt("FameFeverCount");	//피버모드획득 코인 수
		accrueLightningCount = PlayerPrefs.GetInt("FameLightningCount");//전격모드획득 코인 수
		accrueThunderCount = PlayerPrefs.GetInt("FameThunderCount");//벼락모드획득 코인 수

		// Both counters are rebuilt from scratch by FameListSetting, which only increments them.
		// Without this reset, calling Start again would double the counts.
		fameSucessNum = 0;			//FameMange 클리어 회수 초기화
		newFameCount = 0;			//FameMange NEW 회수 초기화

		FameStatusCheck();

	}
	/// <summary>
	/// Each rule promotes a status from 0 to 1 only. An entry already at 1 or acknowledged is never
	/// reset, and running the check twice changes nothing. Each total can unlock several tiers in
	/// one pass. For example, 1200 coins clears entries 2, 3 and 4 together.
	/// </summary>
	private void FameStatusCheck()		//명예목록 클리어-비클리어 상황 체크
	{
		if( accrueCoinCount >= 100 && PlayerPrefs.GetInt("FameStatus2") == 0)	//명예목록 2번 코인 100개 획득
			PlayerPrefs.SetInt("FameStatus2", 1);
		if (accrueCoinCount >= 500 && PlayerPrefs.GetInt("FameStatus3") == 0)	//명예목록 3번 코인 500개 획득
			PlayerPrefs.SetInt("FameStatus3", 1);
		if (accrueCoinCount >= 1000 && PlayerPrefs.GetInt("FameStatus4") == 0)	//명예목록 4번 코인 1000개 획득
			PlayerPrefs.SetInt("FameStatus4", 1);
		if (accrueCoinCount >= 2000 && PlayerPrefs.GetInt("FameStatus5") == 0)	//명예목록 5번 코인 2000개 획득
			PlayerPrefs.SetInt("FameStatus5", 1);
		if (accrueCoinCount >= 3000 && PlayerPrefs.GetInt("FameStatus6") == 0)	//명예목록 6번 코인 3000개 획득
			PlayerPrefs.SetInt("FameStatus6", 1);
		if (accrueCoinCount >= 5000 && PlayerPrefs.GetInt("FameStatus7") == 0)	//명예목록 7번 코인 5000개 획득
			PlayerPrefs.SetInt("FameStatus7", 1);
		if (accrueCoinCount >= 10000 && PlayerPrefs.GetInt("FameStatus8") == 0)	//명예목록 8번 코인 10000개 획득
			PlayerPrefs.SetInt("FameStatus8", 1);
		if (accrueCoinCount >= 30000 && PlayerPrefs.GetInt("FameStatus9") == 0)	//명예목록 9번 코인 30000개 획득
			PlayerPrefs.SetInt("FameStatus9", 1);
		if (accrueCoinCount >= 50000 && PlayerPrefs.GetInt("FameStatus10") == 0)//명예목록 10번 코인 50000개 획득
			PlayerPrefs.SetInt("FameStatus10", 1);
		if (accrueCoinCount >= 100000 && PlayerPrefs.GetInt("FameStatus11") == 0)//명예목록 11번 코인 100000개 획득
			PlayerPrefs.SetInt("FameStatus11", 1);
		if (accrueUFOCount >= 10 && PlayerPrefs.GetInt("FameStatus53") == 0)	//명예목록 53번 UFO를 이용하여 코인 10개 획득
			PlayerPrefs.SetInt("FameStatus53", 1);
		if (accrueUFOCount >= 30 && PlayerPrefs.GetInt("FameStatus54") == 0)	//명예목록 54번 UFO를 이용하여 코인 30개 획득
			PlayerPrefs.SetInt("FameStatus54", 1);
		if (accrueUFOCount >= 50 && PlayerPrefs.GetInt("FameStatus55") == 0)	//명예목록 55번 UFO를 이용하여 코인 50개 획득
			PlayerPrefs.SetInt("FameStatus55", 1);
		if (accrueUFOCount >= 100 && PlayerPrefs.GetInt("FameStatus56") == 0)	//명예목록 56번 UFO를 이용하여 코인 100개 획득
			PlayerPrefs.SetInt("FameStatus56", 1);
		if (accrueBalloonCount >= 10 && PlayerPrefs.GetInt("FameStatus57") == 0)//명예목록 57번 풍선을 이용하여 코인 10개 획득
			PlayerPrefs.SetInt("FameStatus57", 1);
		if (accrueBalloonCount >= 30 && PlayerPrefs.GetInt("FameStatus58") == 0)//명예목록 58번 풍선을 이용하여 코인 30개 획득
			PlayerPrefs.SetInt("FameStatus58", 1);
		if (accrueBalloonCount >= 50 && PlayerPrefs.GetInt("FameStatus59") == 0)//명예목록 59번 풍선을 이용하여 코인 50개 획득
			PlayerPrefs.SetInt("FameStatus59", 1);
		if (accrueBalloonCount >= 100 && PlayerPrefs.GetInt("FameStatus60") == 0)//명예목록 60번 풍선을 이용하여 코인 100개 획득
			PlayerPrefs.SetInt("FameStatus60", 1);
		if (accrueCondorCount >= 10 && PlayerPrefs.GetInt("FameStatus61") == 0)	//명예목록 61번 콘도르스킬 이용하여 코인 이용 10번
			PlayerPrefs.SetInt("FameStatus61", 1);
		if (accrueCondorCount >= 30 && PlayerPrefs.GetInt("FameStatus62") == 0)	//명예목록 62번 콘도르스킬 이용하여 코인 이용 30번
			PlayerPrefs.SetInt("FameStatus62", 1);
		if (accrueCondorCount >= 50 && PlayerPrefs.GetInt("FameStatus63") == 0)	//명예목록 63번 콘도르스킬 이용하여 코인 이용 50번
			PlayerPrefs.SetInt("FameStatus63", 1);
		if (accrueCondorCount >= 100 && PlayerPrefs.GetInt("FameStatus64") == 0)//명예목록 64번 콘도르스킬 이용하여 코인 이용 100번
			PlayerPrefs.SetInt("FameStatus64", 1);
		if (accrueCloudCount >= 10 && PlayerPrefs.GetInt("FameStatus65") == 0)	//명예목록 65번 구름을 이용하여 코인 10개 획득
			PlayerPrefs.SetInt("FameStatus65", 1);
		if (accrueCloudCount >= 30 && PlayerPrefs.GetInt("FameStatus66") == 0)	//명예목록 66번 구름을 이용하여 코인 30개 획득
			PlayerPrefs.SetInt("FameStatus66", 1);
		if (accrueCloudCount >= 50 && PlayerPrefs.GetInt("FameStatus67") == 0)	//명예목록 67번 구름을 이용하여 코인 50개 획득
			PlayerPrefs.SetInt("FameStatus67", 1);
		if (accrueCloudCount >= 100 && PlayerPrefs.GetInt("FameStatus68") == 0)	//명예목록 68번 구름을 이용하여 코인 100개 획득
			PlayerPrefs.SetInt("FameStatus68", 1);
		if (accrueFlowerCount >= 30 && PlayerPrefs.GetInt("FameStatus69") == 0)	//명예목록 69번 꽃잎을 이용하여 코인 30개 획득
			PlayerPrefs.SetInt("FameStatus69", 1);
		if (accrueFlowerCount >= 50 && PlayerPrefs.GetInt("FameStatus70") == 0)	//명예목록 70번 꽃잎을 이용하여 코인 50개 획득
			PlayerPrefs.SetInt("FameStatus70", 1);
		if (accrueFlowerCount >= 100 && PlayerPrefs.GetInt("FameStatus71") == 0)//명예목록 71번 꽃잎을 이용하여 코인 100개 획득
			PlayerPrefs.SetInt("FameStatus71", 1);
		if (accrueGrayWingCount >= 30 && PlayerPrefs.GetInt("FameStatus72") == 0)//명예목록 72번 회색날개를 이용하여 코인 30개 획득
			PlayerPrefs.SetInt("FameStatus72", 1);
		if (accrueGrayWingCount >= 50 && PlayerPrefs.GetInt("FameStatus73") == 0)//명예목록 73번 회색날개를 이용하여 코인 50개 획득
			PlayerPrefs.SetInt("FameStatus73", 1);
		if (accrueGrayWingCount >= 100 && PlayerPrefs.GetInt("FameStatus74") == 0)//명예목록 74번 회색날개를 이용하여 코인 100개 획득
			PlayerPrefs.SetInt("FameStatus74", 1);
		if (accrueBluePoisonCount >= 30 && PlayerPrefs.GetInt("FameStatus75") == 0)//명예목록 75번 파란독을 이용하여 코인 30개 획득
			PlayerPrefs.SetInt("FameStatus75", 1);
		if (accrueBluePoisonCount >= 50 && PlayerPrefs.GetInt("FameStatus76") == 0)//명예목록 76번 파란독을 이용하여 코인 50개 획득
			PlayerPrefs.SetInt("FameStatus76", 1);
		if (accrueBluePoisonCount >= 100 && PlayerPrefs.GetInt("FameStatus77") == 0)//명예목록 77번 파란독을 이용하여 코인 100개 획득
			PlayerPrefs.SetInt("FameStatus77", 1);
		if (accrueRedPoisonCount >= 30 && PlayerPrefs.GetInt("FameStatus78") == 0)//명예목록 78번 빨간독을 이용하여 코인 30개 획득
			PlayerPrefs.SetInt("FameStatus78", 1);
		if (accrueRedPoisonCount >= 50 && PlayerPrefs.GetInt("FameStatus79") == 0)//명예목록 79번 빨간독을 이용하여 코인 50개 획득
			PlayerPrefs.SetInt("FameStatus79", 1);
		if (accrueRedPoisonCount >= 100 && PlayerPrefs.GetInt("FameStatus80") == 0)//명예목록 80번 빨간독을 이용하여 코인 100개 획득
			PlayerPrefs.SetInt("FameStatus80", 1);
		if (accrueBlackPoisonCount >= 30 && PlayerPrefs.GetInt("FameStatus81") == 0)//명예목록 81번 검은독을 이용하여 코인 30개 획득
			PlayerPrefs.SetInt("FameStatus81", 1);
		if (accrueBlackPoisonCount >= 50 && PlayerPrefs.GetInt("FameStatus82") == 0)//명예목록 82번 검은독을 이용하여 코인 50개 획득
			PlayerPrefs.SetInt("FameStatus82", 1);
		if (accrueBlackPoisonCount >= 100 && PlayerPrefs.GetInt("FameStatus83") == 0)//명예목록 83번 검은독을 이용하여 코인 100개 획득
			PlayerPrefs.SetInt("FameStatus83", 1);
		if (accrueLeafCount >= 100 && PlayerPrefs.GetInt("FameStatus84") == 0)	//명예목록 84번 이파리을 이용하여 코인 100개 획득
			PlayerPrefs.SetInt("FameStatus84", 1);
		if (accrueLeafCount >= 300 && PlayerPrefs.GetInt("FameStatus85") == 0)	//명예목록 85번 이파리을 이용하여 코인 300개 획득
			PlayerPrefs.SetInt("FameStatus85", 1);
		if (accrueLeafCount >= 500 && PlayerPrefs.GetInt("FameStatus86") == 0)	//명예목록 86번 이파리을 이용하여 코인 500개 획득
			PlayerPrefs.SetInt("FameStatus86", 1);
		if (accrueLeafCount >= 1000 && PlayerPrefs.GetInt("FameStatus87") == 0)	//명예목록 87번 이파리을 이용하여 코인 1000개 획득
			PlayerPrefs.SetInt("FameStatus87", 1);
		if (accrueMeteorCount >= 10 && PlayerPrefs.GetInt("FameStatus88") == 0)	//명예목록 88번 유성을 이용하여 코인 10개 획득
			PlayerPrefs.SetInt("FameStatus88", 1);
		if (accrueMeteorCount >= 30 && PlayerPrefs.GetInt("FameStatus89") == 0)	//명예목록 89번 유성을 이용하여 코인 30개 획득
			PlayerPrefs.SetInt("FameStatus89", 1);
		if (accrueMeteorCount >= 50 && PlayerPrefs.GetInt("FameStatus90") == 0)	//명예목록 90번 유성을 이용하여 코인 50개 획득
			PlayerPrefs.SetInt("FameStatus90", 1);
		if (accrueMeteorCount >= 100 && PlayerPrefs.GetInt("FameStatus91") == 0)//명예목록 91번 유성을 이용하여 코인 100개 획득
			PlayerPrefs.SetInt("FameStatus91", 1);
		if (accrueGoldWingCount >= 30 && PlayerPrefs.GetInt("FameStatus92") == 0)//명예목록 92번 황금천사 이용하여 코인 30개 획득
			PlayerPrefs.SetInt("FameStatus92", 1);
		if (accrueGoldWingCount >= 50 && PlayerPrefs.GetInt("FameStatus93") == 0)//명예목록 93번 황금천사 이용하여 코인 50개 획득
			PlayerPrefs.SetInt("FameStatus93", 1);
		if (accrueGoldWingCount >= 100 && PlayerPrefs.GetInt("FameStatus94") == 0)//명예목록 94번 황금천사 이용하여 코인 100개 획득
			PlayerPrefs.SetInt("FameStatus94", 1);
		if (accrueFeverCount >= 10 && PlayerPrefs.GetInt("FameStatus96") == 0)	//명예목록 96번 필버모드시 코인획득 10개
			PlayerPrefs.SetInt("FameStatus96", 1);
		if (accrueFeverCount >= 30 && PlayerPrefs.GetInt("FameStatus97") == 0)	//명예목록 97번 필버모드시 코인획득 30개
			PlayerPrefs.SetInt("FameStatus97", 1);
		if (accrueFeverCount >= 50 && PlayerPrefs.GetInt("FameStatus98") == 0)	//명예목록 98번 필버모드시 코인획득 50개
			PlayerPrefs.SetInt("FameStatus98", 1);
		if (accrueFeverCount >= 100 && PlayerPrefs.GetInt("FameStatus99") == 0)	//명예목록 99번 필버모드시 코인획득 100개
			PlayerPrefs.SetInt("FameStatus99", 1);
		if (accrueLightningCount >= 30 && PlayerPrefs.GetInt("FameStatus102") == 0)//명예목록 102번 전격모드시 코인획득 30개
			PlayerPrefs.SetInt("FameStatus102", 1);
		if (accrueLightningCount >= 50 && PlayerPrefs.GetInt("FameStatus103") == 0)//명예목록 103번 전격모드시 코인획득 50개
			PlayerPrefs.SetInt("FameStatus103", 1);
		if (accrueLightningCount >= 100 && PlayerPrefs.GetInt("FameStatus104") == 0)//명예목록 104번 전격모드시 코인획득 100개
			PlayerPrefs.SetInt("FameStatus104", 1);
		if (accrueThunderCount >= 10 && PlayerPrefs.GetInt("FameStatus105") == 0)	//명예목록 105번 벼락모드시 코인획득 10개
			PlayerPrefs.SetInt("FameStatus105", 1);
		if (accrueThunderCount >= 30 && PlayerPrefs.GetInt("FameStatus106") == 0)	//명예목록 106번 벼락모드시 코인획득 30개
			PlayerPrefs.SetInt("FameStatus106", 1);
		if (accrueThunderCount >= 50 && PlayerPrefs.GetInt("FameStatus107") == 0)	//명예목록 107번 벼락모드시 코인획득 50개
			PlayerPrefs.SetInt("FameStatus107", 1);
		if (accrueThunderCount >= 100 && PlayerPrefs.GetInt("FameStatus108") == 0)//명예목록 108번 벼락모드시 코인획득 100개
			PlayerPrefs.SetInt("FameStatus108", 1);

		// This must run after the threshold writes so the freshly set 1s are counted as new and
		// cleared.
		FameListSetting();	//명예목록 수정
	}
	void Update() 
	{

	}
	/// <summary>
	/// Rebuilds the list from scratch. It expects fameStatus and fameListControl to be already
	/// sized to 114 by FameListSetting.
	/// </summary>
	void FameListMake()		//명예목록 만들기
	{
		// Clearing first keeps repeated calls from stacking duplicate rows.
		Fame_ScrollList.ClearList(true);

		for (int i=0; i<114; i++)
		{
			UIListItemContainer list;

			list = (UIListItemContainer)Fame_ScrollList.CreateItem (Fame_ListItem);		//명예목록 리스트에 올려놓기

			// The row name encodes "index/status", for example "7/1". FameListInfoChange rewrites
			// it in the same form.
			list.name = i.ToString() + "/" + fameStatus[i].ToString();

			// Caches each row's control by index so FameListInfoChange can update a single row
			// later.
			fameListControl[i] = list.gameObject.GetComponent<FameListControl>();
		}
	}


	//명예목록 수정하기
	public void FameListSetting()
	{
		fameListControl = new FameListControl[114];
		fameStatus = new int[114];
		fameConditionCount = new int[114];

		for (int i=0; i<114; i++)
		{
			// The loop covers keys 0 through 113. An unset key reads as 0, which means locked.
			fameConditionCount[i] = PlayerPrefs.GetInt ("FameCondition" + i);		//명예목록 조건 읽기
			fameStatus[i] = PlayerPrefs.GetInt ("FameStatus" + i);					//명예목록 상태 체크하기
			// Any nonzero status counts as cleared, whether or not it has been acknowledged.
			if (fameStatus[i] != 0) {												//명예획득한 목록이 변경된 곳이 있는지 체크한다
					fameSucessNum++;
			}
			// Only the exact value 1 counts as new. Acknowledged entries hold some other nonzero
			// value.
			if(fameStatus[i] == 1) {
				newFameCount++;														//새로운 명예목록 체크한다
			}
		}
		// The loop above has already read the statuses. An entry set to 1 here is therefore
		// missing from this pass's counts and arrays. It appears on the next call. For example,
		// reaching 20 clears turns on 109 but the display still shows 20.
		if(fameSucessNum >= 20 && PlayerPrefs.GetInt("FameStatus109") == 0)			//명예목록 109번 명예목록 20개 이상 달성
			PlayerPrefs.SetInt("FameStatus109", 1); 
		if(fameSucessNum >= 40 && PlayerPrefs.GetInt("FameStatus110") == 0)			//명예목록 110번 명예목록 40개 이상 달성
			PlayerPrefs.SetInt("FameStatus110", 1);
		if(fameSucessNum >= 60 && PlayerPrefs.GetInt("FameStatus111") == 0)			//명예목록 111번 명예목록 60개 이상 달성
			PlayerPrefs.SetInt("FameStatus111", 1);
		if(fameSucessNum >= 80 && PlayerPrefs.GetInt("FameStatus112") == 0)			//명예목록 112번 명예목록 80개 이상 달성
			PlayerPrefs.SetInt("FameStatus112", 1);
		if(fameSucessNum >= 100 && PlayerPrefs.GetInt("FameStatus113") == 0)		//명예목록 113번 명예목록 100개 이상 달성
			PlayerPrefs.SetInt("FameStatus113", 1);

		// Sets the tag both ways so it also hides once every new entry has been acknowledged.
		if (newFameCount != 0) {
			newFameTag.SetActive(true);											//New 태그 활성화하기
		}
		else {
			newFameTag.SetActive(false);											//New 태그 비활성화하기
		}
		fameSucessNumTxt.Text = fameSucessNum.ToString();							//명예목록 클리어 회수 표시하기

		// The list is built last because row names depend on the fameStatus values loaded above.
		FameListMake ();		
	}
	//명예목록 클리어-비클리어 변경한다
	public void FameListInfoChange(int idx)
	{    
		fameListControl[idx].gameObject.name = idx.ToString() + "/1";
		fameListControl[idx].FameListInfoSetting(1);								//명예목록 클리어한 명예 name, 갯수설명 표시하기
		newFameCount++;															//새로운 명예목록 체크카운트하기
		// Both counters go up together because a freshly cleared entry is both cleared and new.
		fameSucessNum++;														//달성한 명예 개수 다시 체크하기(+1개)
		fameSucessNumTxt.Text = fameSucessNum.ToString();							//달성한 명예개수 다시 표시하기
		// At least one new entry now exists, so the tag is shown without checking the count.
		newFameTag.SetActive(true);												//새로운 명예가 있음을 표시하기
	}
	//명예획득으로 HOME으로 도라갈 때 클로버 보상하기
	public void FameClover()
	{
		mainManager.clover++;													//클로버 체크하기
		// The new clover total is saved straight away, so the reward persists even if the session
		// ends.
		PlayerPrefs.SetInt("Clover", mainManager.clover);						//클로버 체크하기
		newFameCount--;															//새로 획득한 명예 체크 카운트
		if (newFameCount != 0) {
			newFameTag.SetActive(true);											//New 태그 활성화하기
		}
		else {
			newFameTag.SetActive(false);											//New 태그 비활성화하기
		}
	}
}
