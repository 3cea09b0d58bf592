/*
 * Turns emission on or off; the EmissionModule copy still writes through to the system.
 */
using UnityEngine;

namespace DraronexFramework.Utils
{
	public static class ParticleSystemExtension
	{
		public static void EnableEmission(this ParticleSystem particleSystem, bool enabled)
		{
			ParticleSystem.EmissionModule emission = particleSystem.emission;
			emission.enabled = enabled;
		}
	}
}
