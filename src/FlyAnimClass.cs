/*
 * Flaps a fly's wings by chaining iTween rotations: each left-wing tween names the next method as
 * its oncomplete, so each pair of methods calls each other endlessly, swinging y rotation between
 * -45 and 45. The right wing is tweened alongside with no callback.
 */
using UnityEngine;

public class FlyAnimClass : MonoBehaviour {
	
	public GameObject FlyLWing;
	public GameObject flyRWing;
	public float rotTime;
	
	void Start ()
	{
		// Overrides any inspector value, so each half-flap lasts 0.08 seconds.
		rotTime = 0.08f;
		// Fly_4 turns its right wing opposite to the left, mirroring the flap; others turn both
		// wings the same way.
		if(this.name == "Fly_4")
		{
			iTween.RotateTo(FlyLWing,iTween.Hash("y",-45f, "time",rotTime, "easetype", iTween.EaseType.linear, "oncomplete","rotateDown4","oncompletetarget", gameObject));
		    iTween.RotateTo(flyRWing,iTween.Hash("y",45f, "time",rotTime, "easetype", iTween.EaseType.linear));	
		}
		else
		{
			iTween.RotateTo(FlyLWing,iTween.Hash("y",-45f, "time",rotTime, "easetype", iTween.EaseType.linear, "oncomplete","rotateDown","oncompletetarget", gameObject));
		    iTween.RotateTo(flyRWing,iTween.Hash("y",-45f, "time",rotTime, "easetype", iTween.EaseType.linear));		
		}
	}
	
	void rotateDown4()
	{
			iTween.RotateTo(FlyLWing,iTween.Hash("y",45f, "time",rotTime, "easetype", iTween.EaseType.linear, "oncomplete","rotateUp4","oncompletetarget", gameObject));
		    iTween.RotateTo(flyRWing,iTween.Hash("y",-45f, "time",rotTime, "easetype", iTween.EaseType.linear));	
	}
	
	void rotateUp4()
	{
			iTween.RotateTo(FlyLWing,iTween.Hash("y",-45f, "time",rotTime, "easetype", iTween.EaseType.linear, "oncomplete","rotateDown4","oncompletetarget", gameObject));
		    iTween.RotateTo(flyRWing,iTween.Hash("y",45f, "time",rotTime, "easetype", iTween.EaseType.linear));	
	}
	
	void rotateDown()
	{
			iTween.RotateTo(FlyLWing,iTween.Hash("y",45f, "time",rotTime, "easetype", iTween.EaseType.linear, "oncomplete","rotateUp","oncompletetarget", gameObject));
		    iTween.RotateTo(flyRWing,iTween.Hash("y",45f, "time",rotTime, "easetype", iTween.EaseType.linear));	
	}
	
	void rotateUp()
	{
			iTween.RotateTo(FlyLWing,iTween.Hash("y",-45f, "time",rotTime, "easetype", iTween.EaseType.linear, "oncomplete","rotateDown","oncompletetarget", gameObject));
		    iTween.RotateTo(flyRWing,iTween.Hash("y",-45f, "time",rotTime, "easetype", iTween.EaseType.linear));		
	}
		
}
