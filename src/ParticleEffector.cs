using UnityEngine;

/// <summary>
/// A one-shot effect: Burst emits its particles at once.
/// </summary>
public class ParticleEffector : MonoBehaviour
{
	public Material material
	{
		set { GetComponent<Renderer>().material = value; }
	}

	public void Burst(int count)
	{
		GetComponent<ParticleSystem>().Emit(count);
	}
}
