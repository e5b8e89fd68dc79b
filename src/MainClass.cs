/*
 * Holds the game's shared state in static fields and runs a per-frame state machine over
 * GamePlayState. Awake resets the run's score and fly count and seeds five lives on first run;
 * Start enters the tutorial state when the Tuts_1 key is absent and otherwise starts play. In
 * GamePlay, Update drives swipes and flies, adds a frog every ten caught flies while fewer than
 * four exist, and schedules the game over screen. GameResume and GameContinue count down three
 * seconds of real time before play resumes, and InGameUIHandler sets gamePStateObj and resumeTime
 * to start them.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class MainClass : MonoBehaviour
{
	public SwipeDetector sDetectorRef;
	public GridManager gManagerRef;
	public FliesMangaer fliesManagerRef;
	public FrogManager frogManagerRef;
	public GameObject resumeTimer;
	
	public Color[] colorArray;
	/// <summary>
	/// TotalPoints and CatchTotalFlies are reset in Awake, while TotalLives is loaded from
	/// PlayerPrefs by setLivesValues.
	/// </summary>
	public static int TotalPoints;
	public static int CatchTotalFlies;
	public static int TotalLives;
	public static bool isGameOver;
	public static bool isGamePause;
	/// <summary>
	/// Real-time moment at which a resume or continue countdown began.
	/// </summary>
	public float resumeTime;
	public GameObject LiveParentObj;
	
	public static bool isLiveTutorial;
	public static int NoOfFlies;
	
	public enum GamePlayState {
		GameInit,
		GamePlay,
		GamePause,
		GameResume,
		GameContinue,
		GameOver,
		GameWin,
		GameHelp,
		GameIdle
	};
	
	public static GamePlayState gamePStateObj;
	// Use this for initialization
	void Awake ()
	{
		NoOfFlies = 0;
		// First run grants five lives; later runs keep the saved count.
		if(!PlayerPrefs.HasKey("LivesCount")){
			PlayerPrefs.SetInt("LivesCount", 5);
		}
		TotalPoints = 0;
		CatchTotalFlies=0;
		colorArray = new Color[4];
		colorArray [0] = Color.red;
		colorArray [1] = Color.yellow;
		colorArray [2] = Color.green;
		colorArray [3] = Color.blue;
		sDetectorRef = GetComponent<SwipeDetector> ();
		gManagerRef = GetComponent<GridManager> ();
		fliesManagerRef = GetComponent<FliesMangaer>();
		frogManagerRef = GetComponent<FrogManager>();
	}

	public void setLivesValues(){
		// Loads the saved lives and updates the LifeText label; the lives panel is hidden at zero.
		if(PlayerPrefs.HasKey("LivesCount")){
			TotalLives = PlayerPrefs.GetInt("LivesCount");
		}
		LiveParentObj.transform.FindChild("LifeText").GetComponent<exSpriteFont>().text = TotalLives.ToString();
		if(TotalLives > 0){
			LiveParentObj.SetActive(true);
		}else{
			LiveParentObj.SetActive(false);
		}
	}


	void Start ()
	{
		 isLiveTutorial = false;
		 GameEngine.CurrentLayer = "HUD";
		 FlyMovements.isTutorialScreen = false; 
		 setLivesValues();
		 SoundManager.PlayBGSound(1);
		 isGameOver= false;	
		 isGamePause= false;	
		 gManagerRef.initGridManager();
		
		if(!PlayerPrefs.HasKey("Tuts_1")){
			 GameEngine.CurrentLayer = "Disable";
			 gamePStateObj = GamePlayState.GameHelp;
			 FlyMovements.isTutorialScreen = true; 
			 isLiveTutorial = true; 
		}else{
			gamePStateObj = GamePlayState.GamePlay;
		}
		
		
		
		if(!MainMenu.isRemoveAddsPurchased){
			AdMobAndroid.createBanner (AdMobAndroidAd.smartBanner,AdMobAdPlacement.BottomCenter);
		}
	
		EtceteraAndroid.hideProgressDialog();	
	}
	
	
	void GameOver(){
		GetComponent<InGameUIHandler>().createGameOverScreen();
	}
	
	// Update is called once per frame
	void Update (){

		switch (gamePStateObj) {
		case GamePlayState.GameInit:
			break;
		case GamePlayState.GamePlay:
			if (isGameOver) {
				gamePStateObj = GamePlayState.GameOver;
				// Switching to GameOver first means this branch runs only once; the screen appears
				// 0.7 seconds later.
				Invoke("GameOver", 0.7f);
				Debug.Log("GameOver!");
			}
			sDetectorRef.mouseSwipeUpdate (); 
			fliesManagerRef.flyUpdate();
			// Every ten caught flies adds a frog, up to four, and clears the progress bar and the
			// fly count.
			if(CatchTotalFlies >= 10 && gManagerRef.FrogList.Count < 4){
				frogManagerRef.ProgressBar.renderer.material.SetFloat("_Progress",0);
				gManagerRef.createNextFrog();
				CatchTotalFlies = 0;
			}
			break;
		case GamePlayState.GamePause:
			break;
		case GamePlayState.GameResume:
			print("GamePlayState.GameResume: "+Mathf.CeilToInt(Time.realtimeSinceStartup - resumeTime));
			// The label shows 4 minus the elapsed real seconds rounded up: 0.5 s shows 3, 1.5 s
			// shows 2 and 2.5 s shows 1. Real time is used because timeScale is 0 while paused.
			resumeTimer.GetComponent<exSpriteFont>().text = (4 - Mathf.CeilToInt(Time.realtimeSinceStartup - resumeTime)).ToString();
			if(Time.realtimeSinceStartup - resumeTime >= 3){
				print("GamePlayStat555e.GameResume: "+Time.realtimeSinceStartup);
				Time.timeScale = 1;
				GameEngine.CurrentLayer = "HUD";
				gamePStateObj = GamePlayState.GamePlay;	
				resumeTimer.renderer.enabled = false;
				SoundManager.ResumeSound();
				isGamePause= false;	
			}
			break;
		case GamePlayState.GameContinue:
			resumeTimer.GetComponent<exSpriteFont>().text = (4 - Mathf.CeilToInt(Time.realtimeSinceStartup - resumeTime)).ToString();
			// gamePlayContinue sets the state back to GamePlay, so this block runs only once.
			if(Time.realtimeSinceStartup - resumeTime >= 3){
				resumeTimer.renderer.enabled = false;
				GetComponent<InGameUIHandler>().gamePlayContinue();
				SoundManager.PlayBGSound(1);
			}
			break;
		case GamePlayState.GameWin:
			break;
		case GamePlayState.GameOver:
			break;
		case GamePlayState.GameHelp:
			
			sDetectorRef.helpSwipeUpdate ();
			fliesManagerRef.flyUpdate();
	
			break;
		case GamePlayState.GameIdle:
			
			break;
		}
	}
	
	
}
