/*
 * Fills the shop's TextMesh labels from a TextManager. In Start, the fixed labels are set once
 * after the language source is chosen. In Update, the character and coin purchase labels are
 * refreshed each frame from MainManager's current selections.
 */
using UnityEngine;

public class TextControl : MonoBehaviour {

	public MainManager mainManager;
	public TextManager textManager;
	public TextManager textManagerEng;

	public TextMesh costumeDerbyInfo;
	public TextMesh costumeBuyWarning;
	public TextMesh piyoInfo;
	public TextMesh[] piyoSkillInfo;
	public TextMesh piyoBuyConfirm;
	public TextMesh piyoUseWarning;
	public TextMesh piyoLevelUPCheck;
	public TextMesh piyoLevelUPConfirm;

	public TextMesh characterBuyCheck;
	public TextMesh characterBuyConfirm;
	public TextMesh characterLevelUPCheck;
	public TextMesh characterLevelUPConfirm;

	public TextMesh coinBuyCheck;
	public TextMesh coinBuyConfirm;

	public TextMesh cloverWarning;
	public TextMesh coinWarning;
	public TextMesh exitMSG;
	// Use this for initialization
	void Start () {

		// This swap must come before the assignments below, or the fixed labels would keep the
		// other language.
		if(PlayerPrefs.GetInt("Korean") == 1){
			textManager = textManagerEng;
		}



		// shopText entries 0 to 6 are read out of order. For example, entry 1 goes to piyoInfo and
		// entry 2 to the costume warning.
		costumeDerbyInfo.text = textManager.shopText[0];
		costumeBuyWarning.text = textManager.shopText[2];
		piyoInfo.text = textManager.shopText[1];
	
		// Exactly six skill lines. Both piyoSkillInfo arrays need at least six entries.
		for (int i = 0; i < 6; i++) {
			piyoSkillInfo[i].text = textManager.piyoSkillInfo[i];
		}

		piyoBuyConfirm.text = textManager.shopText[3];
		piyoUseWarning.text = textManager.shopText[4];
		piyoLevelUPCheck.text = textManager.piyoLevelUP[0];
		piyoLevelUPConfirm.text = textManager.piyoLevelUP[1];
		characterLevelUPCheck.text = textManager.characterLevelUP[0];
		characterLevelUPConfirm.text = textManager.characterLevelUP[1];
		cloverWarning.text = textManager.shopText[6];
		coinWarning.text = textManager.shopText[5];
		exitMSG.text = textManager.etcList[1];
	}
	
	// Update is called once per frame
	void Update () {

		// These depend on curCharacter and curBuyCoinNum, so they are rewritten every frame
		// instead of once.
		characterBuyCheck.text = textManager.characterBuy[mainManager.curCharacter];
		characterBuyConfirm.text = textManager.characterBuyConfirm[mainManager.curCharacter];

		coinBuyCheck.text = textManager.coinBuy[mainManager.curBuyCoinNum];
		coinBuyConfirm.text = textManager.coinBuyConfirm[mainManager.curBuyCoinNum];


	}
}
