using UnityEngine;

/// <summary>
/// Plays the game's sounds by clip name through one AudioSource. The clip files are not part of
/// the scripts: each sound plays a blank clip made under its name.
/// </summary>
public class SoundEffector : MonoBehaviour
{
	// Two octaves of a major scale, "Note1" to "Note15".
	const int NOTE_COUNT = 15;

	public AudioSource audioSource;

	public bool Mute
	{
		set { audioSource.mute = value; }
	}

	public void PlaySound(string clipName, float volume = 1f, float pitch = 1f)
	{
		audioSource.pitch = pitch;
		audioSource.PlayOneShot(AudioClip.Create(clipName, 1, 1, 44100, false), volume);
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
