using UnityEngine;
using System;
using System.Collections.Generic;

public class CostumeManager : MonoBehaviour
{
	/// <summary>
	/// Filled in the Inspector. Each item has a price in both coins and clovers.
	/// </summary>
	public List<CostumeItem> costumeItem = new List<CostumeItem>();
	
	[System.Serializable]
	public class CostumeItem
	{
		public string itemName;
		public int itemNumber;
		public int itemPriceCoin;
		public int itemPriceClover;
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
