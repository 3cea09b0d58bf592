using UnityEngine;

/// <summary>
/// An object drawn see-through: alpha (0, unseen, until something fades it in) is applied to its
/// renderer's material colour every frame.
/// </summary>
public class TransparentObject : MonoBehaviour
{
	public float alpha;

	Material material;

	void Awake()
	{
		material = GetComponent<Renderer>().material;
	}

	protected void Update()
	{
		Color color = material.color;
		color.a = alpha;
		material.color = color;
	}
}
