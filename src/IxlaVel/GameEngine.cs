using UnityEngine;
using System.Collections;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Global input layer and small helpers shared by every scene.
	/// </summary>
	public static class GameEngine
	{
		/// <summary>
		/// Only buttons whose Layer equals this answer to touches. "Disable" matches no button.
		/// </summary>
		public static string CurrentLayer;
		
		public static bool IsInternetConnection()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}
		
		/// <summary>
		/// Waits in real time, so it still ends while Time.timeScale is 0.
		/// Use it as: yield return StartCoroutine(GameEngine.Wait(1));
		/// </summary>
		public static IEnumerator Wait(float seconds)
		{
			float startTime = Time.realtimeSinceStartup;
			while(Time.realtimeSinceStartup - startTime < seconds)
			{
				yield return null;
			}
		}
	}
}
