/*
 * Holds fourteen string arrays with the same names as TextManager's first fourteen. It lacks
 * shopText, piyoSkillInfo, piyoLevelUP, characterLevelUP, derbyResult, tutorial and etcList. Its
 * Start and Update are empty.
 */
using UnityEngine;


public class TextManager_ENG : MonoBehaviour {

	public string[] characterBuy;
	public string[] characterBuyConfirm;
	public string[] costumeName;
	
	public string[] coinBuy;
	public string[] coinBuyConfirm;
	
	public string[] cloverBuy;
	public string[] cloverBuyConfirm;
	
	
	public string[] characterName;
	public string[] characterSkillInfo;
	public string[] costumeSkillInfo;
	public string[] tipText;
	
	public string[] fameList;
	public string[] missionList;
	public string[] facebook;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
