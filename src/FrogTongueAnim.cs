/*
 * Animates one tongue by scaling its parent to targetPos and back, then destroying it, and reports
 * the fly it touches to the frog's controller. Each leg lasts targetPos/2×0.04 seconds, so a 2.5
 * tongue takes 0.05 s per leg. A fly whose name matches the frog's counts as a catch; any other
 * fly kills the frog.
 */
using UnityEngine;

public class FrogTongueAnim : MonoBehaviour {
	
	public float targetPos;
	float legTime;
	
	public GameObject flyPrefab;
	public GameObject ScriptHolderObj;
	
	bool isHitFly=false;
	
	GameObject dieFly;
	
	public GameObject currFrog;
	
	
	// Use this for initialization
	void Start () {
	
		isHitFly = false;
		// FrogManager sets targetPos right after Instantiate, which is before Start runs.
		legTime = (targetPos / 2f)*0.04f;
		Invoke("initAnim",0.1f);
	}
	
	void initAnim()
	{
		iTween.ScaleTo(transform.parent.gameObject,iTween.Hash("y",targetPos,"time",legTime,"easetype",iTween.EaseType.linear,"oncomplete","hitTarget","oncompletetarget",gameObject));
	}
	
	void hitTarget()
	{
		iTween.ScaleTo(transform.parent.gameObject,iTween.Hash("y",0.1f,"time",legTime,"easetype",iTween.EaseType.linear,"oncomplete","goBack","oncompletetarget",gameObject));
	}
	
	void goBack()
	{
		Destroy(transform.parent.gameObject);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(currFrog == null)
		{
			return;
		}
		
		GameObject hitObj = other.gameObject;
		if(hitObj.tag == "fly")
		{
			SoundManager.PlaySound(5);
			GameObject currFrogObj = currFrog.transform.parent.gameObject;
			GameObject flyObj = hitObj.transform.parent.gameObject;
			
			FrogAnimationController currFrogAnimObh = currFrogObj.GetComponent<FrogAnimationController>();
			currFrogAnimObh.ScriptHolderObj = ScriptHolderObj;
			currFrogAnimObh.isEatAnimation = true;
			
			// The collider object's name is compared, but the parent fly object is the one passed
			// on for scoring.
			if(currFrog.name == hitObj.name)
			{
				isHitFly = true;
				
				currFrogAnimObh.catchingFlyPoints(flyObj);
			}
			else
			{
				isHitFly = true;
				
				currFrogAnimObh.coughtWrongFly(flyObj);
			}

			gameObject.collider.enabled = false;
		}
		// Any trigger, fly or not, starts the retraction at once.
		hitTarget();
	}
		
	void OnDisable(){
		Destroy(dieFly);
	}

}
