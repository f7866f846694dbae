/*
 * Fills this object's TextMesh every frame with a shop popup string. The object's name picks the
 * string array, and MainManager's current selection picks the index. The Korean flag is read once
 * in Start, which picks the text source, so the Update lookups use that choice.
 */
using UnityEngine;

public class Shop_TextControl : MonoBehaviour {
	
	public MainManager mainManager;
	public TextManager textManager;
	public TextManager textManagerEng;
	
	
	
	// Use this for initialization
	void Start () {
		// When the stored "Korean" preference is 1, textManagerEng replaces textManager for every
		// later lookup.
		if(PlayerPrefs.GetInt("Korean") == 1){
			textManager = textManagerEng;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Name checks decide the array. The index is read fresh each frame, so the text follows
		// curCharacter as it changes.
		if(this.name == "CharacterBuy_Popup_Txt"){
			this.gameObject.GetComponent<TextMesh>().text = textManager.characterBuy[mainManager.curCharacter];
		}
		
		if(this.name == "Confirm_Popup_Txt"){
			this.gameObject.GetComponent<TextMesh>().text = textManager.characterBuyConfirm[mainManager.curCharacter];
		}
		
		if(this.name == "CoinBuy_Check_Popup_Txt"){
			// coinBuy and coinBuyConfirm must have an entry for every value curBuyCoinNum can
			// take.
			this.gameObject.GetComponent<TextMesh>().text = textManager.coinBuy[mainManager.curBuyCoinNum];
		}
		
		if(this.name == "CoinBuy_Confirm_Popup_Txt"){
			this.gameObject.GetComponent<TextMesh>().text = textManager.coinBuyConfirm[mainManager.curBuyCoinNum];
		}
		
		// The clover popups read the clover string arrays indexed by the clover pack.
		if(this.name == "CloverBuy_Popup_Txt"){
			this.gameObject.GetComponent<TextMesh>().text = textManager.cloverBuy[mainManager.curBuyCloverNum];
		}
		
		if(this.name == "CloverBuy_Confirm_Popup_Txt"){
			this.gameObject.GetComponent<TextMesh>().text = textManager.cloverBuyConfirm[mainManager.curBuyCloverNum];
		}
		
	}
}
