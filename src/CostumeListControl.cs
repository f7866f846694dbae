/*
 * Fills one costume list entry from its own GameObject name, a slash-separated record of costume
 * ID, character index, style index, grade and an optional panel tag. The grade picks the name
 * color. S, SS and SSS grades switch to the rare image set and read skill text at style index
 * minus 101 instead of minus 1. The style name from CharacterManager both labels the entry and
 * names the animation played on the sprites. When the ID is 1000, the compose image mirrors the
 * costume image.
 */
using UnityEngine;
using System;

public class CostumeListControl : MonoBehaviour
{
	
	public TextManager textManager;
	public TextManager textManagerEng;
	
	public CharacterManager characterManager;
	public int costumeID;
	public int curCharacterNum;
	public int costumeStyleKind;
	public float costumeLevel;
	public PackedSprite costumeImage;
	public PackedSprite costumeNormalImage;
	public PackedSprite costumeRareImage;
	
	public PackedSprite composeImage;
	public PackedSprite composeNormalImage;
	public PackedSprite composeRareImage;
	public PackedSprite costumeLevelImage;
	
	public TextMesh costumeNameTxt;
	public TextMesh costumeSkillInfoTxt;
	public TextMesh costumeSkillAmount;
	
	public UIButton costumeUseBT;
	public UIButton costumeClearBT;
	
	public TextMesh derbyResultTxt;
	public TextMesh derbyComposeTxt;
	
	
	string[] costumeName = new string[]
	{"Indian", "Ninja", "Pirate", "Sheriff", "Indian(Rare)", "Ninja(Rare)", "Pirate(Rare)", "Sheriff(Rare)", "Allice", "Pilot", "Rich", "Jones", "Allice(Rare)", "Pilot(Rare)", "Rich(Rare)", "Jones(Rare)", "Pharaoh", "Dracula", "Elvis", "Fighter", "Pharaoh(Rare)", "Dracula(Rare)", "Elvis(Rare)", "Fighter(Rare)", "Monroe", "Maid", "Rudolph", "Rapper", "Monroe(Rare)", "Maid(Rare)", "Rudolph(Rare)", "Rapper(Rare)"};
	
	
	// Use this for initialization
	void Start ()
	{
		// A stored Korean value of 1 swaps in textManagerEng; this must happen before
		// CostumeInfoSetting reads textManager.
		if (PlayerPrefs.GetInt("Korean") == 1)
		{
			textManager = textManagerEng;
		}
		CostumeInfoSetting();
	}
	
	public void CostumeInfoSetting()
	{
		
		
		
				// Example: the name 12/0/3/B+ gives ID 12, character 0, style 3 and grade B+.
				// int.Parse throws on a non-number, and fewer than four fields throw on indexing.
				string[] tmpArray = name.Split(char.Parse("/"));
				
				costumeID = int.Parse(tmpArray[0]);
				curCharacterNum = int.Parse(tmpArray[1]);
				costumeStyleKind = int.Parse(tmpArray[2]);
				
				
				print("Costume Number : " + costumeStyleKind);
				
				 costumeNameTxt.text = characterManager.character[curCharacterNum].style[costumeStyleKind].styleName;
				 // The grade string doubles as the animation name, so every grade needs a matching
				 // animation on costumeLevelImage.
				 costumeLevelImage.PlayAnim(tmpArray[3]);
				
				// A grade outside every listed group leaves the name color unchanged.
				if (tmpArray[3] == "C" || tmpArray[3] == "C+" || tmpArray[3] == "C++")
				{
					costumeNameTxt.renderer.material.color = new Color(0.9f, 0.9f, 0.9f, 1.0f);
				}
				
				if (tmpArray[3] == "B" || tmpArray[3] == "B+" || tmpArray[3] == "B++")
				{
					costumeNameTxt.renderer.material.color = new Color(0.5f, 1.0f, 0f, 1.0f);
				}
				
				if (tmpArray[3] == "A" || tmpArray[3] == "A+" || tmpArray[3] == "A++")
				{
					costumeNameTxt.renderer.material.color = new Color(0f, 0.6f, 1.0f, 1.0f);
				}
				
				if (tmpArray[3] == "S" || tmpArray[3] == "SS" || tmpArray[3] == "SSS")
				{
					// Rare style indices start at 101, so style 101 maps to skill text 0; normal
					// style 1 maps to skill text 0 below.
					costumeSkillInfoTxt.text = textManager.costumeSkillInfo[costumeStyleKind-101];
					costumeNameTxt.renderer.material.color = new Color(0.7f, 0f, 1.0f, 1.0f);
					costumeNormalImage.gameObject.SetActive(false);
					costumeRareImage.gameObject.SetActive(true);
					
					costumeImage = costumeRareImage;
					costumeImage.PlayAnim(characterManager.character[curCharacterNum].style[costumeStyleKind].styleName);
					
					if (costumeID == 1000)
					{
						composeNormalImage.gameObject.SetActive(false);
						composeRareImage.gameObject.SetActive(true);
						
						composeImage = composeRareImage;
						composeImage.PlayAnim(characterManager.character[curCharacterNum].style[costumeStyleKind].styleName);
						composeImage.renderer.material.color = new Color(1f, 1f, 1f, 1.0f);
					}
				}
				else
				{
					costumeSkillInfoTxt.text = textManager.costumeSkillInfo[costumeStyleKind-1];
					costumeNormalImage.gameObject.SetActive(true);
					costumeRareImage.gameObject.SetActive(false);
					
					costumeImage = costumeNormalImage;
					costumeImage.PlayAnim(characterManager.character[curCharacterNum].style[costumeStyleKind].styleName);
					if (costumeID == 1000)
					{
						composeNormalImage.gameObject.SetActive(true);
						composeRareImage.gameObject.SetActive(false);
						
						composeImage = composeNormalImage;
						composeImage.PlayAnim(characterManager.character[curCharacterNum].style[costumeStyleKind].styleName);
						composeImage.renderer.material.color = new Color(1f, 1f, 1f, 1.0f);
					}
				}
				
				// Only a fifth field equal to CostumeDerby_ResultPanel replaces the derby texts;
				// any other value leaves them.
				if (tmpArray.Length > 4)
				{
					if (tmpArray[4] == "CostumeDerby_ResultPanel")
					{
						derbyResultTxt.text = textManager.derbyResult[0];
						derbyComposeTxt.text = textManager.derbyResult[1];
						
					}
					
				}
				
	}
	

	// Update is called once per frame
	void Update ()
	{
		
		
	}
	
	
	
	
	
	
	
}
