/*
 * Fills a level-up result panel: ResultInfo writes the chosen character's skill line with its
 * percentage gain and a fixed normal-skill line showing "+4%", using whichever text table Start
 * selected.
 */
using UnityEngine;

public class LevelUPPanelControl : MonoBehaviour {

	public TextManager textManager;
	public TextManager textManagerEng;

	public TextMesh specialSkillTxt;
	public TextMesh specialSkillAmountTxt;

	public TextMesh normalSkillTxt;
	public TextMesh normalSkillAmontTxt;

	// Use this for initialization
	void Start () {
	
		// When the stored "Korean" preference is 1, textManagerEng replaces textManager for every
		// later lookup.
		if(PlayerPrefs.GetInt ("Korean") == 1)
		{
			textManager = textManagerEng;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ResultInfo(int curCharacter, int curLevel, float upAmount)
	{
		specialSkillTxt.renderer.material.color = new Color(1f,1f,1f,1f);
		normalSkillTxt.renderer.material.color = new Color(1f,1f,1f,1f);

		specialSkillTxt.text = textManager.characterSkillInfo[curCharacter];

		specialSkillAmountTxt.renderer.material.color = new Color(0.6f,1f,0f,1f);
		// An upAmount of 2.5 shows as "+2.5%".
		specialSkillAmountTxt.text = "+"+upAmount.ToString()+"%";

		normalSkillTxt.text = textManager.characterSkillInfo[4];
		normalSkillAmontTxt.renderer.material.color = new Color(0.6f,1f,0f,1f);
		normalSkillAmontTxt.text = "+4%";
	}
}
