using UnityEngine;
using IxlaVel.Gaming.Engine;

/// <summary>
/// Sits on the root of the restart lock screen. Shows the lock's time left (GLockTimer + 1500 s,
/// in seconds since midnight) as mm:ss in the "TimerText" child. When it runs out, or the button
/// under "Close" posts GameLockClickEvent, the screen goes, the input layer found at start comes
/// back, and in the game InGameUIHandler brings back the screen it hid.
/// </summary>
public class GameLockTimerClass : MonoBehaviour
{
	// Set by InGameUIHandler; the menu leaves it empty.
	public GameObject ScriptHolderObj;
	
	string lastLayer;
	exSpriteFont timerText;
	bool isClosed;
	
	void Start()
	{
		isClosed = false;
		lastLayer = GameEngine.CurrentLayer;
		GameEngine.CurrentLayer = "Lock";
		NotificationCentre.AddObserver(this, "GameLockClickEvent");
		
		Transform timerObj = transform.FindChild("TimerText");
		if(timerObj != null)
		{
			timerText = timerObj.GetComponent<exSpriteFont>();
		}
	}
	
	void Update()
	{
		if(isClosed)
		{
			return;
		}
		
		System.DateTime now = System.DateTime.Now;
		float currTime = (now.Hour * 60 + now.Minute) * 60 + now.Second;
		float timeLeft = PlayerPrefs.GetFloat("GLockTimer") + 1500f - currTime;
		
		if(timeLeft <= 0)
		{
			closeLockScreen();
			return;
		}
		
		if(timerText != null)
		{
			int secsLeft = Mathf.CeilToInt(timeLeft);
			timerText.text = (secsLeft / 60).ToString("00") + ":" + (secsLeft % 60).ToString("00");
		}
	}
	
	void GameLockClickEvent(ButtonEventArgs arg)
	{
		switch(arg.Container.transform.parent.gameObject.name)
		{
			case "Close":
				closeLockScreen();
				Debug.Log(arg.Container.transform.parent.gameObject.name);
				break;
		}
	}
	
	void closeLockScreen()
	{
		if(isClosed)
		{
			return;
		}
		isClosed = true;
		
		Destroy(gameObject);
		GameEngine.CurrentLayer = lastLayer;
		
		if(ScriptHolderObj != null)
		{
			ScriptHolderObj.GetComponent<InGameUIHandler>().cancelGameLockScreen();
		}
	}
}
