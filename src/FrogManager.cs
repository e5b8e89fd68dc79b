/*
 * Coordinates every frog from the shared script holder. It fires tongues, refreshes the score and
 * progress bar, recolours frogs and settles a frog's death. catchFlies casts a ray above a frog,
 * and createTonguAnim spawns a tongue and puts the frog's FrogAnimationController into
 * PlayEat_Anim. The tongue's trigger then scores through that controller, which calls back
 * setScoreText and, for a dying frog, frogAnimFinished. Each frog object passed in is a child
 * whose parent holds FrogAnimationController.
 */
using UnityEngine;
using System.Collections.Generic;

public class FrogManager : MonoBehaviour {
	
	public GameObject frogTongue;
	public exSpriteFont scoreText;
	public GameObject ProgressBar;
	
	public GameObject[] KingFrogDieAnim;
	public GameObject[] NormFrogDieAnim;
	
	MainClass mClassRef;
	
	List<Color> colorList;
	
	public GameObject currentFrog;
	public GameObject currentFly;
	
	// Use this for initialization
	void Start () {
		mClassRef = GetComponent<MainClass>();
	}
	
	public void setScoreText()
	{
		scoreText.text = MainClass.TotalPoints.ToString();
		
		// The shader progress is CatchTotalFlies divided by 10, so 7 catches give 0.7.
		ProgressBar.renderer.material.SetFloat("_Progress",MainClass.CatchTotalFlies/10.0f);
	}
	
	/// <summary>
	/// The pool is refilled from mClassRef.colorArray whenever it is empty, and the frog's current
	/// colour is removed so the random pick differs from it; if that leaves the pool empty, the
	/// recursive call refills it.
	/// </summary>
	public void changeFrogColor(GameObject currFrog)
	{
		if(colorList == null || colorList.Count == 0)
		{
			colorList = new List<Color>(mClassRef.colorArray);
		}
		if(currFrog != null)
		{
			for(int i=0;i < colorList.Count;i++)
			{
				if(colorList[i] == currFrog.renderer.material.color)
				{
					colorList.RemoveAt(i);
				}
			}
			if(colorList.Count == 0)
			{
				changeFrogColor(currFrog);
			}
			currFrog.renderer.material.color = colorList[Random.Range(0,colorList.Count)];
		}
	}

	
	public void catchFlies(GameObject currFrog)
	{
		if(currFrog != null)
		{
			RaycastHit hit;
			// A fly hit sizes the tongue to the vertical gap between fly and frog parents, and no
			// hit at all sends a 2.5 tongue. A non-fly hit fires nothing.
			if(Physics.Raycast(currFrog.transform.position,Vector3.up,out hit,5.4f))
			{
				
				Debug.DrawLine(currFrog.transform.position,hit.point,Color.cyan);
				GameObject hitFlyObj = hit.collider.gameObject;
				if(hitFlyObj.tag=="fly")
				{
					// The controller's delayed re-enable is scheduled before the collider is
					// disabled here, so the frog cannot fire again for one second.
					currFrog.transform.parent.GetComponent<FrogAnimationController>().setFrogCollider();
					
					currFrog.collider.enabled = false;
					
					frogTongueFire(currFrog,hitFlyObj);
				}
			}
			else
			{
				createTonguAnim(currFrog,2.5f);
			}
		}
	}
	
	void createTonguAnim(GameObject currFrog,float targetPos)
	{
		Vector3 pos = currFrog.transform.position;
		
		GameObject frogTongueDis = Instantiate(frogTongue) as GameObject;
		
		frogTongueDis.transform.position = new Vector3(pos.x,pos.y,pos.z+0.1f);
		
		// The tongue logic sits on the first child, and it scales the spawned parent.
		FrogTongueAnim tongueAnim = frogTongueDis.transform.GetChild(0).GetComponent<FrogTongueAnim>();
		tongueAnim.targetPos = targetPos;
		tongueAnim.ScriptHolderObj = gameObject;
		tongueAnim.currFrog = currFrog;
		
		FrogAnimationController frogAnim = currFrog.transform.parent.GetComponent<FrogAnimationController>();
		frogAnim.state = FrogAnimationController.FrogAnimState.PlayEat_Anim;
		// isEatAnimation starts false and becomes true only if the tongue touches a fly.
		frogAnim.isEatAnimation = false;
	}
	
