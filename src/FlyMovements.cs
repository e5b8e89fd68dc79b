/*
 * Drives one fly each frame: LateUpdate starts FliesMovementUpdate, which runs straight to its
 * only yield, acting as a per-frame update. It syncs audio mute with pause and sound settings,
 * then acts on flyTypeObj: Move falls through linearMovement, while Tuts states wait on the static
 * isTapTutorial and isSwipeTutorial flags to close overlays and advance. linearMovement raycasts
 * for a frog and has FliesMangaer swap a timer fly's color. The static flags are shared by every
 * fly, and Start resets three of them whenever a fly spawns.
 */
using UnityEngine;
using System.Collections;
using com.qozix;

public class FlyMovements : MonoBehaviour {

	public enum FlyType{ Tuts_1, Tuts_2, Tuts_3, Tuts_4, Tuts_5, Tuts_6, Tuts_7, Move, Die, Idle}
	public FlyType flyTypeObj = FlyType.Idle;
	public Vector3 targetPos;
	public float speed;
	public float delayTimer;
	public GameObject scriptHolderObj;
	private exSpriteFont timer;
	private float flyTimer;
	/// <summary>
	/// changeFlyColor sets this to 1; an ArmorFly below 1 sets isArmorFlyTrigger on reaching a
	/// frog.
	/// </summary>
	public int FlyHitCount;
	public float frogHitRadius;
	public bool isArmorFlyTrigger;
	public bool isCollisionDetection;
	public int gridIndex;
	
	private GameObject currFrog;
	
	/// <summary>
	/// The first fly that sees this below y 2.2 clears it and opens the overlay for the first
	/// missing Tuts key.
	/// </summary>
	public static bool isTutorialScreen;
	public static bool isTapTutorial;
	public static bool isSwipeTutorial;
	public static bool isBreakArmor;
	
	private int tutsIndex;
	private GameObject HandObj;
	
	void Start () {
		
		this.tutsIndex = 0;
		isTapTutorial = false;
		isSwipeTutorial = false;
		isBreakArmor = false;
		if(SoundManager.IsGameSound)
		{
			gameObject.audio.mute = false;
		}
		else
		{
			gameObject.audio.mute = true;
		}
		gameObject.audio.Play();
		isArmorFlyTrigger = false;
		isCollisionDetection = true;
		frogHitRadius = 1.1f;
		
		if(name == "TimerFly")
		{
			flyTimer = Time.time;
			timer = transform.FindChild ("Timer").FindChild ("TimerText").GetComponent<exSpriteFont>();
		}
		
	}
	
