using UnityEngine;

/// <summary>
/// The scene's particles: the blower that rises with the combo, and the stream that passes by when
/// the stack scrolls.
/// </summary>
public class SceneParticleGenerator : MonoBehaviour
{
	public ParticleSystem blower;
	public MovingParticleGenerator movingParticleGenerator;

	/// <summary>
	/// Negative values make the blower's particles rise.
	/// </summary>
	public float BlowerGravity
	{
		set
		{
			ParticleSystem.MainModule main = blower.main;
			main.gravityModifierMultiplier = value;
		}
	}

	/// <summary>
	/// Particles the blower emits per second.
	/// </summary>
	public int BlowerParticles
	{
		set
		{
			ParticleSystem.EmissionModule emission = blower.emission;
			emission.rateOverTimeMultiplier = value;
		}
	}

	/// <summary>
	/// The stream runs its own half second, which covers the scroll of the stack.
	/// </summary>
	public void Scroll(float duration)
	{
		movingParticleGenerator.Move();
	}
}
