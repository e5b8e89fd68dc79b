/*
 * Runs one frog's blink, eating and death sequences as a state machine stepped once per frame, and
 * scores the fly its tongue reaches. While idle, the frog waits for delayTimer, casts a ray
 * upward, and starts an eye-then-eyelash blink unless a fly is above it. FrogManager sets the
 * state to PlayEat_Anim, and FrogTongueAnim sets isEatAnimation when the tongue touches a fly.
 * catchingFlyPoints or coughtWrongFly then settle scoring or death through isFrogDieAnim. A dying
 * frog is handed back to FrogManager.frogAnimFinished from the eat state, and the body collider is
 * re-enabled only while isFrogDieAnim is false.
 */
using UnityEngine;

public class FrogAnimationController : MonoBehaviour {
	
	//Game Objects
	public GameObject flyPointsPrefab;
	public GameObject ScriptHolderObj;
	public GameObject leftEyeLash;
	public GameObject rightEyeLash;
	public GameObject leftEye;
	public GameObject rightEye;
	public GameObject frogBody;
	public GameObject Armor;
	
	Vector3 leftEyePos,rightEyePos;
	
	Animation animLObj;
	Animation animRObj;
	
	public GameObject currFly;
	
	public FrogAnimState state;
	
	/// <summary>
	/// Each Play state starts its animation and moves to the matching End state in the same frame;
	/// the End state then polls until the animation stops.
	/// </summary>
	public enum FrogAnimState{
		
		PlayEye_Anim,
		EndEye_Anim,
		PlayELash_Anim,
		EndELash_Anim,
		PlayEat_Anim,
		EndEat_Anim,
		Die_Anim,
		No_Action
		
	}
	
	/// <summary>
	/// delayTimer is one second ahead, so the first blink check in No_Action waits at least that
	/// long; the frog's audio is muted to match SoundManager.IsGameSound before it plays.
	/// </summary>
	void Start() {
		
		isEatSond = false;
		isEatAnimation = false;
		isFrogDieAnim = false;
		animLObj = leftEye.animation;
		animRObj = rightEye.animation;
		state = FrogAnimState.No_Action;
		leftEyePos = leftEye.transform.localPosition;
		rightEyePos = rightEye.transform.position;
		
		leftEyeLash.renderer.enabled = false;
		rightEyeLash.renderer.enabled = false;
		
		delayTimer = Time.time +1f;	
		
		
		if(SoundManager.IsGameSound)
			gameObject.audio.mute = false;
		else
			gameObject.audio.mute = true;
		
		gameObject.audio.Play();
	}
	
	/// <summary>
	/// Set true by the tongue once it touches a fly. In EndEat_Anim, false means a miss that ends
	/// after a fixed pause, and true means a hit that runs until Body_Anim stops.
	/// </summary>
	public bool isEatAnimation;
	/// <summary>
	/// While true, setColliderEnabled and setFrogCollider(bool) leave the body collider untouched;
	/// only resetFrogAnim clears it here.
	/// </summary>
	public bool isFrogDieAnim;
	
	/// <summary>
	/// isEatSond lets the eat sound play once per eat; currtime holds the time PlayEat_Anim
	/// started.
	/// </summary>
	bool isEatSond = false;
	float currtime = 1f;
	
	/// <summary>
	/// Plays then stops both sprite animations, returns to idle with a one second wait before the
	/// next blink check, and clears the death flag.
	/// </summary>
	public void resetFrogAnim()
	{
		frogBody.GetComponent<exSpriteAnimation>().Play("Body_Anim");
		Armor.GetComponent<exSpriteAnimation>().Play("Armor_Anim");
		frogBody.GetComponent<exSpriteAnimation>().Stop();
		Armor.GetComponent<exSpriteAnimation>().Stop();
		state = FrogAnimState.No_Action;
		delayTimer = Time.time + 1f;
		isFrogDieAnim = false;
	}
	
