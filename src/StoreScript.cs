/*
 * Initializes billing, AdMob, Swarm and Flurry on start, then resolves the device's language and
 * country and logs launch analytics. Purchases are event-driven: when an inventory query succeeds,
 * queryInventorySucceededEvent reads the static product and isClickOnAds and either applies an
 * already-owned ad removal or buys product. PurchaseSuccessfulEvent then grants lives or removes
 * ads. For a lives purchase it sets inAppEvent, which ties that purchase to the alert click that
 * follows. alertButtonClicked uses that click to save the new total and open the continue screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using IxlaVel.Gaming.Engine;
using IxlaVel.Gaming.Plugins;

public class StoreScript : MonoBehaviour {

	/// <summary>
	/// Index order matters: PurchaseSuccessfulEvent maps indexes 0 to 3 to 5, 15, 40 and 80 lives
	/// and index 4 to ad removal, and queryInventorySucceededEvent never consumes index 4.
	/// </summary>
	public static string[] productIDs;
	/// <summary>
	/// Product id bought when the next inventory query succeeds; it is read but never assigned in
	/// this class.
	/// </summary>
	public static string product; 

	/// <summary>
	/// Upper-cased codes set by GetDeviceDetails and GetCountry and sent with the launch analytics
	/// events.
	/// </summary>
	public static string Language;
	public static string Country;
	/// <summary>
	/// When true, an inventory reply with any purchases is taken as an owned ad removal instead of
	/// starting a purchase; cleared after every successful query.
	/// </summary>
	public static bool isClickOnAds;
	/// <summary>
	/// Set by a purchase so the next alert button click saves lives and shows the continue screen;
	/// cleared on that click or by an ad-removal purchase.
	/// </summary>
	bool inAppEvent;
	// Use this for initialization
	IEnumerator Start ()
	{
		isClickOnAds = false;
		inAppEvent = false;
		
		GoogleIAB.init ("YOUR_GOOGLE_PLAY_PUBLIC_KEY");		
		
		productIDs = new string[]
		{
			"5lives.frogflies",
			"15lives.frogflies",
			"40lives.frogflies",
			"80lives.frogflies",
			"removeads.frogflies",
		};
		
		AdMobAndroid.init("YOUR_ADMOB_AD_UNIT_ID");
		Swarm.init (0, "YOUR_SWARM_APP_KEY");
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
		
		// Delays the device lookups by two seconds after the plugin setup above.
		yield return new WaitForSeconds(2.0f);
		GetDeviceDetails();
	}
	
	/// <summary>
	/// OnDisable removes exactly these handlers, so a disabled or destroyed object receives no
	/// billing or alert events.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessfulEvent;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClicked;
	}	
	
	void OnDisable()
	{
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSuccessfulEvent;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClicked;
	}
	
	#region Device Details
	
	void GetDeviceDetails()
	{
		Language = DeviceDetailAndroid.getLanguageCode();
		// The raw code is mapped by GetDataFromXML between its ThreeCharISOName and TwoCharISOName
		// forms, then upper-cased.
		Language = GetDataFromXML.GetLanguageInfo(Language,LanguageISO.ThreeCharISOName,LanguageISO.TwoCharISOName).ToUpper();
		Debug.Log("GetDeviceDetails ===============> " + Language);
		StartCoroutine(GetCountry());
	}
	
	/// <summary>
	/// Tries up to three sources in order: telephony, then location region data if online and
	/// location is enabled by the user, then an IP lookup web service; the later sources run only
	/// while online and while Country is still empty.
	/// </summary>
	IEnumerator GetCountry()
	{
		Debug.Log("GetCountry1");
		Country = DeviceDetailAndroid.getCountryCodeByTelephone();
		Country = GetDataFromXML.GetCountryInfo(Country,CountryISO.ThreeDigitCode,CountryISO.TwoDigitCode).ToUpper();
		Debug.Log("GetCountry2 :: " + Country);
		if(GameEngine.IsInternetConnection() && string.IsNullOrEmpty(Country))
		{
			if(Input.location.isEnabledByUser)
			{
				// Waits for the region lookup coroutine to finish before reading its result.
				yield return StartCoroutine(Map.RegionData.GetCountry());
				Country = Map.RegionData.CountryData.CountryCode;
				Country = GetDataFromXML.GetCountryInfo(Country,CountryISO.ThreeDigitCode,CountryISO.TwoDigitCode).ToUpper();
				Debug.Log("GetCountry3 :: " + Country);
			}
			
			if(string.IsNullOrEmpty(Country))
			{
				try
				{
					Country = _WebServiceManagerBase.IPAddressFromURL("http://api.gameservice.example/api.php?Key=APPWEBSERVICE&Action=ip2details","country").ToUpper();	
					Debug.Log("GetCountry4 :: " + Country);
				}
				catch(System.Net.WebException ex)
				{
					Country = string.Empty;
					Debug.Log(ex.Message);
				}					
			}
		}
		
		// Launch analytics are logged only when some country is known; otherwise nothing is logged
		// this session.
		if(!string.IsNullOrEmpty(Country))
		{
			SetDownLoadCount();
		}
		
	}	
	
	/// <summary>
	/// Logs three Flurry events: a launch event with country, language and device model on every
	/// call, a Downloads event only on the first run, and the current weekday.
	/// </summary>
	void SetDownLoadCount()
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		eventParams.Add("Country", Country);
		eventParams.Add("Language", Language);
		eventParams.Add("Device", SystemInfo.deviceModel);
		FlurryAndroid.logEvent ("Game Launch count", eventParams);
		
		// The AppDownLoadCount key in PlayerPrefs marks that the first-run Downloads event was
		// already sent; only its presence is checked.
		if(!PlayerPrefs.HasKey("AppDownLoadCount"))
		{
			FlurryAndroid.logEvent ("Downloads", eventParams);
			PlayerPrefs.SetString("AppDownLoadCount","1");
		}
		
		Dictionary<string, string> dayParams = new Dictionary<string, string>();
		dayParams.Add("Day", System.DateTime.Now.DayOfWeek.ToString());
		FlurryAndroid.logEvent ("Week Days", dayParams);	
		
		Debug.Log("SetDownLoadCount=====================> ");
	}	
	#endregion
	
	/// <summary>
	/// Grants the item by matching productId against productIDs in order; an id matching none only
	/// hides the progress dialog and leaves inAppEvent set.
	/// </summary>
	private void PurchaseSuccessfulEvent( GooglePurchase purchase )
	{
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		inAppEvent = true;
		Debug.Log("PurchaseSuccessfulEvent---------->");
		EtceteraAndroid.hideProgressDialog();
		if(purchase.productId == productIDs[0])
		{
			EtceteraAndroid.showAlert("Purchase Sucessfully", "5 Lives Purchase Successfully.", "Ok");	
			// Example: with 3 lives, buying the 5-lives item gives 8; the total is written to
			// PlayerPrefs only when the alert button is clicked.
			MainClass.TotalLives = MainClass.TotalLives + 5;
			eventParams.Add("Purchased", "5 Lives");
			FlurryAndroid.logEvent ("Store Purchases???", eventParams,false);
			Debug.Log("purchased product:-> "+purchase.productId);
		}
		else if(purchase.productId == productIDs[1])
		{
			EtceteraAndroid.showAlert("Purchase Sucessfully", "15 Lives Purchase Successfully.", "Ok");	
			MainClass.TotalLives = MainClass.TotalLives + 15;
			eventParams.Add("Purchased", "15 Lives");
			FlurryAndroid.logEvent ("Store Purchases???", eventParams,false);
			Debug.Log("purchased product:-> "+purchase.productId);	
		}
		else if(purchase.productId == productIDs[2])
		{
			EtceteraAndroid.showAlert("Purchase Sucessfully", "40 Lives Purchase Successfully.", "Ok");	
			MainClass.TotalLives = MainClass.TotalLives + 40;
			eventParams.Add("Purchased", "40 Lives");
			FlurryAndroid.logEvent ("Store Purchases???", eventParams,false);
			Debug.Log("purchased product:-> "+purchase.productId);		
		}
		else if(purchase.productId == productIDs[3])
		{
			EtceteraAndroid.showAlert("Purchase Sucessfully", "80 Lives Purchase Successfully.", "Ok");	
			MainClass.TotalLives = MainClass.TotalLives + 80;
			eventParams.Add("Purchased", "80 Lives");
			FlurryAndroid.logEvent ("Store Purchases???", eventParams,false);
			Debug.Log("purchased product:-> "+purchase.productId);			
		}
		else if(purchase.productId == productIDs[4])
		{
			// Ad removal is persisted here, so inAppEvent is cleared and the alert click does
			// nothing extra; a restore shows its own alert and is not logged as a purchase.
			inAppEvent = false;
			PlayerPrefs.SetString("RemoveAdds","Purchased");
			MainMenu.isRemoveAddsPurchased = true;
			if(MainMenu.isRestoreEvent)
			{
				MainMenu.isRestoreEvent = false;
				EtceteraAndroid.showAlert("Restore Sucessful", "Remove Ads Restored Successfully.", "Ok");	
			}
			else 
			{
				EtceteraAndroid.showAlert("Purchase Sucessful", "Remove Ads Purchased Successfully.", "Ok");	
				eventParams.Add("Purchased", "RemoveAdds");
				FlurryAndroid.logEvent ("Store Purchases???", eventParams,false);
			}
			AdMobAndroid.destroyBanner();
		}
	}
	
	/// <summary>
	/// Runs for every alert button. It acts only after a purchase set inAppEvent, and then only
	/// with at least one life. In that case it saves TotalLives under LivesCount and builds the
	/// continue screen through the InGameUIHandler on the ScriptHolder object.
	/// </summary>
	private void alertButtonClicked( string text )
	{
		if(inAppEvent)
		{	
			if(MainClass.TotalLives > 0)
			{
				PlayerPrefs.SetInt("LivesCount",MainClass.TotalLives);
	            GameObject.Find("ScriptHolder").GetComponent<InGameUIHandler>().createContinueScreen();
			}
			inAppEvent = false;
		}
		Debug.Log( "alert button clicked: " + text );
	}
	
	
	// fired when a purchase fails
	private void PurchaseFailedEvent( string error )
	{
		Debug.Log("PurchaseFailedEvent---------->");
		EtceteraAndroid.hideProgressDialog();
		EtceteraAndroid.showAlert ("Purchase Failed", "Purchase Failed: "+error, "Ok");	
	}
	
	
	private void QueryInventoryFailedEvent( string error )
	{
		// Only logs the error.
		Debug.Log ("queryInventoryFailedEvent: " + error);
		Debug.Log("QueryInventoryFailedEvent---------->");
	}
	

	/// <summary>
	/// Handles the inventory reply that precedes a purchase. With isClickOnAds set and any owned
	/// purchase returned, ad removal is marked owned and the banner destroyed without buying.
	/// Otherwise product is bought, after first being consumed unless it is the ad-removal id, so
	/// lives items can be bought again.
	/// </summary>
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log ("queryInventorySucceededEvent---------->");
		Debug.Log (string.Format ("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Utils.logObject( purchases );
		// Any owned purchase counts here, not only the ad-removal id.
		if(purchases.Count > 0  && isClickOnAds)
		{
			PlayerPrefs.SetString("RemoveAdds","Purchased");
			MainMenu.isRemoveAddsPurchased = true;
			EtceteraAndroid.hideProgressDialog();
			if(MainMenu.isRestoreEvent)
			{
				MainMenu.isRestoreEvent = false;
				EtceteraAndroid.showAlert("Restore Sucessful", "Remove Ads Restored Successfully.", "Ok");	
			}
			else 
			{
				EtceteraAndroid.showAlert ("Alert...!!!", "Already Purchased.", "OK");	
			}
			AdMobAndroid.destroyBanner();
		}
		else
		{
				if(product != productIDs[4])
				{
					GoogleIAB.consumeProduct (product);
				}
				GoogleIAB.purchaseProduct(product);
				// Cleared once a purchase starts, so a later ad-removal success shows the purchase
				// alert rather than the restore alert.
				MainMenu.isRestoreEvent = false;
		}
		// Reset after either branch, so the next query starts without the ad-removal check.
		isClickOnAds = false;
	}
}