	IEnumerator FliesMovementUpdate()
	{
		if(MainClass.isGamePause || MainClass.isGameOver)
		{
			this.gameObject.audio.mute = true;
		}
		else
		{
			if(SoundManager.IsGameSound)
			{
				if(this.gameObject.audio.mute)
				{
					this.gameObject.audio.mute = false;
				}
			}
			else
			{
				if(!this.gameObject.audio.mute)
				{
					this.gameObject.audio.mute = true;
				}
			}
		}
		
		
		// Tuts_1 then Tuts_2 and Tuts_4 then Tuts_5 pair a tap overlay with a swipe overlay before
		// movement resumes.
		switch(this.flyTypeObj)
		{
			case FlyType.Tuts_1:
								if(isTapTutorial)
								{
									Destroy(HandObj.transform.parent.gameObject);
									this.flyTypeObj = FlyType.Tuts_2;
									this.displaySwipeTutorialScreen(1);
									PlayerPrefs.SetInt("Tuts_1", 1);
									SwipeDetector.isTapEvent = false;
									isTapTutorial = false;
								}								
								break;
			case FlyType.Tuts_2: 
								if(isSwipeTutorial)
								{
									Time.timeScale = 1;
									Destroy(HandObj.transform.parent.gameObject);
									this.flyTypeObj = FlyType.Move;
									PlayerPrefs.SetInt("Tuts_2", 1);
									SwipeDetector.isSwipeEvent = false;
									isSwipeTutorial = false;
								}
								break;
			// With timeScale 0, Time.deltaTime is 0 and linearMovement moves nothing; once the
			// swipe restores time the fly falls, and below y 1.5 it moves to the Tuts_4 tap
			// overlay.
			case FlyType.Tuts_3:
								linearMovement();
								if(isSwipeTutorial)
								{
									Time.timeScale = 1;
									Destroy(HandObj.transform.parent.gameObject);
									PlayerPrefs.SetInt("Tuts_3", 1);
									SwipeDetector.isSwipeEvent = false;
									isSwipeTutorial = false;									
								}
								
								
								if(transform.position.y < 1.5f)
								{
									this.SwitchTurorial();
								}
								break;
			case FlyType.Tuts_4: 
								if(isTapTutorial)
								{
									Destroy(HandObj.transform.parent.gameObject);
									this.flyTypeObj = FlyType.Tuts_5;
									this.displaySwipeTutorialScreen(1);
									SwipeDetector.isTapEvent = false;
									isTapTutorial = false;
								}
								break;
			case FlyType.Tuts_5: 
								if(isSwipeTutorial)
								{
									Time.timeScale = 1;
									Destroy(HandObj.transform.parent.gameObject);
									this.flyTypeObj = FlyType.Move;
									SwipeDetector.isSwipeEvent = false;
									isSwipeTutorial = false;
								}
								break;
			// Final step: records Tuts_4, ends the live tutorial and starts FliesMangaer's
			// progress-bar tutorial.
			case FlyType.Tuts_6: 
								if(isSwipeTutorial)
								{
									Time.timeScale = 1;
									Destroy(HandObj.transform.parent.gameObject);
									this.flyTypeObj = FlyType.Move;
									PlayerPrefs.SetInt("Tuts_4", 1);
									SwipeDetector.isSwipeEvent = false;
									SwipeDetector.isTapEvent = false;
									isSwipeTutorial = false;									
									MainClass.isLiveTutorial = false;
									scriptHolderObj.GetComponent<FliesMangaer>().ProgressBarTuts();
								}
								break;								
			case FlyType.Die:
								break;
			case FlyType.Move:
								linearMovement();
								break;
			case FlyType.Idle:
								break;										
		}
		
		// A fly that passes below -1.6 without being caught is removed.
		if(transform.position.y < -1.6f)
		{
			Destroy(gameObject);
		}
		
		if(isTutorialScreen)
		{
			if(transform.position.y < 2.2f)
			{
				if(!PlayerPrefs.HasKey("Tuts_1"))
				{
					this.displayTapTutorialScreen(0);
					this.flyTypeObj = FlyType.Tuts_1;
					isTutorialScreen = false;
					Time.timeScale = 0;
				}
				else if(!PlayerPrefs.HasKey("Tuts_2"))
				{
					Time.timeScale = 0;
					this.displaySwipeTutorialScreen(1);
					this.flyTypeObj = FlyType.Tuts_2;
					isTutorialScreen = false;
				}
				else if(!PlayerPrefs.HasKey("Tuts_3"))
				{
					Time.timeScale = 0;
					this.displaySwipeTutorialScreen(2);
					this.flyTypeObj = FlyType.Tuts_3;
					isTutorialScreen = false;
				}
				else if(!PlayerPrefs.HasKey("Tuts_4"))
				{
					Time.timeScale = 0;
					this.displaySwipeTutorialScreen(4);
					this.flyTypeObj = FlyType.Tuts_6;
					isTutorialScreen = false;
				}
			}
		}
		
		yield return null;
	}
	
	
	void LateUpdate()
	{
		StartCoroutine(FliesMovementUpdate());
	}
	void SwitchTurorial()
	{
				Time.timeScale = 0;				
				this.flyTypeObj = FlyType.Tuts_4;
				this.displayTapTutorialScreen(3);
	}
	
	/// <summary>
	/// Frog checks begin once the fly is below -frogHitRadius (-1.1 after Start). The timer shows 6
	/// minus the whole seconds begun: 0.3 s elapsed shows 5, 4.2 s shows 1; at 5 s the color is
	/// swapped and the count restarts.
	/// </summary>
	void linearMovement()
	{
		if(transform.position.y < -this.frogHitRadius && isCollisionDetection)
		{
			checkCollissionWithFrog();
		}
		
		if(name == "TimerFly")
		{
			if((Time.time - flyTimer) >= 5)
			{
				flyTimer = Time.time;
				scriptHolderObj.GetComponent<FliesMangaer>().changeFlyColor(gameObject);
			}
			timer.text = (6-Mathf.CeilToInt(Time.time - flyTimer)).ToString();
		}
		// Local axes; at speed 1.2 the fly drops 1.2 units per second of scaled time.
		transform.Translate(-Vector3.up * this.speed * Time.deltaTime);
	}
		
