using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by clip name through one AudioSource. The clip files are not part of
/// the scripts: a clip is made blank under its name the first time it is asked for.
/// </summary>
public class SoundEffector : MonoBehaviour
{
	// Two octaves of a major scale, "Note1" to "Note15".
	const int NOTE_COUNT = 15;

	public AudioSource audioSource;

	Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	public bool Mute
	{
		get { return audioSource.mute; }
		set { audioSource.mute = value; }
	}

	public void PlaySound(string clipName, float volume = 1f, float pitch = 1f)
	{
		AudioClip clip;
		if (!clips.TryGetValue(clipName, out clip))
		{
			clip = AudioClip.Create(clipName, 1, 1, 44100, false);
			clips.Add(clipName, clip);
		}
		audioSource.pitch = pitch;
		audioSource.PlayOneShot(clip, volume);
	}

	/// <summary>
	/// One note higher per combo, staying on the top note past the scale.
	/// </summary>
	public void PlayMelody(int combo)
	{
		PlaySound("Note" + Mathf.Clamp(combo, 1, NOTE_COUNT));
	}

	public void PlayCompleteMelody()
	{
		PlaySound("CompleteMelody");
	}
}
