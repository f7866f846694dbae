/*
 * Links the clover shop to Google Play billing through the Prime31 plugin. Start subscribes
 * handlers to the billing events, initialises billing and queries the clover pack SKUs.
 * PurchaseProduct starts a purchase by index into skus. The success handler consumes the product
 * and credits the matching clover count through the main manager. The query, failure and consume
 * handlers only log.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class IABManager : MonoBehaviour 
{
	public MainManager mainManager;
	
	/// <summary>
	/// Order matters because PurchaseProduct indexes this array directly. For example, priceNum 2
	/// buys clover_40_pack, and a priceNum outside 0–5 throws.
	/// </summary>
	string[] skus = { "clover_10_pack", "clover_25_pack", "clover_40_pack", "clover_60_pack", "clover_90_pack", "clover_200_pack"};
	
	string curPurchaseItemName;
	int curPurchaseItemNum;
	
	int clover;
	private static Dictionary<string, int> bg;

	void Start () 
	{
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;

		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		
		string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";	
		
		GoogleIAB.init( key );
		
		GoogleIAB.queryInventory( skus );
	}
	
	void Update () 
	{

	}
	
	public void PurchaseProduct(int priceNum)
	{
		curPurchaseItemNum = priceNum;
		// The main manager receives the chosen index before the store returns any result.
		mainManager.curBuyCloverNum = priceNum;
		GoogleIAB.purchaseProduct( skus[priceNum], "payload that gets stored and returned" );
	}


	/// <summary>
	/// The skus parameter hides the field here; this handler only logs the inventory.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( "queryInventorySucceededEvent" );
		Utils.logObject( purchases );
		Utils.logObject( skus );
	}
	
	
	void queryInventoryFailedEvent(string error)
	{
		Debug.Log("queryInventoryFailedEvent: " + error);
	}

	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		
		curPurchaseItemName = purchase.productId;
		// Consumption is requested before crediting and does not wait for
		// consumePurchaseSucceededEvent.
		GoogleIAB.consumeProduct( curPurchaseItemName );
		
		// The clover amount comes from the returned product ID. An ID outside these six cases
		// credits nothing.
		switch (curPurchaseItemName)
		{
		case "clover_10_pack":
			mainManager.CloverBuyProcess(10);
			break;
			
		case "clover_25_pack":
			mainManager.CloverBuyProcess(25);
			break;
			
		case "clover_40_pack":
			mainManager.CloverBuyProcess(40);
			break;
			
		case "clover_60_pack":
			mainManager.CloverBuyProcess(60);
			break;
			
		case "clover_90_pack":
			mainManager.CloverBuyProcess(90);
			break;	
			
		case "clover_200_pack":
			mainManager.CloverBuyProcess(200);
			break;	
		}
	}


	void purchaseFailedEvent(string error)
	{
		Debug.Log("purchaseFailedEvent: " + error);
	}


	void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}
	
	
	void consumePurchaseFailedEvent(string error)
	{
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}

}
