using UnityEngine;

/// <summary>
/// Game effects and background tracks. They play through two AudioSources on a "SoundManager"
/// GameObject, made again whenever a scene load has destroyed it: one source for effects, one for
/// the looping track. Clips are blank placeholders named "Sound" + index and "Track" + index.
/// </summary>
public static class SoundManager
{
	public static bool IsGameSound = true;
	
	// Effects the game plays: 4 game over, 5 tongue hits a fly, 6 frog dies,
	// 7 frog changes colour, 8 a frog joins, 9 every fifteenth catch.
	static readonly int[] EffectIndices = { 4, 5, 6, 7, 8, 9 };
	// Tracks: 0 menu, 1 game.
	const int TrackCount = 2;
	
	static GameObject holderObj;
	static AudioSource effectSource;
	static AudioSource trackSource;
	static AudioClip[] effectClips;
	static AudioClip[] trackClips;
	
	/// <summary>
	/// Plays effect i once, while sound is on.
	/// </summary>
	public static void PlaySound(int i)
	{
		if(!IsGameSound)
		{
			return;
		}
		
		createSources();
		if(i < 0 || i >= effectClips.Length || effectClips[i] == null)
		{
			Debug.LogWarning("SoundManager: no sound " + i);
			return;
		}
		
		effectSource.mute = false;
		effectSource.loop = false;
		effectSource.clip = effectClips[i];
		effectSource.Play();
	}
	
	/// <summary>
	/// Loops background track i (0 menu, 1 game), muted while sound is off. The track already
	/// playing goes on.
	/// </summary>
	public static void PlayBGSound(int i)
	{
		createSources();
		if(i < 0 || i >= trackClips.Length)
		{
			Debug.LogWarning("SoundManager: no track " + i);
			return;
		}
		
		trackSource.mute = !IsGameSound;
		trackSource.loop = true;
		if(trackSource.clip != trackClips[i] || !trackSource.isPlaying)
		{
			trackSource.clip = trackClips[i];
			trackSource.Play();
		}
	}
	
	public static void PauseSound()
	{
		if(holderObj == null)
		{
			return;
		}
		effectSource.Pause();
		trackSource.Pause();
	}
	
	/// <summary>
	/// Goes on with the track, only while sound is on.
	/// </summary>
	public static void ResumeSound()
	{
		if(!IsGameSound || holderObj == null)
		{
			return;
		}
		
		effectSource.mute = false;
		trackSource.mute = false;
		if(trackSource.clip != null && !trackSource.isPlaying)
		{
			trackSource.Play();
		}
	}
	
	public static void StopSound()
	{
		if(holderObj == null)
		{
			return;
		}
		effectSource.Stop();
		trackSource.Stop();
	}
	
	static void createSources()
	{
		if(holderObj != null)
		{
			return;
		}
		
		holderObj = new GameObject("SoundManager");
		effectSource = holderObj.AddComponent<AudioSource>();
		trackSource = holderObj.AddComponent<AudioSource>();
		trackSource.loop = true;
		
		effectClips = new AudioClip[10];
		foreach(int i in EffectIndices)
		{
			effectClips[i] = blankClip("Sound" + i);
		}
		
		trackClips = new AudioClip[TrackCount];
		for(int i = 0; i < TrackCount; i++)
		{
			trackClips[i] = blankClip("Track" + i);
		}
	}
	
	static AudioClip blankClip(string clipName)
	{
		// One second of silence.
		return AudioClip.Create(clipName, 44100, 1, 44100, false, false);
	}
}