	public void frogTongueFire(GameObject currFrog,GameObject currFly)
	{
		float posDiff = Mathf.Abs(currFly.transform.parent.position.y - currFrog.transform.parent.position.y);
		createTonguAnim(currFrog,posDiff);
	}
			
	/// <summary>
	/// Does nothing unless the frog died. A KingFrog death ends the game, hides every frog, and
	/// clears all tongues and flies.
	/// </summary>
	public void frogAnimFinished(GameObject currentFrog,bool isFrogDieAnim)
	{
		if(isFrogDieAnim)
		{
			if(currentFrog.name=="KingFrog")
			{
				MainClass.isGameOver = true;
				for(int i=0;i<GetComponent<GridManager>().FrogList.Count;i++)
				{
					GetComponent<GridManager>().FrogList[i].SetActive(false);
					selectFrogDieAnim(GetComponent<GridManager>().FrogList[i]);
				}
				
				GameObject[] tongues = GameObject.FindGameObjectsWithTag("tongue");
				for(int i=0;i<tongues.Length;i++) 
				{
					Destroy(tongues[i]);
				}
				
				GameObject[] fly = GameObject.FindGameObjectsWithTag("fly");
				for(int i=0;i<fly.Length;i++) 
				{
					Destroy(fly[i].transform.parent.gameObject);
				}
			}
			else
			{
				// When the last frog dies, the game ends. Otherwise the progress resets, the
				// frog's grid flies are removed, its cell is freed and the frog is destroyed.
				if(GetComponent<GridManager>().FrogList.Count == 1)
				{
					MainClass.isGameOver = true;
					
					currentFrog.SetActive(false);
					GameObject[] fly = GameObject.FindGameObjectsWithTag("fly");
					for(int i=0;i<fly.Length;i++) 
					{
						Destroy(fly[i].transform.parent.gameObject);
					}
				}
				else
				{	
					ProgressBar.renderer.material.SetFloat("_Progress",0);
					MainClass.CatchTotalFlies = 0;
					resetFlies(currentFrog);	
					GetComponent<GridManager>().setGridInfo(currentFrog.transform.position);
					Destroy(currentFrog);
				}
				
				// Destroy is deferred to the end of the frame, so the destroyed frog's position
				// and children can still be read here.
				selectFrogDieAnim(currentFrog);
			}
			
			Destroy(currentFly);
		}
	}
	
	/// <summary>
	/// The death prefab follows the name of the child tagged "frog": Blue, Green, Red and Yellow
	/// pick entries 0 to 3, and any other name keeps entry 0.
	/// </summary>
	public void selectFrogDieAnim(GameObject currFrog) {
		SoundManager.PlaySound(6);
		
		List<GameObject> deathList = new List<GameObject>();
		if(currFrog.name=="KingFrog")
		{
			deathList.AddRange(KingFrogDieAnim);
		}
		else
		{
			deathList.AddRange(NormFrogDieAnim);
		}
		
		GameObject dface = deathList[0];
		foreach(Transform child in currFrog.transform)
		{
			if(child.tag == "frog")
			{
				if(child.name == "Blue")	
				{
					dface = deathList[0];
				}
				else if(child.name == "Green")
				{
					dface = deathList[1];
				}
				else if(child.name == "Red")
				{
					dface = deathList[2];
				}
				else if(child.name == "Yellow")
				{
					dface = deathList[3];
				}
			}
		}
		
		GameObject frogDie = Instantiate(dface) as GameObject;
		
		frogDie.transform.position = currFrog.transform.position;
		frogDie.transform.localScale = new Vector3(0.8f,0.8f,1f);
	}
	
	/*
	 * Removes the flies in the grid of a child frog that dies.
	 * Each fly whose grid index matches the frog's grid index is destroyed.
	 */
	void resetFlies(GameObject currDieFrog)
	{
		// Skipped while the grid holds exactly four frogs.
		if(GetComponent<GridManager>().FrogList.Count == 4)
			return;
		
		int ref_index = GetComponent<GridManager>().getCurrFrogIndex(currDieFrog);
		
		GameObject[] fly = GameObject.FindGameObjectsWithTag("fly");
		
		for(int i=0;i<fly.Length;i++) 
		{
			if(ref_index == fly[i].transform.parent.GetComponent<FlyMovements>().gridIndex)
			{
				Destroy(fly[i].transform.parent.gameObject);
			}
		}
	}
}
