/*
 * Spawns falling flies over the grid cells, chooses their type and color, and swaps a fly's color
 * in place. flyUpdate calls createObjects once delayTime has passed; createObjects picks a cell
 * with getGridListIndex, a type from weighted tables keyed on frog count and DifficultyLevel, and
 * a color with getNextFly, then passes target, speed and cell to the new fly's FlyMovements.
 * lastGridIndex, delayTime and SFlyInitTime are shared by spawning, color changes and
 * createScarryFly. ProgressBarTuts must come before finishedPBarTuts, which destroys the object
 * the delayed step creates and undoes its pause.
 */
using UnityEngine;
using com.qozix;

public class FliesMangaer : MonoBehaviour
{	
	private MainClass mClassRef;
	public GameObject ArmorBreakAnim;
	public GameObject[] NormalFlyPref;
	public GameObject[] TimerFlyPref;
	public GameObject[] ArmorFlyPref;
	public GameObject[] ScarierFlyPref;
	public GameObject[] TutorialsPref;
	
	private float delayTime;
	private float flySpeed;
	
	private Vector3 startPos;
	private Vector3 targetpos;
	
	/// <summary>
	/// Cell of the latest spawn, -1 until the first one; used to avoid repeating a cell and to find
	/// the frog whose color is excluded.
	/// </summary>
	private int lastGridIndex;
	
	/// <summary>
	/// Set when four frogs are present and cleared only in Awake, so scarier flies stay in the mix
	/// afterwards.
	/// </summary>
	private bool isScarierFlyActive;
	/// <summary>
	/// Earliest Time.time at which a random scarier fly may appear; starting at Awake's time allows
	/// one at once.
	/// </summary>
	private float SFlyInitTime;
	
	public bool isPBarTutsFinish;
	
	/// <summary>
	/// Only ever raised, so it keeps the highest frog count seen and still sets speed and delay if
	/// frogs are later lost.
	/// </summary>
	public int DifficultyLevel;
	
	private GameObject pBarObj;
	
	private void Awake()
	{
		this.DifficultyLevel = 1;
		this.isPBarTutsFinish = false;
		this.SFlyInitTime = Time.time;
		this.isScarierFlyActive = false;
		lastGridIndex = -1;
		this.delayTime = 0;
		mClassRef = gameObject.GetComponent<MainClass>();
	}
	
	public void flyUpdate()
	{
		if(Time.time > delayTime)
		{
			createObjects();
		}
	}
	