	/// <summary>
	/// Points scale with the number of frogs: with 3 frogs, NormalFly gives 1×3=3, TimerFly 9,
	/// ArmorFly 15 and ScarierFly 45. Each scored catch raises NoOfFlies and CatchTotalFlies, and
	/// sound 9 plays when NoOfFlies becomes a multiple of 15. A fly with any other name is not
	/// scored or destroyed.
	/// </summary>
	public void catchingFlyPoints(GameObject currFly)
	{
		int frogCount = this.ScriptHolderObj.GetComponent<GridManager>().FrogList.Count;
		if(currFly.name=="NormalFly")
		{
			MainClass.NoOfFlies++;
			MainClass.CatchTotalFlies++;
			if(MainClass.NoOfFlies % 15 == 0)
			{
				SoundManager.PlaySound(9);
			}
			MainClass.TotalPoints += 1*frogCount;
			currFlyPoints(currFly.transform.position,1*frogCount);
			Destroy(currFly);
		}
		else if(currFly.name=="TimerFly")
		{
			MainClass.NoOfFlies++;
			MainClass.CatchTotalFlies++;
			if(MainClass.NoOfFlies % 15 == 0)
			{
				SoundManager.PlaySound(9);
			}
			MainClass.TotalPoints += 3*frogCount;
			currFlyPoints(currFly.transform.position,3*frogCount);
			Destroy(currFly);
		}
		else if(currFly.name=="ArmorFly")
		{
			// An ArmorFly scores only once its FlyHitCount is at least 1. With isArmorFlyTrigger
			// set, it kills the frog instead. Otherwise only its colour changes, and it survives.
			if(currFly.GetComponent<FlyMovements>().FlyHitCount >= 1)
			{
				MainClass.NoOfFlies++;
				MainClass.CatchTotalFlies++;
				if(MainClass.NoOfFlies % 15 == 0)
				{
					SoundManager.PlaySound(9);
				}
				MainClass.TotalPoints += 5*frogCount;
				currFlyPoints(currFly.transform.position,5*frogCount);
				Destroy(currFly);
			}
			else if(currFly.GetComponent<FlyMovements>().isArmorFlyTrigger)
			{
				isFrogDieAnim = true;
				Destroy(currFly);
			}
			else
			{
				ScriptHolderObj.GetComponent<FliesMangaer>().changeFlyColor(currFly);
			}
		}
		
		else if(currFly.name=="ScarierFly")
		{
			// Only the frog named KingFrog can eat a ScarierFly, and it plays sound 9 on every
			// such catch; any other frog dies.
			if(this.name == "KingFrog")
			{
				SoundManager.PlaySound(9);
				MainClass.NoOfFlies++;
				MainClass.CatchTotalFlies++;
				MainClass.TotalPoints += 15*frogCount;
				currFlyPoints(currFly.transform.position,15*frogCount);
				Destroy(currFly);
			}
			else
			{
				isFrogDieAnim = true;
				Destroy(currFly);
			}
		}
		
		
		// The score text refreshes for every outcome, including a death, before the collider is
		// re-enabled unless the frog is dying.
		ScriptHolderObj.GetComponent<FrogManager>().setScoreText();
		
		setColliderEnabled();
	}
	
	public void coughtWrongFly(GameObject currFly)
	{
		isFrogDieAnim = true;
		Destroy(currFly);
	}
	
	void Update () {

		// Audio stays muted while the game is paused or over, and otherwise follows IsGameSound
		// each frame.
		if(MainClass.isGamePause || MainClass.isGameOver)
			gameObject.audio.mute = true;
		else
		{
			if(SoundManager.IsGameSound && gameObject.audio.mute)	
				gameObject.audio.mute = false;
			else if(!SoundManager.IsGameSound && !gameObject.audio.mute)
				gameObject.audio.mute = true;
				
		}
		
		switch(state) {
		
		case FrogAnimState.PlayEye_Anim:
			leftEyeLash.renderer.enabled = false;
			rightEyeLash.renderer.enabled = false;
			
			//call internal functions
			animLObj.Play();
			animRObj.Play();
			
			state=FrogAnimState.EndEye_Anim;
			break;
			
		case FrogAnimState.EndEye_Anim:
			// Only the left eye's animation is polled; the right eye is not waited on.
			if(! animLObj.isPlaying)
				state=FrogAnimState.PlayELash_Anim;
			break;
			
		case FrogAnimState.PlayELash_Anim:
			//call internal functions
			leftEyeLash.renderer.enabled = true;
			rightEyeLash.renderer.enabled = true;
			
			leftEyeLash.GetComponent<exSpriteAnimation>().Play("EyeLash_Anim");
			rightEyeLash.GetComponent<exSpriteAnimation>().Play("EyeLash_Anim");
			state=FrogAnimState.EndELash_Anim;
			break;
			
		case FrogAnimState.EndELash_Anim:
			if(! leftEyeLash.GetComponent<exSpriteAnimation>().IsPlaying("EyeLash_Anim")){
				state=FrogAnimState.No_Action;
				leftEyeLash.renderer.enabled = false;
				rightEyeLash.renderer.enabled = false;
			}
			break;
			
		case FrogAnimState.PlayEat_Anim:
			//call internal functions
			leftEyeLash.transform.parent.gameObject.SetActive(false);
			rightEyeLash.transform.parent.gameObject.SetActive(false);
			frogBody.GetComponent<exSpriteAnimation>().Play("Body_Anim");
			Armor.GetComponent<exSpriteAnimation>().Play("Armor_Anim");
			state = FrogAnimState.EndEat_Anim;
			currtime = Time.time;
			isEatSond = true;
			break;
			
		// A miss ends after 0.6 s by stopping both sprite animations. A hit on a dying frog calls
		// frogAnimFinished after 0.5 s. Any other hit plays the eat sound once after 0.4 s if game
		// sound is on.
		case FrogAnimState.EndEat_Anim:
			if(!isEatAnimation)
			{
				if(Time.time > currtime +0.6f)
				{
					frogBody.GetComponent<exSpriteAnimation>().Play("Body_Anim");
					Armor.GetComponent<exSpriteAnimation>().Play("Armor_Anim");
					
					frogBody.GetComponent<exSpriteAnimation>().Stop();
					Armor.GetComponent<exSpriteAnimation>().Stop();

					state = FrogAnimState.No_Action;
					setColliderEnabled();
				}
			}
			else
			{
				if(isFrogDieAnim)
				{
					if(Time.time > currtime +0.5f)
					{
						ScriptHolderObj.GetComponent<FrogManager>().frogAnimFinished(gameObject,isFrogDieAnim);
						state = FrogAnimState.No_Action;
						isEatAnimation = false;
					}
				}
				else
				{
					if(Time.time > currtime +0.4f)
					{
						if(isEatSond && SoundManager.IsGameSound)
						{
							frogBody.audio.Play();
							isEatSond = false;
						}
					}
				}
				
				// For both hit outcomes, the eat also ends as soon as Body_Anim is no longer
				// playing.
				if(! frogBody.GetComponent<exSpriteAnimation>().IsPlaying("Body_Anim"))
				{
					state=FrogAnimState.No_Action;
					isEatAnimation = false;
					setColliderEnabled();
				}
				
			}
			
			break;
		case FrogAnimState.No_Action:
		
			// Random.Range with ints excludes the maximum, so a fly found within 4 units above
			// postpones the blink by 4 or 5 seconds. The return skips createIdleAnim for this
			// frame.
			if(Time.time > delayTimer)
			{
				setColliderEnabled();
				
				RaycastHit hit;
				if(Physics.Raycast(transform.position,Vector3.up,out hit,4f))
				{
					
					GameObject currFlyObj = hit.collider.gameObject;
					if(currFlyObj.tag == "fly")
					{
						delayTimer = Time.time +Random.Range(4,6);
						return;
					}
				}
				createIdleAnim();
			}
			break;	
		
		}
		
	}
	
