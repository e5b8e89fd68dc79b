using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public static class _SFXController
	{
		/// <summary>
		/// Mutes or unmutes every AudioSource in the scene.
		/// </summary>
		public static void Mute(bool isMute)
		{
			AudioSource[] sources = UnityEngine.Object.FindObjectsOfType<AudioSource>();
			foreach(AudioSource source in sources)
			{
				source.mute = isMute;
			}
		}
	}
}
