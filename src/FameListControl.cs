using UnityEngine;

/// <summary>
/// One row of the fame list. FameManager names each row "index/status"; the row shows the text
/// fameList[index] with a locked look for status 0, a new look for 1 and a cleared look for any
/// other nonzero value.
/// </summary>
public class FameListControl : MonoBehaviour
{

	public TextManager textManager;
	public TextManager textManagerEng;
	public FameManager fameManager;

	public TextMesh fameTxt;			//명예 설명
	public GameObject lockTag;			//잠김 표시
	public GameObject newTag;			//NEW 표시
	public GameObject clearTag;			//클리어 표시

	public int fameIndex;
	public int fameStatus;

	// Use this for initialization
	void Start ()
	{
		// The row name is "index/status", for example "7/1".
		string[] tmpArray = name.Split(char.Parse("/"));

		FameListInfoSetting(int.Parse(tmpArray[1]));
	}

	//명예목록 name, 상태 표시하기
	public void FameListInfoSetting(int status)
	{
		// FameManager.FameListInfoChange may call this before Start has run, so the language and
		// the index are settled here and not in Start.
		// A stored value of 1 under "Korean" swaps in textManagerEng, as the other scripts do.
		if (PlayerPrefs.GetInt("Korean") == 1)
		{
			textManager = textManagerEng;
		}
		fameIndex = int.Parse(name.Split(char.Parse("/"))[0]);
		fameStatus = status;

		fameTxt.text = textManager.fameList[fameIndex];

		lockTag.SetActive(status == 0);							//잠김
		newTag.SetActive(status == 1);							//새로 클리어, 보상 전
		clearTag.SetActive(status != 0 && status != 1);			//보상 받음
	}

	//명예목록 눌렀을 때: 새로 클리어한 명예면 클로버 보상
	public void FameListPressed()
	{
		// The status is read from the name, which FameManager keeps up to date, so a tap works
		// even on a row whose Start has not run yet.
		string[] tmpArray = name.Split(char.Parse("/"));
		fameIndex = int.Parse(tmpArray[0]);
		if (int.Parse(tmpArray[1]) != 1)
		{
			return;
		}

		PlayerPrefs.SetInt("FameStatus" + fameIndex, 2);
		name = fameIndex.ToString() + "/2";
		FameListInfoSetting(2);
		fameManager.FameClover();
	}
}
