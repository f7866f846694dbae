/*
 * Holds an inspector-edited catalog in which each character kind has a name and a list of styles,
 * each pairing a name with a prefab. Other components read it as character[c].style[s].
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharacterManager : MonoBehaviour
{
	
	public List<CharacterKind> character = new List<CharacterKind>();
	
	[System.Serializable]
	public class CharacterStyle
	{
		public string styleName;
		public GameObject styleCharacter;
		
	}
	
	
	[System.Serializable]
	public class CharacterKind
	{
		public string characterName;
		public List<CharacterStyle> style = new List<CharacterStyle>();
		
		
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