	/// <summary>
	/// Maps the first cell whose GridInfo is 0 to another index: 0 gives 1, 3 gives 2, any other i
	/// gives i-1, and no zero entry gives 0. Example: {1,1,0,1} stops at i=2 and returns 1.
	/// </summary>
	private int checkGridIndexForKF()
	{
		for(int i=0;i<mClassRef.gManagerRef.GridInfo.Length;i++)
		{
			if(mClassRef.gManagerRef.GridInfo[i] == 0)
			{			
				if(i == 0)
				{
					return 1;
				}
				else if(i == 3)
				{
					return 2;
				}
				else
				{
					return i-1;
				}
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Draws a random cell whose GridInfo is 1 and records it. With more than one frog the previous
	/// cell is excluded so one cell isn't hit twice running; during isKingFrogTuts with at least
	/// three frogs and seven caught flies, the checkGridIndexForKF cell is excluded too.
	/// </summary>
	private int getGridListIndex()
	{
		System.Collections.Generic.List<int> templist = new System.Collections.Generic.List<int>();
		
		for(int i=0;i<mClassRef.gManagerRef.GridInfo.Length; i++)
		{
			if(mClassRef.gManagerRef.GridInfo[i] == 1)
			{
				templist.Add(i);
			}
		}
		
		if((mClassRef.gManagerRef.FrogList.Count > 1) && (templist.Contains(this.lastGridIndex)))
		{
			templist.Remove(this.lastGridIndex);
		}
		
		if(mClassRef.gManagerRef.isKingFrogTuts && (mClassRef.gManagerRef.FrogList.Count >= 3) && (MainClass.CatchTotalFlies >= 7))
		{
			int freeFrogIndex = this.checkGridIndexForKF();
			if(templist.Contains(freeFrogIndex))
			{
				templist.Remove(freeFrogIndex);
			}
		}
		
		lastGridIndex = templist[UnityEngine.Random.Range(0, templist.Count)];
		return this.lastGridIndex;
	}
	
	/// <summary>
	/// Later blocks overwrite earlier ones: the DifficultyLevel block sets speed and delay for
	/// levels 1 to 4, and isKingFrogTuts overrides both again.
	/// </summary>
	private void createObjects()
	{
		int tempInt = 0;
		string ObjName = "NormalFly";
		this.startPos = mClassRef.gManagerRef.GridList[this.getGridListIndex()].transform.localPosition;	
		
		if(this.lastGridIndex < 0)
		{
			this.delayTime = UnityEngine.Time.time + 2.0f;
			return ;
		}
			
		this.targetpos = new Vector3(this.startPos.x, this.startPos.y, this.startPos.z-1);
		this.startPos = new Vector3(this.startPos.x, this.startPos.y+8f, this.startPos.z-1);
		
		if(mClassRef.gManagerRef.FrogList.Count == 1)
		{
			
			if(this.DifficultyLevel <= 1)
			{
				this.DifficultyLevel = 1;
			}
			
			this.flySpeed = 1.1f;
			this.delayTime = UnityEngine.Time.time + UnityEngine.Random.Range(3, 5);
			// Type codes: 0 normal, 1 timer, 2 armor. Six, three and one entries give 60%, 30% and
			// 10%; Random.Range(3, 5) yields the int 3 or 4.
			int[] templist = {0,0,0,0,0,0,1,1,1,2};			
			tempInt = templist[UnityEngine.Random.Range(0, templist.Length)];
		}
		else if(mClassRef.gManagerRef.FrogList.Count == 2)
		{
			
			if(this.DifficultyLevel <= 2)
			{
				this.DifficultyLevel = 2;
			}
			
			this.flySpeed = 1.15f;
			this.delayTime = UnityEngine.Time.time + UnityEngine.Random.Range(3, 4);
			int[] templist = {0,0,0,0,2,0,0,1,1,2};			
			tempInt = templist[UnityEngine.Random.Range(0, templist.Length)];
		}
		else if(mClassRef.gManagerRef.FrogList.Count == 3)
		{
			
			if(this.DifficultyLevel <= 3)
			{
				this.DifficultyLevel = 3;
			}
				
			this.flySpeed = 1.2f;
			this.delayTime = UnityEngine.Time.time + UnityEngine.Random.Range(2, 4);
			int[] templist = {0,2,0,0,1,0,0,1,2,2};			
			tempInt = templist[UnityEngine.Random.Range(0, templist.Length)];
		}
		else if(mClassRef.gManagerRef.FrogList.Count == 4)
		{
			if(this.DifficultyLevel <= 4)
			{
				this.DifficultyLevel = 4;
			}
			
			this.flySpeed = 1.3f;
			this.delayTime = UnityEngine.Time.time + UnityEngine.Random.Range(2, 3);
			// No table here, so with four frogs the type comes only from the scarier table.
			isScarierFlyActive = true;
		}
		
		if(this.isScarierFlyActive)
		{
			// Five of twelve entries are 3 (scarier). A drawn 3 is kept only after the cooldown
			// expires, which restarts it for 15 seconds; otherwise the type is redrawn from a
			// table without 3.
			int[] templist = {1,0,3,2,3,0,2,3,3,2,3,1};			
			tempInt = templist[UnityEngine.Random.Range(0, templist.Length)];
			
			if(tempInt == 3 )
			{
				if(this.SFlyInitTime > Time.time)
				{
					int[] templist2 = {0,1,0,2,2,0,1,1,2,0};			
					tempInt = templist2[UnityEngine.Random.Range(0, templist2.Length)];
				}
				else
				{
					this.SFlyInitTime = Time.time+15f;
				}
			}
		}
		
		if(this.DifficultyLevel == 1)
		{
			this.flySpeed = 1.2f;
			this.delayTime = UnityEngine.Time.time + UnityEngine.Random.Range(3, 5);
		}
		else if(this.DifficultyLevel == 2)
		{
			this.flySpeed = 1.2f;
			this.delayTime = UnityEngine.Time.time + UnityEngine.Random.Range(3, 4);
		}
		else if(this.DifficultyLevel == 3)
		{
			this.flySpeed = 1.25f;
			this.delayTime = UnityEngine.Time.time + UnityEngine.Random.Range(2, 4);
		}
		else if(this.DifficultyLevel == 4)
		{
			this.flySpeed = 1.3f;
			this.delayTime = UnityEngine.Time.time + 2f;
		}		
		
		if(mClassRef.gManagerRef.isKingFrogTuts)
		{
			this.flySpeed = 1.2f;
			this.delayTime = UnityEngine.Time.time + UnityEngine.Random.Range(4, 6);
		}
		
		GameObject newObj = null;
		if(tempInt == 0)
		{
			newObj = getNextFly(NormalFlyPref);
			ObjName = "NormalFly";
		}
		else if(tempInt == 1)
		{
			newObj = getNextFly(TimerFlyPref);
			ObjName = "TimerFly";
		}
		else if(tempInt == 2)
		{
			newObj = getNextFly(ArmorFlyPref);
			ObjName = "ArmorFly";
		}
		else if(tempInt == 3)
		{
			newObj = getNextFly(ScarierFlyPref) ;
			ObjName = "ScarierFly";
		}
		
		// The first missing PlayerPrefs key fixes the prefab, and isTutorialScreen makes that fly
		// open its overlay as it descends.
		if(MainClass.isLiveTutorial)
		{
			if(!PlayerPrefs.HasKey("Tuts_1"))
			{
				newObj = this.NormalFlyPref [1];
				ObjName = "NormalFly";				
			}
			else if(!PlayerPrefs.HasKey("Tuts_3"))
			{
				newObj = this.ArmorFlyPref [1];
				ObjName = "ArmorFly";
				this.delayTime = UnityEngine.Time.time + 5f;					
				FlyMovements.isTutorialScreen = true;
			}
			else if(!PlayerPrefs.HasKey("Tuts_4"))
			{
				newObj = this.TimerFlyPref[2];
				ObjName = "TimerFly";
				FlyMovements.isTutorialScreen = true;
			}				
		}
		
		GameObject newFly = Instantiate(newObj) as GameObject;
		// FlyMovements and changeFlyColor branch on this name for timer and armor behaviour.
		newFly.name = ObjName;
		newFly.transform.position = startPos;
		
		FlyMovements newFlyScript = newFly.GetComponent<FlyMovements>();
		newFlyScript.scriptHolderObj = gameObject;
		newFlyScript.flyTypeObj = FlyMovements.FlyType.Move;
		newFlyScript.targetPos = this.targetpos;
		newFlyScript.speed = this.flySpeed;
		newFlyScript.gridIndex = this.lastGridIndex;
	}
	
	/// <summary>
	/// Returns a random prefab whose color differs from the frog on lastGridIndex. Arrays are
	/// ordered Blue, Green, Red, Yellow; e.g. a Green frog with four prefabs removes index 1 and
	/// draws from the other three. With no cell or no frog, any prefab may be chosen.
	/// </summary>
	private GameObject getNextFly(GameObject[] flyPrefabs)
	{
		if(this.lastGridIndex < 0)
		{
			return flyPrefabs [UnityEngine.Random.Range (0, flyPrefabs.Length)];
		}
		
		System.Collections.Generic.List<GameObject> newFlyList = new System.Collections.Generic.List<GameObject>(flyPrefabs);
		GameObject frogObj = gameObject.GetComponent<GridManager>().frogOnCell(this.lastGridIndex);
		if(frogObj == null)
		{
			return flyPrefabs [UnityEngine.Random.Range (0, flyPrefabs.Length)];
		}
		
		foreach (Transform ct in frogObj.transform)
		{
			if(ct.tag == "frog")
			{
				if(ct.name == "Blue")
				{
					newFlyList.RemoveAt(0);
					break;
				}
				else if(ct.name == "Green")
				{
					newFlyList.RemoveAt(1);
					break;
				}
				else if(ct.name == "Red")
				{
					newFlyList.RemoveAt(2);
					break;
				}
				else if(ct.name == "Yellow")
				{
					newFlyList.RemoveAt(3);
					break;
				}
			}
		}	
		
		return newFlyList[UnityEngine.Random.Range (0, newFlyList.Count)];
	}
	
	/// <summary>
	/// Replaces currFly with a same-type fly of another color, copying position and movement state,
	/// then destroys the original. FlyHitCount 1 stops a replaced ArmorFly from setting
	/// isArmorFlyTrigger in checkCollissionWithFrog; an ArmorFly replacement also hides FlyArmor
	/// and plays ArmorBreakAnim.
	/// </summary>
	public void changeFlyColor(GameObject currFly)
	{
		System.Collections.Generic.List<GameObject> newFlyList = new System.Collections.Generic.List<GameObject>();
		if(currFly.name == "NormalFly")
		{
			newFlyList.AddRange (this.NormalFlyPref);
		}
		else if(currFly.name == "TimerFly")
		{
			newFlyList.AddRange (this.TimerFlyPref);
		}
		else if(currFly.name == "ArmorFly")
		{
			newFlyList.AddRange (this.ArmorFlyPref);
		}
		else if(currFly.name == "ScarierFly")
		{
			newFlyList.AddRange (this.ScarierFlyPref);
		}
		
		// Now remove the current fly's color from the list.		
		foreach (Transform ct in currFly.transform)
		{
			if(ct.tag == "fly")
			{
				if(ct.name == "Blue")
				{
					newFlyList.RemoveAt(0);
					break;
				}
				else if(ct.name == "Green")
				{
					newFlyList.RemoveAt(1);
					break;
				}
				else if(ct.name == "Red")
				{
					newFlyList.RemoveAt(2);
					break;
				}
				else if(ct.name == "Yellow")
				{
					newFlyList.RemoveAt(3);
					break;
				}
			}
		}			
		
		GameObject newObj = newFlyList[UnityEngine.Random.Range (0, newFlyList.Count)];
			
		if(MainClass.isLiveTutorial)
		{
			newObj = this.ArmorFlyPref [2];
		}
			
		GameObject newFly = Instantiate(newObj) as GameObject;
		newFly.transform.position = currFly.transform.position;
		newFly.name = currFly.name;
		
		FlyMovements currFlyMScript = currFly.GetComponent<FlyMovements>();
		FlyMovements newFlyMScript = newFly.GetComponent<FlyMovements>();
		newFlyMScript.scriptHolderObj = gameObject;
		newFlyMScript.flyTypeObj = currFlyMScript.flyTypeObj;
		newFlyMScript.targetPos = currFlyMScript.targetPos;
		newFlyMScript.speed = currFlyMScript.speed;
		newFlyMScript.gridIndex = currFlyMScript.gridIndex;
		newFlyMScript.FlyHitCount = 1;			
		
		if(currFly.name == "ArmorFly")
		{
			newFly.transform.FindChild ("FlyArmor").renderer.enabled = false;
			
			GameObject newAnim = Instantiate(ArmorBreakAnim) as GameObject;
			newAnim.transform.position = currFly.transform.position;			
		}
		
		Destroy(currFly);
	}
	
	/// <summary>
	/// Spawns a scarier fly of the given color 7.2 units above cell fIndex and holds regular spawns
	/// and GridManager's waitTime for 2 seconds. Pushing SFlyInitTime 7 seconds ahead keeps
	/// createObjects from adding a random scarier fly right after.
	/// </summary>
	public void createScarryFly(int fIndex, int colorIndex, int currFIndex)
	{
		Vector3 startPos = mClassRef.gManagerRef.GridList[fIndex].transform.localPosition;	
		startPos = new Vector3(startPos.x, startPos.y+7.2f, startPos.z-1);
		this.delayTime = UnityEngine.Time.time+2f;
		gameObject.GetComponent<GridManager>().waitTime = 2f;
		
		lastGridIndex = fIndex;
		
		GameObject newObj = ScarierFlyPref[colorIndex];
		
		GameObject newFly = Instantiate(newObj) as GameObject;
		newFly.name = "ScarierFly";
		newFly.transform.position = startPos;
		
		FlyMovements newFlyScript = newFly.GetComponent<FlyMovements>();
		newFlyScript.scriptHolderObj = gameObject;
		newFlyScript.flyTypeObj = FlyMovements.FlyType.Move;
		newFlyScript.speed = 1.35f;
		newFlyScript.gridIndex = this.lastGridIndex;
		
		this.SFlyInitTime = Time.time+7f;
	}
	
	public void ProgressBarTuts()
	{
		// Invoke uses scaled time, so the 1-second delay runs only while time is not paused.
		Invoke("DelayInTuts",1.0f);	
	}
	
	void DelayInTuts()
	{
		// timeScale 0 freezes scaled-time movement until finishedPBarTuts sets it back to 1.
		Time.timeScale = 0;
		pBarObj = Instantiate(TutorialsPref[5]) as GameObject;
		this.isPBarTutsFinish = true;
	}
	
	public void finishedPBarTuts()
	{
		this.isPBarTutsFinish = false;
		Destroy(pBarObj);
		Time.timeScale = 1;
		MainClass.gamePStateObj = MainClass.GamePlayState.GamePlay;
		IxlaVel.Gaming.Engine.GameEngine.CurrentLayer = "HUD";
	}
	
}
