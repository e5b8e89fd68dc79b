// Stand-in for ex2D's exSpriteAnimation (sprite-sheet animation player): every clip plays for a placeholder length; nothing is drawn.
using UnityEngine;

public class exSpriteAnimation : MonoBehaviour
{
	// Placeholder clip length in scaled game time; FrogAnimationController needs it longer than 0.5 s.
	public const float ClipLength = 1f;

	string clipName;
	float startTime;
	bool playing;

	public void Play(string name)
	{
		clipName = name;
		startTime = Time.time;
		playing = true;
	}

	public void Stop()
	{
		playing = false;
	}

	public bool IsPlaying(string name)
	{
		if (playing && Time.time >= startTime + ClipLength)
			playing = false;
		return playing && clipName == name;
	}
}
