/*
 * Drives the main menu scene: it swaps button fonts and scales on focus, routes button clicks by
 * the name of the clicked container's parent, and opens the high score, option, help and game lock
 * screens. A screen is instantiated off-screen, tweened into view, and the tween's completion
 * callback sets the engine's input layer; closing tweens it back out and destroys it. The currObj
 * field holds the one high score or option screen open at a time, and HelpObj holds the help
 * screen. Before a game starts, counters in PlayerPrefs may send a request to a web service and
 * may show a timed lock screen instead of loading the "InGame" level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour
{
	public GameObject HighScoreScreen;
	GameObject HighScoreObj;
	
	public GameObject OptionScreen;
	public GameObject HelpScreenPref;
	public GameObject GameLockScreenprefab;

	GameObject HelpObj;

	/// <summary>
	/// Set by nextScreen and read by nextScreenCreated, backScreen, backEvent and setSoundOption,
	/// so it must point at the open screen before any of those run.
	/// </summary>
	GameObject currObj;
	GameObject nextObj;
	
	SocialShare share;
	
	/// <summary>
	/// Set in Start from whether the "RemoveAdds" PlayerPrefs key exists, whatever its value; it
	/// decides whether a banner is created and whether the purchase and restore buttons start a
	/// store query.
	/// </summary>
	public static bool isRemoveAddsPurchased ;
	/// <summary>
	/// Reset to false in Start and set to true only by the Restore button before the store
	/// inventory query.
	/// </summary>
	public static bool isRestoreEvent;
	
	public exBitmapFont brownFont;
	public exBitmapFont yellowFont;

	public static string URL = "http://gameservice.example/api/client.php?";

	


	/// <summary>
	/// Builds a GET query from URL plus escaped "Key", "method" and "FacebookID" pairs and returns
	/// the parsed reply; callers treat a null result as a failed request.
	/// </summary>
	public static Dictionary<string, string> getAppResponse (String fbId)
	{
		String Key=WWW.EscapeURL ("API_KEY_PLACEHOLDER");
		String method = WWW.EscapeURL ("GetTotalAcceptRequest");
		fbId = WWW.EscapeURL (fbId);
	
		// URL already ends in "?", so the first pair is appended without a separator and the rest
		// are joined with "&".
		string url = URL+"Key="+Key+"&method="+method + "&FacebookID="+fbId;
		
		print("getAppResponse=================> "+url);
		
	 
		return JsonServiceParser.ServiceResult.GetData (url);
	}
	
	/// <summary>
	/// Same request as getAppResponse but with the "DeleteAcceptRequest" method; callers ignore its
	/// result.
	/// </summary>
	public static Dictionary<string, string> deleteAppResponse (String fbId)
	{
		String Key=WWW.EscapeURL ("API_KEY_PLACEHOLDER");
		String method = WWW.EscapeURL ("DeleteAcceptRequest");
		fbId = WWW.EscapeURL (fbId);
	
		string url = URL+"Key="+Key+"&method="+method + "&FacebookID="+fbId;
		
		print("deleteAppResponse=================> "+url);
		
		 
		
		return JsonServiceParser.ServiceResult.GetData (url);
	}
	
	
	
	/// <summary>
	/// Called once from Start. Once RestartCount has reached 5 and a fbId is saved, it asks the
	/// server how many requests were accepted; three or more clears the counter and alerts the
	/// player, but unlike checkPlayGameEvent it does not load a level.
	/// </summary>
	void checkFacebookResponse()
	{
			if (PlayerPrefs.GetInt ("RestartCount") >= 5) {
				
				print("PlayerPrefs.HasKey(fbId)==============="+ "> "  + PlayerPrefs.HasKey ("fbId"));
				
				
				if (PlayerPrefs.HasKey ("fbId")) {
			
				  string fbId = PlayerPrefs.GetString ("fbId");
			
				  Dictionary<string, string> ht = getAppResponse (fbId);
			
				  if (ht != null)
				  foreach (string key in ht.Keys) {
				
				  Debug.Log ("key=================> " + key);
			
				}
				
				if(ht!=null)
				{

				if (ht.ContainsKey ("message")) {

				// Only the exact text "Record Found" continues to the count check; any other
				// message is only printed.
				if (ht ["message"] == "Record Found") {
				
				if(ht.ContainsKey ("AcceptRqquestCount")){
				
				
				print("AcceptRqquestCount===========>"+ int.Parse ( ht ["AcceptRqquestCount"]));
					
				// int.Parse throws a FormatException if the server sends a value that isn't an
				// integer. Example: "3" or "4" passes, "2" leaves RestartCount unchanged.
				if (int.Parse ( ht ["AcceptRqquestCount"]) >= 3) {
					
					  // Dropping the counter below 5 means checkPlayGameEvent will load the game
					  // directly on the next Play.
					  PlayerPrefs.SetInt ("RestartCount", 0);
					
					deleteAppResponse (fbId);
					EtceteraAndroid.showAlert("Frog Vs. Flies","3 Friends Helped you!","OK");
					return;
                                      }
					
				}
			
			   }else{
               
			               Debug.Log("AcceptRqquestCount key not found");
               			   }
               
              		 }else{
                             print(" message fail! >>>>>"+ ht ["message"]) ;
                             }
                            
                           
                           print(ht ["message"]);

		  }else {
                       Debug.Log("message key not found");
                       }  
                       }else{
                             Debug.Log("dictionary is null!");
                            }	

				
			}
				
	}


	// Use this for initialization
	void Start ()
	{
		
		// Limits the stored high score list to five entries before any screen reads it.
		HighScoreManager.setMaxNoOfRecords (5);
		Debug.Log ("main menu");

		isRestoreEvent = false;
		if (PlayerPrefs.HasKey ("RemoveAdds")) {
			
			isRemoveAddsPurchased=true;
		}
		else{
			isRemoveAddsPurchased=false;
		}
		
		IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Base";

		// Each observed name matches a method on this class with a ButtonEventArgs parameter.
		NotificationCentre.AddObserver(this,"gotFocusEvent");
		NotificationCentre.AddObserver(this,"lostFocusEvent");
		NotificationCentre.AddObserver(this,"gotFocusEventOnGC");
		NotificationCentre.AddObserver(this,"lostFocusEventOnGC");		
		NotificationCentre.AddObserver(this,"mainMenuClickEvent");
		NotificationCentre.AddObserver(this,"highScoreClickEvent");
		NotificationCentre.AddObserver(this,"OptionsClickEvent");
		NotificationCentre.AddObserver(this,"HelpClickEvent");

		// Assumes an object named "IxlaVelShare" with a SocialShare component exists in the scene;
		// the Share button uses this reference.
		share = GameObject.Find("IxlaVelShare").GetComponent<SocialShare>();


		if (!isRemoveAddsPurchased) {
			AdMobAndroid.createBanner (AdMobAndroidAd.FULL_BANNER, AdMobAdPlacement.BOTTOM_CENTER);
		}
		SoundManager.PlayBGSound(0);
		
		checkFacebookResponse();
	}
	
	/// <summary>
	/// Focus handlers act on the parent of the event's container: these two swap the child "Text"
	/// font between yellowFont and brownFont.
	/// </summary>
	void gotFocusEvent(IxlaVel.Gaming.Engine.ButtonEventArgs arg)
	{
		GameObject btnWithText = arg.Container.transform.parent.gameObject;
		(btnWithText.transform.FindChild("Text")).GetComponent<exSpriteFont>().fontInfo = yellowFont;
	}
	
	void lostFocusEvent(IxlaVel.Gaming.Engine.ButtonEventArgs arg)
	{
		GameObject btnWithText = (arg.Container.transform.parent).gameObject;		
		(btnWithText.transform.FindChild("Text")).GetComponent<exSpriteFont>().fontInfo = brownFont;
	}

	/// <summary>
	/// These two tween the parent to 1.1 times its size over 0.2 seconds on focus and back to 1 on
	/// losing it.
	/// </summary>
	void gotFocusEventOnGC(IxlaVel.Gaming.Engine.ButtonEventArgs arg)
	{
		GameObject cont = (arg.Container.transform.parent).gameObject;	
		Vector3 s=new Vector3(1.1f,1.1f,1.1f);
		iTween.ScaleTo(cont,s,0.2f);
	}
	
	void lostFocusEventOnGC(IxlaVel.Gaming.Engine.ButtonEventArgs arg)
	{
		GameObject cont = (arg.Container.transform.parent).gameObject;	
		Vector3 s=new Vector3(1,1,1);		
		iTween.ScaleTo(cont,s,0.2f);
	}

	void mainMenuClickEvent(IxlaVel.Gaming.Engine.ButtonEventArgs arg)
	{
		// Buttons are told apart by their parent object's name, so renaming those objects in the
		// scene breaks the matching case.
		switch(arg.Container.transform.parent.gameObject.name)
		{
			case "PlayGame":
			
				// The analytics event carries one parameter with an empty value; only the event
				// name and key matter.
				var parameter = new Dictionary<string, string>();
								parameter.Add("Play Count", string.Empty);

				FlurryAndroid.logEvent("Total Play Count", parameter);
				
				checkPlayGameEvent();
				
				Debug.Log((arg.Container.transform.parent).gameObject.name);
				break;
			case "Share":
				
				string msg="Check out the wackiest game till date! Join the frog army "+ "and beat the hell out of those pesky flies!";
				share.Share(msg,"http://share.example/app");
				Debug.Log((arg.Container.transform.parent).gameObject.name);
				break;
			case "HighScore":
				// Screens start 15 units above the view and slide to the origin.
				nextScreen(HighScoreScreen,new Vector3(0,15,0));
				Debug.Log((arg.Container.transform.parent).gameObject.name);
				break;
			case "Settings":
				// The layer is switched to "Disable" here and replaced by "Option" once the
				// slide-in tween completes in nextScreenCreated.
				IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Disable";			
				nextScreen(OptionScreen,new Vector3(0,15,0));
				Debug.Log((arg.Container.transform.parent).gameObject.name);
				break;				
			case "Help":
				
				IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Disable";
				createHelpScreen();
				Debug.Log((arg.Container.transform.parent).gameObject.name);
				break;				
		}
	}

	/// <summary>
	/// Decides whether Play loads the "InGame" level or shows the lock screen. Below five restarts
	/// it loads at once; otherwise the server check can unlock it, and then a same-day timer
	/// decides.
	/// </summary>
	void checkPlayGameEvent()
	{
		if(PlayerPrefs.GetInt("RestartCount")>=5)
		{
			if (PlayerPrefs.GetInt ("RestartCount") >= 5) {
				
				print("PlayerPrefs.HasKey(fbId)==============="+ "> "  + PlayerPrefs.HasKey ("fbId"));
				
				
				if (PlayerPrefs.HasKey ("fbId")) {
			
				  string fbId = PlayerPrefs.GetString ("fbId");
			
				  Dictionary<string, string> ht = getAppResponse (fbId);
			
				  if (ht != null)
				  foreach (string key in ht.Keys) {
				
				  Debug.Log ("key=================> " + key);
			
				}

				if(ht!=null)
				{
				if (ht.ContainsKey ("message")) {

				if (ht ["message"] == "Record Found") {
				
				if(ht.ContainsKey ("AcceptRqquestCount")){
				
				
				print("AcceptRqquestCount===========>"+ int.Parse ( ht ["AcceptRqquestCount"]));
					
				if (int.Parse ( ht ["AcceptRqquestCount"]) >= 3) {
					
					  PlayerPrefs.SetInt ("RestartCount", 0);
					
					// The level load is requested before the delete request and alert, and the
					// method returns so the timer check below is skipped.
					Application.LoadLevel ("InGame");
					
					deleteAppResponse (fbId);
					EtceteraAndroid.showAlert("Frog Vs. Flies","3 Friends Helped you!","OK");
					return;
                                      }
					
				}
			
			   }else{
               
			               Debug.Log("AcceptRqquestCount key not found");
               			   }
               
              		 }else{
                             print(" message fail! >>>>>"+ ht ["message"]) ;
                             }
                            
                           
                           print(ht ["message"]);

		  }else {
                       Debug.Log("message key not found");
                       }  
                       
                       }else{
                             Debug.Log("dictionary is null!");
                            }	

				
			}
			
			
			
			
			// Compares the saved "GLockDate" with today's two-digit day of the month; any other
			// value resets the counter and loads the game.
			String GDate = PlayerPrefs.GetString ("GLockDate");
			
			string DateNow = System.DateTime.Now.ToString ("dd");
			
			if(GDate==DateNow)
			{
			
				float GLTimer = PlayerPrefs.GetFloat ("GLockTimer"); 
				
				// Adds a 25 minute wait, 1500 seconds, to the saved "GLockTimer", compared below
				// as seconds since midnight.
				GLTimer = GLTimer + 25*60;
				
				
				float secForHour = float.Parse (System.DateTime.Now.ToString ("HH")) *60* 60;
                
				float secforMin = float.Parse (System.DateTime.Now.ToString ("mm")) * 60;

				float secs = float.Parse (System.DateTime.Now.ToString ("ss"));

				// Example: at 14:05:30 this is 14*3600 + 5*60 + 30 = 50730. With a saved timer of
				// 49500 the limit is 51000, so the lock screen is shown; from 14:10:00 (51000) the
				// game loads.
				float currGTime = secForHour + secforMin  + secs;
				
				
				
				print("GLTimer=====> "+ GLTimer +" currGTime =========> " + currGTime);
				
				
				// A zero count clears the wait, so the comparison below always passes.
				if (PlayerPrefs.GetInt ("RestartCount") == 0) {
					GLTimer = 0;
				}
				
				if(currGTime>=GLTimer)
				{
					
					  PlayerPrefs.SetInt ("RestartCount", 0);
					
					Application.LoadLevel ("InGame");
					EtceteraAndroid.showProgressDialog(string.Empty,"Loading......");
				}
				else
				{
					Debug.Log(GLTimer +"mainMenuClickEvent===========>"+currGTime);
					// The lock screen is placed at z = -2 by createGameLockScreen and this menu
					// stays loaded behind it.
					createGameLockScreen();
				}
				
				
			}else {
                       
                       
                        PlayerPrefs.SetInt ("RestartCount", 0);
					
					Application.LoadLevel ("InGame");
					EtceteraAndroid.showProgressDialog(string.Empty,"Loading......");
               }
			
		}else{
		
		Application.LoadLevel ("InGame");
		EtceteraAndroid.showProgressDialog(string.Empty,"Loading......");
		}
	}

	void OptionsClickEvent(IxlaVel.Gaming.Engine.ButtonEventArgs arg)
	{
		
		string name=arg.Container.transform.parent.gameObject.name;
		switch(name)
		{
			case "Cancel":
			IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Disable";
				backScreen(new Vector3(0,-15,0));
				Debug.Log((arg.Container.transform.parent).gameObject.name);
				break;
			case "Sound":
			
			// The Sound button's own container holds the "SoundOn" and "SoundOff" children;
			// exactly one is active, matching SoundManager.IsGameSound after the toggle.
			Transform currContainer = arg.Container.transform.parent;
				
				if(SoundManager.IsGameSound)
				{
					(currContainer.FindChild("SoundOff")).gameObject.SetActive(true);
					(currContainer.FindChild("SoundOn")).gameObject.SetActive(false);
					SoundManager.IsGameSound = false;
					SoundManager.PauseSound();
				}
				else
				{
					(currContainer.FindChild("SoundOff")).gameObject.SetActive(false);
					(currContainer.FindChild("SoundOn")).gameObject.SetActive(true);
					SoundManager.IsGameSound = true;
					SoundManager.ResumeSound();
				}
				Debug.Log((arg.Container.transform.parent).gameObject.name);
				break;
			case "RemoveAd":
			
			// Both store buttons first check the connection, then show a progress dialog, set
			// StoreScript.isClickOnAds and the product id, and query the inventory. When the
			// purchase flag is already set they only show an alert.
			if(!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())   
            {
             
             				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");
             				
				
			 }else {
             				
             				 if (!isRemoveAddsPurchased) {
					EtceteraAndroid.showProgressDialog("RemoveAd","Processing......");
					StoreScript.isClickOnAds = true;
				StoreScript.product = "removeads.frogflies";
				GoogleIAB.queryInventory(StoreScript.productIDs );
				}else {
				                        EtceteraAndroid.showAlert("Alert...!!!","Already Purchased.","OK");
				       }
      			}
      			
		Debug.Log((arg.Container.transform.parent).gameObject.name);
				break;
			case "Restore":
				
			if(!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())   
            {
             
             				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");
             				
				
			 }else {
      				 if (!isRemoveAddsPurchased) {
					
      					EtceteraAndroid.showProgressDialog("Restore","Processing......");
      			// Marks the coming inventory result as a restore rather than a new purchase; only
      			// this branch sets the flag to true.
      			isRestoreEvent = true;
      				StoreScript.isClickOnAds = true;
				StoreScript.product = "removeads.frogflies";
				GoogleIAB.queryInventory(StoreScript.productIDs );
				}else {
				                        EtceteraAndroid.showAlert("Alert...!!!","Nothing to Restore!.","OK");
				       }
      			}
      			
		Debug.Log((arg.Container.transform.parent).gameObject.name);
				break;
			case "Help":
				IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Disable";
				createHelpScreen();
				// The option screen is destroyed at once without its slide-out tween, leaving the
				// help screen as the only overlay.
				GameObject.Destroy(currObj);
			
		var parameter = new Dictionary<string, string>();
								parameter.Add("Tutorial Screen", string.Empty);
								

				FlurryAndroid.logEvent("How To Play Visits", parameter);
				Debug.Log((arg.Container.transform.parent).gameObject.name);
				break;
			case "Back":
			IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Disable";
			backHelpScreen();
			Debug.Log((arg.Container.transform.parent).gameObject.name);
			break;			
			default:
				break;
		}	
	}
	
	void highScoreClickEvent(IxlaVel.Gaming.Engine.ButtonEventArgs arg)
	{
		// Handles the buttons on the high score screen; "Cancel" slides it back up before
		// backEvent destroys it.
		switch(arg.Container.transform.parent.gameObject.name)
		{
			
			case "Cancel":
			IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Disable";
				backScreen(new Vector3(0,-15,0));
				Debug.Log((arg.Container.transform.parent).gameObject.name);
				break;
			case "Challenge":
			
			 if(!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())   
            {
             
             				EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");
             				
				
			 }else {
			
				if(PlayerPrefs.HasKey("TotalPlayerFrogVsFly"))
				{
					string[] displayValue = HighScoreManager.displayHighScore("FrogVsFly");
			
					// displayValue[1] holds the score text; only its first line, the top score,
					// goes into the email body.
					string score = displayValue[1];
					EtceteraAndroid.showEmailComposer(string.Empty,"Beat my High score","Hey I just scored ("+score.Split('\n')[0]+") in “Frog Vs. Flies”, I think you should try it out once, the game is extremely fun and very interesting to play.<br/>url : http://share.example/app",true);
				}
				else
				{
					EtceteraAndroid.showAlert("Sorry...!!!","Please make some score in the game.","OK");
				}
				
			}
				
				
				
				Debug.Log((arg.Container.transform.parent).gameObject.name);
				break;
			case "GameCenter":
			
			if(!IxlaVel.Gaming.Engine.GameEngine.IsInternetConnection())   
            {
             
             EtceteraAndroid.showAlert("Sorry","Please check your Internet Connection...!!!","OK");
             				
				
			 }else {
			// Opens the leaderboard with a fixed numeric id.
			SwarmLeaderboard.showLeaderboard (16332);
			}
				Debug.Log((arg.Container.transform.parent).gameObject.name);
				break;
		}	
	}
	
	void createHelpScreen()
	{
		// The help prefab's animation calls HelpScreenCreated when done, which sets the layer to
		// "Help" again.
		HelpObj = Instantiate(HelpScreenPref) as GameObject;
		IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Help";
	}
	
	// Gets called via the Prefab as Animation Complete
	void HelpScreenCreated()
	{
		// Move to Top layer
		
		IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Help";
	}
	
	/// <summary>
	/// Only undoes createHelpScreen; currObj is left untouched.
	/// </summary>
	void backHelpScreen()
	{
		// Move to Base Layer
		IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Base";
		
		// GC
		GameObject.Destroy(HelpObj);
	}
	
	void nextScreen(GameObject currPref,Vector3 pos)
	{				
		// Unity names a copy after its prefab with "(Clone)" appended, so cutting at the first "("
		// restores the prefab name that nextScreenCreated and the click handlers compare against.
		currObj = (GameObject)Instantiate (currPref);
		currObj.transform.position = pos;
		
		currObj.name = currObj.name.Split('(')[0];
		
		// The 0.4 second ease-out-back slide calls nextScreenCreated on this menu object, not on
		// the moving screen, when it ends.
		iTween.MoveTo(currObj,iTween.Hash("position",Vector3.zero,"time",0.4f,"easetype",
		iTween.EaseType.easeOutBack,"oncomplete","nextScreenCreated",
		"oncompletetarget",gameObject));
		
		// Content is filled right after instantiation, so it is in place during the slide-in.
		if(currObj.name == "HighScoreScreen")
		{
			#region High Score
			setHighScoreValues(currObj);
			#endregion
		}
		else if(currObj.name == "OptionScreen")
		{
			setSoundOption();
		}
		
	}
	
	/// <summary>
	/// Shows the sound icon that matches SoundManager.IsGameSound when the option screen opens,
	/// looking up its children by name.
	/// </summary>
	void setSoundOption()
	{
		if(SoundManager.IsGameSound)
			{
				(currObj.transform.FindChild("Sound").FindChild("SoundOff")).gameObject.SetActive(false);
				(currObj.transform.FindChild("Sound").FindChild("SoundOn")).gameObject.SetActive(true);
			}
			else
			{
				(currObj.transform.FindChild("Sound").FindChild("SoundOff")).gameObject.SetActive(true);
				(currObj.transform.FindChild("Sound").FindChild("SoundOn")).gameObject.SetActive(false);
			}
			
	}
	
	/// <summary>
	/// The layer is set only after the slide-in ends, so buttons on the new screen stay on the
	/// "Disable" layer until then.
	/// </summary>
	void nextScreenCreated()
	{
		// Move to Top layer
		
		if(currObj.name == "HighScoreScreen")
		{
			IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "HighScore";
		}
		else if(currObj.name == "OptionScreen")
		{
			IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Option";
		}
	}
	
	/// <summary>
	/// Slides currObj to pos with an ease-in-back tween; backEvent then resets the layer to "Base"
	/// and destroys it, so currObj must still be set when the tween ends.
	/// </summary>
	void backScreen(Vector3 pos)
	{
		iTween.MoveTo(currObj,iTween.Hash("position",pos,"time",0.4f,"easetype",
		iTween.EaseType.easeInBack,"oncomplete","backEvent",
		"oncompletetarget",gameObject));
	}
	
	// Gets called via the Prefab as Animation Complete
	void backEvent()
	{
		// Move to Base Layer
		IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "Base";
		
		// GC
		GameObject.Destroy(currObj);
	}
	
	void highScoreGoBack()
	{
		
	}
	
	/// <summary>
	/// If the "TotalPlayerFrogVsFly" key is absent, the text fields keep whatever the prefab holds;
	/// otherwise index 0 fills the names and index 1 the scores.
	/// </summary>
	void setHighScoreValues(GameObject HSObj)
	{
		if(!PlayerPrefs.HasKey("TotalPlayerFrogVsFly"))	
		{
			print("Leaderboard not available");
		}
		else
		{

			 print("Leaderboard  available");
			string[] displayValue = HighScoreManager.displayHighScore("FrogVsFly");
			
			(HSObj.transform.FindChild("ScoreBoardText").FindChild("PlayerName")).GetComponent<exSpriteFont>().text 
				= displayValue[0];
				
			(HSObj.transform.FindChild("ScoreBoardText").FindChild("PlayerScore")).GetComponent<exSpriteFont>().text 
				= displayValue[1];
		}
	}
	
	void createGameLockScreen()
	{
		// z = -2 places the lock screen's copy in front of the menu objects.
		GameObject obj = (GameObject)Instantiate (GameLockScreenprefab);	
		obj.transform.position = new Vector3(0,0,-2);		
	}	
}
