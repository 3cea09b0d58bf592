using UnityEngine;

namespace DraronexFramework.PostEffects
{
	/// <summary>
	/// How far the camera's picture is faded; nothing is drawn here.
	/// </summary>
	public class CameraFader : MonoBehaviour
	{
		public float intensity;
	}
}