	/// <summary>
	/// Restores the eyelash parents hidden by the eat state and schedules the next blink check 4 or
	/// 5 seconds ahead.
	/// </summary>
	void createIdleAnim() {
		state = FrogAnimState.PlayEye_Anim;
		leftEyeLash.transform.parent.gameObject.SetActive(true);
		rightEyeLash.transform.parent.gameObject.SetActive(true);
		delayTimer = Time.time +Random.Range(4,6);
	}
	
	/// <summary>
	/// Also called by name through Invoke in setFrogCollider, so the name must stay in step with
	/// that string.
	/// </summary>
	private void setColliderEnabled()
	{
		if(!isFrogDieAnim)
			frogBody.collider.enabled = true;
	}
	
	/// <summary>
	/// FrogManager.catchFlies calls this just before disabling the collider, so the re-enable lands
	/// one second later along with the pushed-back blink check.
	/// </summary>
	public void setFrogCollider()
	{
		delayTimer = Time.time + 1f;
		Invoke("setColliderEnabled",1.0f);
	}
	
	float delayTimer;
	
	/// <summary>
	/// Spawns a score popup at the fly. When the fly is below y=-1, the popup is lifted by 0.5, so
	/// -1.5 becomes -1.0. It grows to 1.1 over 0.4 s, ignoring time scale, and is destroyed after
	/// 0.5 s.
	/// </summary>
	private void currFlyPoints(Vector3 pos,int score)
	{
		float yOffset = 0;
		GameObject flyPointsObj = Instantiate(flyPointsPrefab) as GameObject;
		if(pos.y < -1f)
			yOffset = 0.5f;
		flyPointsObj.transform.position = new Vector3(pos.x,pos.y+yOffset,pos.z);
		flyPointsObj.transform.FindChild("PointText").GetComponent<exSpriteFont>().text = score.ToString();
		iTween.ScaleTo(flyPointsObj,iTween.Hash("scale",new Vector3(1.1f,1.1f,1.1f),"time",0.4f,"easetype",iTween.EaseType.linear,"ignoretimescale",true));
		Destroy(flyPointsObj,0.5f);
	}
	
	/// <summary>
	/// After 0.5 s, setDelayTimer pushes the next idle blink check 1.5 s beyond that moment.
	/// </summary>
	public void setFrogCollider(bool isCollider)
	{
		if(!isFrogDieAnim)
		{
			frogBody.collider.enabled = isCollider;
			Invoke("setDelayTimer",0.5f);		
		}
	}
	
	void setDelayTimer()
	{
		delayTimer = Time.time + 1.5f;
	}
}
