using UnityEngine;

/// <summary>
/// Entry scene that hands over to the menu immediately.
/// </summary>
public class SplashScreen : MonoBehaviour {

    public GameObject quadObj;

	// Use this for initialization
	void  Awake ()
	{
		// Loads as soon as the object wakes, so this scene is never shown for long.
		Application.LoadLevel("Menu");
	}
	
}
