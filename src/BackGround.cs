using UnityEngine;
using DG.Tweening;

/// <summary>
/// The picture behind the play: its texture scrolls at fallSpeed per second (negative drifts it
/// up), Y and Scale are the texture's offset and zoom, and NextColor steps its tint through a
/// palette.
/// </summary>
public class BackGround : MonoBehaviour
{
	static readonly Color[] COLORS =
	{
		new Color(0.56f, 0.77f, 1f),
		new Color(0.70f, 0.55f, 1f),
		new Color(1f, 0.60f, 0.75f),
		new Color(1f, 0.80f, 0.55f),
		new Color(0.60f, 0.90f, 0.70f)
	};

	public float fallSpeed;

	Material material;
	int colorIndex;

	public float Y
	{
		get { return material.mainTextureOffset.y; }
		set { material.mainTextureOffset = new Vector2(material.mainTextureOffset.x, value); }
	}

	public float Scale
	{
		get { return material.mainTextureScale.y; }
		set { material.mainTextureScale = new Vector2(value, value); }
	}

	void Awake()
	{
		material = GetComponent<Renderer>().material;
	}

	void Update()
	{
		Y += fallSpeed * Time.deltaTime;
	}

	public void NextColor()
	{
		colorIndex = (colorIndex + 1) % COLORS.Length;
		DOTween.To(() => material.color, x => material.color = x, COLORS[colorIndex], 0.4f).SetEase(Ease.InOutSine);
	}
}
