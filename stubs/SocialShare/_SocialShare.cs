// Stand-in for the maker's share-sheet plug-in (_SocialShare): prints and keeps what was shared; nothing is posted.
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public class _SocialShare : MonoBehaviour
	{
		// Test side: the last share (null when none) and how many were made since Reset.
		public static string LastMessage;
		public static string LastUrl;
		public static int ShareCount;

		public void Share(string message, string url)
		{
			Debug.Log("_SocialShare.Share(" + message + ", " + url + ")");
			LastMessage = message;
			LastUrl = url;
			ShareCount++;
		}

		// Test only: nothing shared.
		public static void Reset()
		{
			LastMessage = null;
			LastUrl = null;
			ShareCount = 0;
		}
	}
}
