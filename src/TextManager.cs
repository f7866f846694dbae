/*
 * Holds the game's localized text as string arrays set on the component. The text controllers read
 * from it by index. Start and Update are empty.
 */
using UnityEngine;


public class TextManager : MonoBehaviour
{

	/// <summary>
	/// characterBuy and characterBuyConfirm are indexed by MainManager.curCharacter, and coinBuy
	/// and coinBuyConfirm by curBuyCoinNum.
	/// </summary>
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
	/// <summary>
	/// TextControl reads shopText entries 0 to 6 and etcList entry 1. piyoLevelUP and
	/// characterLevelUP need entries 0 and 1.
	/// </summary>
	public string[] shopText;
	public string[] piyoSkillInfo;
	public string[] piyoLevelUP;
	public string[] characterLevelUP;

	public string[] derbyResult;

	public string[] tutorial;
	public string[] etcList;

	// Use this for initialization

		void Start ()
		{
	

		}

		// Update is called once per frame
		void Update ()
		{

		}
	
}
