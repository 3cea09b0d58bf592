using UnityEngine;
using DG.Tweening;

/// <summary>
/// The music and the choir layered on it. Volume and ChoirVolume set their mix; Fade moves the
/// level of both together.
/// </summary>
public class BGMPlayer : MonoBehaviour
{
	public AudioSource music;
	public AudioSource choir;

	float level = 1f;
	float volume = 1f;
	float choirVolume;

	public float Volume
	{
		set
		{
			volume = value;
			Apply();
		}
	}

	public float ChoirVolume
	{
		get { return choirVolume; }
		set
		{
			choirVolume = value;
			Apply();
		}
	}

	public void Play()
	{
		music.loop = true;
		choir.loop = true;
		music.Play();
		choir.Play();
		Apply();
	}

	/// <summary>
	/// A later fade takes over from a running one.
	/// </summary>
	public void Fade(float volume, float duration)
	{
		DOTween.Kill(this);
		DOTween.To(() => level, x =>
		{
			level = x;
			Apply();
		}, volume, duration).SetTarget(this);
	}

	void Apply()
	{
		music.volume = level * volume;
		choir.volume = level * choirVolume;
	}
}
