/*
 * Holds two inspector-edited lists of float arrays, one for characters and one for piyo, made
 * serializable through the nested classes; nothing runs at runtime.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharacterLevelManager : MonoBehaviour
{
	
	public List<CharacterSkill> characterSkill = new List<CharacterSkill>();
	public List<PiyoSkill> piyoSkill = new List<PiyoSkill>();
	
	[System.Serializable]
	public class CharacterSkill
	{
		public float[] characterSkillAmount;
	}
	
	[System.Serializable]
	public class PiyoSkill
	{
		public float[] piyoSkillAmount;
	}

	
	// Use this for initialization
	void Start ()
	{
	
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
	}
	
	
	
	
	
	
	
}