	/// <summary>
	/// Casts 1.5 units down; a frog hit is claimed once by disabling its collider and this fly's
	/// detection, then FrogManager fires at the child tagged fly, or the fly itself if none.
	/// </summary>
	void checkCollissionWithFrog()
	{
		RaycastHit hit;
		if(Physics.Raycast(transform.position, -Vector3.up, out hit, 1.5f))
		{
			GameObject frogObj = hit.collider.gameObject;
			
					if(frogObj.tag == "frog")
					{			
							frogObj.transform.parent.GetComponent<FrogAnimationController>().setFrogCollider();						
							frogObj.collider.enabled = false;
							this.isCollisionDetection = false;
							
							GameObject flyObj = gameObject;
							foreach (Transform ct in transform) 
							{
								if(ct.tag == "fly")
								{
									flyObj = ct.gameObject;
									break;
								}
							}
							if((name == "ArmorFly") && (this.FlyHitCount < 1))
							{
								isArmorFlyTrigger = true;
							}
							scriptHolderObj.GetComponent<FrogManager>().frogTongueFire(frogObj, flyObj);
					}
		}
	}
	
	void OnBecameInvisible()
	{
			Destroy(gameObject);	
	}
	
	/// <summary>
	/// Sets SwipeDetector to expect taps, shows TutorialsPref[index] and loops its Hand between y
	/// rotation 0 and -45 through tapUp and tapDown; ignoretimescale keeps it moving while paused.
	/// </summary>
	void displayTapTutorialScreen(int index)
	{
		SwipeDetector.isTapEvent = true;
		SwipeDetector.isSwipeEvent = false;
		
		GameObject newTutorial = Instantiate(scriptHolderObj.GetComponent<FliesMangaer>().TutorialsPref[index]) as GameObject;
		this.HandObj = newTutorial.transform.FindChild("Hand").gameObject;
		iTween.RotateTo(HandObj,iTween.Hash("y", 0f, "time",0.2f, "easetype", iTween.EaseType.linear, "ignoretimescale", true,"oncomplete","tapUp","oncompletetarget", gameObject));	
	}
	
	void tapDown()
	{
		iTween.RotateTo(HandObj,iTween.Hash("y",0f, "time",0.2f, "easetype", iTween.EaseType.linear, "ignoretimescale", true,"oncomplete","tapUp","oncompletetarget", gameObject));
	}
	
	void tapUp()
	{
		iTween.RotateTo(HandObj,iTween.Hash("y", -45f, "time",0.2f, "easetype", iTween.EaseType.linear, "ignoretimescale", true,"oncomplete","tapDown","oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// Swipe variant: the Hand moves between local y -0.2 and -1.8, with RightHand hidden on the
	/// downward stroke.
	/// </summary>
	void displaySwipeTutorialScreen(int index)
	{
		SwipeDetector.isTapEvent = false;
		SwipeDetector.isSwipeEvent = true;
		GameObject newTutorial = Instantiate(scriptHolderObj.GetComponent<FliesMangaer>().TutorialsPref[index]) as GameObject;
		this.HandObj = newTutorial.transform.FindChild("Hand").gameObject;
		iTween.MoveTo(this.HandObj,iTween.Hash("y", -0.2f, "time",0.8f, "easetype", iTween.EaseType.linear, "islocal", true, "ignoretimescale", true,"oncomplete","MoveDown","oncompletetarget", gameObject));	
	}	
	
	void MoveDown()
	{		
		HandObj.transform.FindChild("RightHand").renderer.enabled = false;
		iTween.MoveTo(this.HandObj,iTween.Hash("y", -1.8f, "time",0.4f, "easetype", iTween.EaseType.linear,"islocal", true,  "ignoretimescale", true,"oncomplete","MoveUp","oncompletetarget", gameObject));
	}
	
	void MoveUp()
	{
		HandObj.transform.FindChild("RightHand").renderer.enabled = true;		
		iTween.MoveTo(this.HandObj,iTween.Hash("y", -0.2f, "time",0.8f, "easetype", iTween.EaseType.linear,"islocal", true,  "ignoretimescale", true,"oncomplete","MoveDown","oncompletetarget", gameObject));
	}
	
}
