using UnityEngine;

/// <summary>
/// One look of a theme's blocks and scene: the cover picture, the block colour and the two
/// particle tints.
/// </summary>
[System.Serializable]
public class BlockSkin
{
	public Texture2D coverTexture;
	public Color blockColor = Color.white;
	public Color particleColor1 = Color.white;
	public Color particleColor2 = Color.white;
}
