// Stand-in for Prime31's Flurry analytics plug-in (FlurryAndroid): prints and keeps the session key and every event logged; sends nothing.
using UnityEngine;
using System.Collections.Generic;

public static class FlurryAndroid
{
	public class LoggedEvent
	{
		public string Name;
		public Dictionary<string, string> Parameters;
		public bool Timed;
	}

	// Test side: the key of the last onStartSession (null when none) and the events logged since Reset.
	public static string SessionKey;
	public static List<LoggedEvent> Events = new List<LoggedEvent>();

	public static void onStartSession(string apiKey, bool initializeInAppPurchaseOnAndroid, bool enableTestAds)
	{
		Debug.Log("FlurryAndroid.onStartSession(" + apiKey + ", " + initializeInAppPurchaseOnAndroid + ", " + enableTestAds + ")");
		SessionKey = apiKey;
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		logEvent(eventName, parameters, false);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		LoggedEvent e = new LoggedEvent();
		e.Name = eventName;
		e.Parameters = parameters == null ? new Dictionary<string, string>() : new Dictionary<string, string>(parameters);
		e.Timed = isTimed;
		Events.Add(e);
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> p in e.Parameters)
			pairs.Add(p.Key + "=" + p.Value);
		Debug.Log("FlurryAndroid.logEvent(" + eventName + ", {" + string.Join(", ", pairs) + "}, " + isTimed + ")");
	}

	// Test only: no session, no events.
	public static void Reset()
	{
		SessionKey = null;
		Events.Clear();
	}
}
