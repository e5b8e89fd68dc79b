/*
 * Runs the in-game overlay screens (pause, game over, continue, store and game lock) and reacts to
 * their button presses. Start registers this component with NotificationCentre for six named
 * events, and each handler picks its action from the name of the pressed button's parent object.
 * Game over freezes Time.timeScale and counts restarts in PlayerPrefs; from the fifth game over it
 * also stores a lock time, and Play Again then either reloads the level or shows the lock screen
 * until that time passes. Pause and continue hand off to MainClass by setting its shared state and
 * resumeTime, and MainClass.Update runs the countdown before play restarts. currObj holds the
 * latest game over or pause overlay so other methods can hide, show or destroy it.
 */
using UnityEngine;
using System.Collections;
using IxlaVel.Gaming.Engine;
using System.Collections.Generic;

public class InGameUIHandler : MonoBehaviour {
	
	/// <summary>
	/// Overlay prefabs; the game over and pause prefabs must contain the child objects looked up by
	/// name below, such as ScoreText/ScoreText and Sound/SoundOn.
	/// </summary>
	public GameObject GameOverPrefab;
	public GameObject PausePrefab;
	public GameObject StoreScreenPrefab;
	public GameObject GameLockScreenprefab;
	public GameObject ContinueScreenPrefab;
	
	/// <summary>
	/// Latest game over or pause overlay; pauseScreenGoBack destroys it, the lock screen hides it,
	/// and cancelGameLockScreen shows it again or builds a fresh game over screen when it is null.
	/// </summary>
	private GameObject currObj;
	
	
	/// <summary>
	/// Fonts swapped onto a button's Text child: yellow while it has focus, brown once focus is
	/// lost.
	/// </summary>
	public exBitmapFont brownFont;
	public exBitmapFont yellowFont;
	
	private SocialShare share;
	void Start () {
		// Seeds the game-over counter that createGameOverScreen increments and checkPlayGameEvent
		// reads to decide when play is locked.
		if(!PlayerPrefs.HasKey("RestartCount")){
			PlayerPrefs.SetInt("RestartCount",0);
		}
		
		// Registers this component for six button events, each named like the handler method below
		// that receives it.
		NotificationCentre.AddObserver (this, "gotFocusEvent");
		NotificationCentre.AddObserver (this, "lostFocusEvent");
		NotificationCentre.AddObserver (this, "GameOverClickEvent");
		NotificationCentre.AddObserver (this, "PauseScreenClickEvent");
		NotificationCentre.AddObserver (this, "StoreUIClickEvent");
		NotificationCentre.AddObserver (this, "ContinueScreenEvent");
		
		
		// The Share button depends on a scene object named IxlaVelShare with a SocialShare
		// component; GameObject.Find returns null when no such object exists.
		share = GameObject.Find("IxlaVelShare").GetComponent<SocialShare>();
		
	}
	
	void gotFocusEvent(ButtonEventArgs arg){
		// The button's visual root is the parent of the event container, and its Text child's font
		// is swapped to show focus.
		GameObject go = arg.Container.transform.parent.gameObject;
		
		go.transform.FindChild("Text").GetComponent<exSpriteFont>().fontInfo = yellowFont;
		
	}
	
	void lostFocusEvent(ButtonEventArgs arg){
		GameObject go = arg.Container.transform.parent.gameObject;
		go.transform.FindChild("Text").GetComponent<exSpriteFont>().fontInfo = brownFont;
	}
	
