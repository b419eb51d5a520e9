/*
 * Runs an in-app store with five buy buttons. Start initialises billing, subscribes to the
 * purchase events and queries the inventory of five product ids; the inventory result replays
 * every owned purchase. No-ads is saved as the PlayerPrefs string "true", which hides its button.
 * The four coin packs are consumed after purchase or whenever they are found owned, and TotalScore
 * is credited only when the consume succeeds. checkLocks derives the no-ads button state from the
 * saved flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Store_RS : MonoBehaviour {

	public GUITexture Btn_Buy_NoAds;
	public GUITexture Btn_Buy_BoosterPack;
	public GUITexture Btn_Buy_ProPack;
	public GUITexture Btn_Buy_SuperCoinsPack;
	public GUITexture Btn_Buy_MegaCoinsPack;
	// Use this for initialization
	void Start () {
		// Hides the no-ads button from saved state before billing has answered.
		checkLocks ();

		string key = "GOOGLE_PLAY_LICENSE_KEY";
		GoogleIAB.init( key );
		
		// listen for IAP events
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		
		// product identifiers must match what you set up in the dev console!
		var productIds = new string[] { "com.daldalor.gokarts3d.noads", "com.daldalor.gokarts3d.boosterpack", "com.daldalor.gokarts3d.propack", "com.daldalor.gokarts3d.superpack", "com.daldalor.gokarts3d.megapack" };
		GoogleIAB.queryInventory( productIds );
		
		checkLocks ();
	}

	// Update is called once per frame
	void Update () {
		// Taps are ignored while a web view is showing, so a touch on that page cannot start a
		// purchase.
		if(Input.GetMouseButtonDown (0) && WebViewTest.ismoreGamesShowing == false)
		{
						MovementControl (Input.mousePosition);
					
				}
	}

	/// <summary>
	/// Each button is tested on its own. The tap must fall inside its screen rect and the button
	/// must be active, so the hidden no-ads button cannot be bought again.
	/// </summary>
	void MovementControl (Vector2 position)
	{
		if(Btn_Buy_NoAds.GetScreenRect().Contains (position) && Btn_Buy_NoAds.gameObject.activeInHierarchy)
		{
			GoogleIAB.purchaseProduct ("com.daldalor.gokarts3d.noads","payload that gets stored and returned");
			print ("Btn_Buy_NoAdds Is Pressed");
		}
		if(Btn_Buy_BoosterPack.GetScreenRect().Contains (position)&& Btn_Buy_BoosterPack.gameObject.activeInHierarchy)
		{
			GoogleIAB.purchaseProduct ("com.daldalor.gokarts3d.boosterpack","payload that gets stored and returned");
			print ("Btn_Buy_BoosterPack Is Pressed");
		}
		if(Btn_Buy_ProPack.GetScreenRect().Contains (position)&& Btn_Buy_ProPack.gameObject.activeInHierarchy)
		{
			GoogleIAB.purchaseProduct ("com.daldalor.gokarts3d.propack","payload that gets stored and returned");
			print ("Btn_Buy_ProPack Is Pressed");
		}
		if(Btn_Buy_SuperCoinsPack.GetScreenRect().Contains (position)&& Btn_Buy_SuperCoinsPack.gameObject.activeInHierarchy)
		{
			GoogleIAB.purchaseProduct ("com.daldalor.gokarts3d.superpack","payload that gets stored and returned");
			print ("Btn_Buy_SuperCoinsPack Is Pressed");
		}
		if(Btn_Buy_MegaCoinsPack.GetScreenRect().Contains (position)&& Btn_Buy_MegaCoinsPack.gameObject.activeInHierarchy)
		{
			GoogleIAB.purchaseProduct ("com.daldalor.gokarts3d.megapack","payload that gets stored and returned");
			print ("Btn_Buy_MegaCoinsPack Is Pressed");
		}

	
	}
	
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		if(purchase.productId == "com.daldalor.gokarts3d.noads")
		{		
				PlayerPrefs.SetString (GameEnums.NoAds,"true");
				Btn_Buy_NoAds.gameObject.SetActive (false);
		}
		// Coin packs are not credited here. consumeCoinPack starts the consume, and
		// consumePurchaseSucceededEvent adds the coins.
		consumeCoinPack (purchase.productId);
		checkLocks ();
	}	

	// coin packs are granted once, when the store confirms they have been consumed
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		// Each pack adds a fixed amount; for example, a booster pack on a total of 1200 gives
		// 51200. The no-ads product matches none of these branches.
		if(purchase.productId == "com.daldalor.gokarts3d.boosterpack")
		{
				PlayerPrefs.SetInt(GameEnums.TotalScore, PlayerPrefs.GetInt(GameEnums.TotalScore) + 50000);
		}
		if(purchase.productId == "com.daldalor.gokarts3d.propack")
		{
				PlayerPrefs.SetInt(GameEnums.TotalScore, PlayerPrefs.GetInt(GameEnums.TotalScore) + 75000);
		}
		if(purchase.productId == "com.daldalor.gokarts3d.superpack")
		{
				PlayerPrefs.SetInt(GameEnums.TotalScore, PlayerPrefs.GetInt(GameEnums.TotalScore) + 100000);
		}
		if(purchase.productId == "com.daldalor.gokarts3d.megapack")
		{
				PlayerPrefs.SetInt(GameEnums.TotalScore, PlayerPrefs.GetInt(GameEnums.TotalScore) + 300000);
		}
	}

	private void consumeCoinPack (string productId)
	{
		// No-ads is left out, so it stays owned and the inventory query finds it again on every
		// Start.
		if(productId == "com.daldalor.gokarts3d.boosterpack" || productId == "com.daldalor.gokarts3d.propack"
		   || productId == "com.daldalor.gokarts3d.superpack" || productId == "com.daldalor.gokarts3d.megapack")
		{
				GoogleIAB.consumeProduct (productId);
		}
	}
	
		
	void purchaseFailedEvent(string error)
	{	
		var productIds = new string[] { "com.daldalor.gokarts3d.noads", "com.daldalor.gokarts3d.boosterpack", "com.daldalor.gokarts3d.propack", "com.daldalor.gokarts3d.superpack", "com.daldalor.gokarts3d.megapack" };
		// Querying again hands any owned items to queryInventorySucceededEvent, which applies
		// no-ads and consumes coin packs.
		GoogleIAB.queryInventory( productIds );
	}	
	
		
	void queryInventoryFailedEvent(string error)
	{		
	}	
		
	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{				
		Debug.Log( string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ));
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		// Every owned item is reprocessed. A coin pack still owned because an earlier consume did
		// not finish is consumed now and credited when that consume succeeds.
		foreach(GooglePurchase temp in purchases){
			if(temp.productId == "com.daldalor.gokarts3d.noads")
			{		
					PlayerPrefs.SetString (GameEnums.NoAds,"true");
					Btn_Buy_NoAds.gameObject.SetActive (false);
			}
			consumeCoinPack (temp.productId);
		}
		checkLocks ();			
	}
	void checkLocks ()
	{
		// Any value other than exactly "true", including an unset key, leaves the button as it is.
		if(PlayerPrefs.GetString (GameEnums.NoAds) == "true"){
						Btn_Buy_NoAds.gameObject.SetActive(false);
				}

	}
}