	void GameOverClickEvent(ButtonEventArgs arg){
		
		// The action is chosen by the name of the pressed button's parent object, so if those
		// objects are renamed in the prefab, no case matches.
		switch(arg.Container.transform.parent.gameObject.name){
		case "PlayAgain":
			checkPlayGameEvent();
			
			// Analytics event for each Play Again press, logged whether checkPlayGameEvent
			// reloaded the level or showed the lock screen.
			Dictionary<string, string> parameter = new Dictionary<string, string>();
			parameter.Add("Play Count", string.Empty);
			FlurryAndroid.logEvent("Total Play Count", parameter);
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Share":
			
			// The share text embeds the final score from MainClass.TotalPoints.
			string msgStr = "Hey I just scored ("+MainClass.TotalPoints.ToString()+") in “Frog Vs. Flies”, I think you should try it out once, the game is extremely fun and very interesting to play.";
			share.Share(msgStr, "http://app-link.example/share");
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "MainMenu":
			
			// Game over left timeScale at 0, and since it is a global setting that persists across
			// scene loads, it is reset before the menu loads.
			Time.timeScale = 1;
			Application.LoadLevel("Menu");
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
	}
	
	/// <summary>
	/// Decides whether Play Again may reload the level. Below five game overs it reloads at once;
	/// at five or more it first checks a stored server response and then the lock time written by
	/// createGameOverScreen, showing the lock screen while play is still locked.
	/// </summary>
	void checkPlayGameEvent(){
		if(PlayerPrefs.GetInt("RestartCount")>=5){
			
			//------------------------------- check for request...!!
			if(PlayerPrefs.HasKey("fbId")){	
			 	 string strId = PlayerPrefs.GetString("fbId");
			 	  Dictionary<string, string> dict = MainMenu.getAppResponse(strId);
			 	  if(dict!=null){
			 	  if(dict.ContainsKey("message")){
				 	  if(dict["message"]== "Record Found"){
				 	      if(dict.ContainsKey("AcceptRqquestCount")){
					 	      print("AcceptRqquestCount===========>"+int.Parse(dict["AcceptRqquestCount"]));
					 	      if(int.Parse(dict["AcceptRqquestCount"]) >= 3){
						 	      Time.timeScale = 1;
						 	      PlayerPrefs.SetInt("RestartCount",0);
					 		      Application.LoadLevel("InGame");
							 	  MainMenu.deleteAppResponse(strId);
						 	      EtceteraAndroid.showAlert("Frog Vs. Flies","3 Friends Helped you!","OK");
						 	      return;
					 	      }
				 	      }else{
				 	          Debug.Log("AcceptRqquestCount key not found");
				 	      }
	               	  }else{
	                         print(" message fail! >>>>>" + dict["message"]);
	               	  }
						print(dict["message"]);
	                    }else{
	                     	  Debug.Log("message key not found");
	                    }

			 	  }
			 	 else
			 	 {
			 	  	Debug.Log("dictionary is null!");
			 	  }
				  
			  }
			
			// GLockDate holds only the day of the month, so the lock applies only while that day
			// number matches today's; otherwise play unlocks and the counter resets.
			if(PlayerPrefs.GetString("GLockDate")== System.DateTime.Now.ToString("dd")){
				
				 // The unlock time is the stored lock moment plus 1500 seconds, which is 25
				 // minutes.
				 float lockTime = PlayerPrefs.GetFloat("GLockTimer");
				 lockTime +=1500f;
				 
				// Current time as seconds since midnight: at 14:30:15 this is (14*60+30)*60+15 =
				// 52215, on the same scale as GLockTimer; a lock stored at 52215 unlocks from
				// 53715.
				float _tempTime = (float.Parse(System.DateTime.Now.ToString("HH")) * 60) + float.Parse(System.DateTime.Now.ToString("mm"));
	       	 	 _tempTime = (_tempTime*60) + float.Parse(System.DateTime.Now.ToString("ss"));
				 
				 if(PlayerPrefs.GetInt("RestartCount")==0){
					  lockTime = 0;
				 }
				print("GLTimer=====> "+lockTime+" currGTime =========> "+_tempTime);
				
				if(_tempTime >= lockTime) {
					Time.timeScale = 1;
					PlayerPrefs.SetInt("RestartCount",0);
					Application.LoadLevel("InGame");
					
					EtceteraAndroid.showProgressDialog("", "Loading......");
				}else{
					Debug.Log(lockTime+"mainMenuClickEvent===========>"+_tempTime);
					// Still locked: the lock screen is shown and the current overlay is hidden
					// behind it.
					createGameLockScreen();
				}
			}else{
				 Time.timeScale = 1;
				 PlayerPrefs.SetInt("RestartCount",0);
				 Application.LoadLevel("InGame");
				EtceteraAndroid.showProgressDialog("", "Loading......");
			}
			
		}else{
			// Below the limit the counter is kept, so each further game over moves it closer to
			// the lock.
			Time.timeScale = 1;
			Application.LoadLevel("InGame");
			EtceteraAndroid.showProgressDialog("", "Loading......");
		}
	}
	
	
	
	/// <summary>
	/// Pause freezes gameplay by zeroing timeScale and pausing sound; Resume does not unfreeze
	/// directly but starts MainClass's three-second GameResume countdown.
	/// </summary>
	void PauseScreenClickEvent(ButtonEventArgs arg){
		
		print("pause screen====================> ");
		switch(arg.Container.transform.parent.gameObject.name){
		case "Pause":
			MainClass.gamePStateObj = MainClass.GamePlayState.GamePause;
			createPauseScreen();
			Time.timeScale = 0;
			SoundManager.PauseSound();
			MainClass.isGamePause = true;
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Resume":
			pauseScreenGoBack();
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Sound":
			// Sound flips both the global sound flag and the effects mute, and swaps which of the
			// SoundOn and SoundOff icons is visible.
			Transform _tempSoundBtnTransform = arg.Container.transform.parent;
			if(SoundManager.IsGameSound){
				_tempSoundBtnTransform.FindChild("SoundOff").gameObject.SetActive(true);
				_tempSoundBtnTransform.FindChild("SoundOn").gameObject.SetActive(false);
				SoundManager.IsGameSound = false;
				_SFXController.Mute(true);
			}else{
				_tempSoundBtnTransform.FindChild("SoundOff").gameObject.SetActive(false);
				_tempSoundBtnTransform.FindChild("SoundOn").gameObject.SetActive(true);
				SoundManager.IsGameSound = true;
				_SFXController.Mute(false);
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "MainMenu":
			
			// Pause set timeScale to 0, and it persists across scenes, so it is reset before the
			// menu loads.
			Time.timeScale = 1;
			Application.LoadLevel("Menu");
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
	}
	
	/// <summary>
	/// Store overlay built by createStoreScreen and destroyed by Back and by createContinueScreen.
	/// </summary>
	private GameObject StoreUIScreen;
	void StoreUIClickEvent(ButtonEventArgs arg){
		
		switch(arg.Container.transform.parent.gameObject.name){
		// Each lives pack checks connectivity, shows a progress dialog, records its product id in
		// StoreScript.product and then queries the inventory for StoreScript.productIDs; the four
		// cases differ only in that id.
		case "5Lives":
			
			if(GameEngine.IsInternetConnection() == false){
				EtceteraAndroid.showAlert("Sorry", "Please check your Internet Connection...!!!", "OK");
			}else{
				EtceteraAndroid.showProgressDialog("", "Processing......");
				StoreScript.product= "5lives.frogflies";
				GoogleIAB.queryInventory(StoreScript.productIDs);
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "15Lives":
			
			if(GameEngine.IsInternetConnection() == false){
				EtceteraAndroid.showAlert("Sorry", "Please check your Internet Connection...!!!", "OK");
			}else{
				EtceteraAndroid.showProgressDialog("", "Processing......");
				StoreScript.product= "15lives.frogflies";
				GoogleIAB.queryInventory(StoreScript.productIDs);
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "40Lives":
			
			if(GameEngine.IsInternetConnection() == false){
				EtceteraAndroid.showAlert("Sorry", "Please check your Internet Connection...!!!", "OK");
			}else{
				EtceteraAndroid.showProgressDialog("", "Processing......");
				StoreScript.product= "40lives.frogflies";
				GoogleIAB.queryInventory(StoreScript.productIDs);
			}
			Debug.Log(arg.Container.name);
			break;
		case "80Lives":
			
			if(GameEngine.IsInternetConnection() == false){
				EtceteraAndroid.showAlert("Sorry", "Please check your Internet Connection...!!!", "OK");
			}else{
				EtceteraAndroid.showProgressDialog("", "Processing......");
				StoreScript.product= "80lives.frogflies";
				GoogleIAB.queryInventory(StoreScript.productIDs);
			}
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "Back":
			
			// Back rebuilds the game over screen with the final score and removes the store.
			currObj = Instantiate(GameOverPrefab) as GameObject;
			currObj.transform.FindChild("ScoreText").FindChild("ScoreText").GetComponent<exSpriteFont>().text = MainClass.TotalPoints.ToString();
			GameEngine.CurrentLayer = "Base";
			Object.Destroy(StoreUIScreen);
			
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
	}
	
	void ContinueScreenEvent(ButtonEventArgs arg){
		switch(arg.Container.transform.parent.gameObject.name){
		// Yes starts the continue countdown: in GameContinue state MainClass.Update counts from
		// resumeTime and calls gamePlayContinue after three seconds. The container's grandparent
		// is the continue screen's root, so destroying it closes the screen.
		case "Yes":
			GetComponent<MainClass>().resumeTimer.renderer.enabled = true;
			GetComponent<MainClass>().resumeTime = Time.realtimeSinceStartup;
			MainClass.gamePStateObj = MainClass.GamePlayState.GameContinue;
			Object.Destroy(arg.Container.transform.parent.parent.gameObject);
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		case "No":
			// No falls back to the game over screen showing the current score.
			currObj = Instantiate(GameOverPrefab) as GameObject;
			currObj.transform.FindChild("ScoreText").FindChild("ScoreText").GetComponent<exSpriteFont>().text = MainClass.TotalPoints.ToString();
			GameEngine.CurrentLayer = "Base";
			Object.Destroy(arg.Container.transform.parent.parent.gameObject);
			Debug.Log(arg.Container.transform.parent.gameObject.name);
			break;
		}
	}
	
	/// <summary>
	/// Called by MainClass once the continue countdown ends: it spends one life, saves the count,
	/// revives every frog and restarts play. The restart counter is also reset, so continuing
	/// clears progress toward the lock.
	/// </summary>
	public void gamePlayContinue(){
		PlayerPrefs.SetInt("RestartCount",0);
		GameEngine.CurrentLayer = "HUD";
		MainClass.TotalLives -= 1;
		PlayerPrefs.SetInt("LivesCount", MainClass.TotalLives);
		GetComponent<MainClass>().setLivesValues();
		// Re-enables each frog, resets its animation and turns on the collider of its first child
		// tagged "frog"; any later tagged children are left as they are.
		for(int i=0;i< GetComponent<GridManager>().FrogList.Count;i++){
		    GetComponent<GridManager>().FrogList[i].SetActive(true);
			Transform frogTransform =  GetComponent<GridManager>().FrogList[i].transform;
			frogTransform.GetComponent<FrogAnimationController>().resetFrogAnim();
			foreach(Transform child in frogTransform){
				if(child.tag == "frog"){
					child.collider.enabled = true;
					break;
				}
			}
		}
		MainClass.gamePStateObj = MainClass.GamePlayState.GamePlay;
		MainClass.isGameOver = false;
		// Time is unfrozen last, after the state and flags are back to play.
		Time.timeScale = 1;
	}
	
	
	/// <summary>
	/// Logs time since the level loaded as a bucket; 420 seconds is 7 minutes, which falls in "5 to
	/// 10 minutes".
	/// </summary>
	void gamePlayTime(){
		
		 Dictionary<string, string> dict = new Dictionary<string, string>();
		 if(Time.timeSinceLevelLoad / 60 < 5){
		 	   dict.Add("1 to 5 minutes", string.Empty);
			   print("Less Then 5 ="+Time.timeSinceLevelLoad / 60);
		 }else if(Time.timeSinceLevelLoad / 60 < 10){
		 	   dict.Add("5 to 10 minutes", string.Empty);
			   print("Less Then 10 ="+Time.timeSinceLevelLoad / 60);
		 }else if(Time.timeSinceLevelLoad / 60 < 20){
		 	   dict.Add("10 to 20 minutes", string.Empty);
			   print("Less Then 20 ="+Time.timeSinceLevelLoad / 60);
		 }else{
		 	  dict.Add("20+ minutes", string.Empty);
			  print("More Then 20 ="+Time.timeSinceLevelLoad / 60);
		 }
		 
		 FlurryAndroid.logEvent("Overall play time average", dict); 
	}
	
	/// <summary>
	/// Reached through MainClass.GameOver. Freezes time, submits the score, saves a positive score
	/// locally and counts this game over; from the fifth on it records the lock moment and day that
	/// checkPlayGameEvent reads. A continue screen is offered while lives remain; otherwise the
	/// lock screen (fifth or later) or the store is shown.
	/// </summary>
	public void createGameOverScreen(){
		SoundManager.PlaySound(4);
		Time.timeScale = 0;
		
		SwarmLeaderboard.submitScore(16332, MainClass.TotalPoints);
		if(MainClass.TotalPoints > 0){
			HighScoreManager.saveHighScore(MainClass.TotalPoints, "Me", "FrogVsFly");
		}
		
		
		int restCount = PlayerPrefs.GetInt("RestartCount");
		restCount++;
		PlayerPrefs.SetInt("RestartCount",restCount);
		print("restartCount================>"+restCount);
		if(restCount>=5){
			
			// Seconds since midnight, as in checkPlayGameEvent; 09:05:30 gives (9*60+5)*60+30 =
			// 32730.
			float _tempTime = (float.Parse(System.DateTime.Now.ToString("HH")) * 60) + float.Parse(System.DateTime.Now.ToString("mm"));
	        _tempTime = (_tempTime*60) + float.Parse(System.DateTime.Now.ToString("ss"));
			
			PlayerPrefs.SetFloat("GLockTimer", _tempTime);
			
			// Only the two-digit day of the month is stored, and checkPlayGameEvent compares it
			// with today's.
			PlayerPrefs.SetString("GLockDate",System.DateTime.Now.ToString("dd"));
			print("LockGame=================>"+_tempTime);
			
			
			if(MainClass.TotalLives > 0){
				Instantiate(ContinueScreenPrefab);
				GameEngine.CurrentLayer = "Continue";
			}else{
				createGameLockScreen();
			}
			
			
		}else{
			if(MainClass.TotalLives > 0){
				Instantiate(ContinueScreenPrefab);
				GameEngine.CurrentLayer = "Continue";
			}else{
				createStoreScreen();
			}
		}
			
		// Stops all sound after a 1.2 second wait from GameEngine.Wait.
		StartCoroutine(InvokeStopSound());
    }
	
	IEnumerator InvokeStopSound(){
    	yield return StartCoroutine(GameEngine.Wait (1.2f));
		SoundManager.StopSound();
    }
	
	void gameOverScreenCreated(){
		GameEngine.CurrentLayer = "Base";
	}
	
	void createPauseScreen(){
		
		// The sound icons are set to match the current sound flag when the screen opens.
		currObj = Instantiate(PausePrefab) as GameObject;
		GameEngine.CurrentLayer = "Base";
		if(SoundManager.IsGameSound){
			currObj.transform.FindChild("Sound").FindChild("SoundOff").gameObject.SetActive(false);
			currObj.transform.FindChild("Sound").FindChild("SoundOn").gameObject.SetActive(true);
		}else{
			currObj.transform.FindChild("Sound").FindChild("SoundOff").gameObject.SetActive(true);
			currObj.transform.FindChild("Sound").FindChild("SoundOn").gameObject.SetActive(false);
		}
		
	}
	
	void pauseScreenCreated(){
		GameEngine.CurrentLayer = "Base";
	}
	
	/// <summary>
	/// Removes the pause overlay and starts the GameResume countdown; timeScale stays 0 until
	/// MainClass.Update finishes it, which is why the countdown uses real time.
	/// </summary>
	void pauseScreenGoBack(){
		Destroy(currObj);
		GetComponent<MainClass>().resumeTimer.renderer.enabled = true;
		GetComponent<MainClass>().resumeTime = Time.realtimeSinceStartup;
		MainClass.gamePStateObj = MainClass.GamePlayState.GameResume;
	}
	
	void pauseScreenBacked(){
		Time.timeScale = 1;
		GameEngine.CurrentLayer = "HUD";
		Destroy(currObj);
	}
	
	void createStoreScreen(){
		GameEngine.CurrentLayer = "Store";
		StoreUIScreen = Instantiate(StoreScreenPrefab) as GameObject;
		// Placed at z -1; the lock screen below uses z -2.
		StoreUIScreen.transform.position = new Vector3(20,20,-1);
		
	}
	
	void createGameLockScreen(){
		GameObject gameLockObj = Instantiate(GameLockScreenprefab) as GameObject;
		gameLockObj.transform.position = new Vector3(20,20,-2);
		// The lock screen gets this object as its script holder, and any open overlay is hidden
		// until cancelGameLockScreen shows it again.
		gameLockObj.GetComponent<GameLockTimerClass>().ScriptHolderObj = gameObject;
		if(currObj!=null)
		{
			currObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows the hidden overlay again; if currObj is null (Unity also reports destroyed objects as
	/// null), a game over screen with the score is built instead.
	/// </summary>
	public void cancelGameLockScreen(){
		if(currObj!=null)
		{
			currObj.SetActive(true);
		}else{
			currObj = Instantiate(GameOverPrefab) as GameObject;
			currObj.transform.FindChild("ScoreText").FindChild("ScoreText").GetComponent<exSpriteFont>().text = MainClass.TotalPoints.ToString(); 
			GameEngine.CurrentLayer = "Base";
		}
	}
	
	/// <summary>
	/// Closes the store and starts the continue countdown with freshly loaded lives, through the
	/// same GameContinue path as the Yes button.
	/// </summary>
	public void createContinueScreen(){
		Destroy(StoreUIScreen);
		GetComponent<MainClass>().setLivesValues();
	    GetComponent<MainClass>().resumeTimer.renderer.enabled = true;
		GetComponent<MainClass>().resumeTime = Time.realtimeSinceStartup;
		MainClass.gamePStateObj = MainClass.GamePlayState.GameContinue;
	}
}
