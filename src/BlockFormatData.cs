using UnityEngine;

/// <summary>
/// Where the blocks of a run stand, from the falling piece down, and how the creatures shrink as
/// the stack grows.
/// </summary>
[System.Serializable]
public class BlockFormatData : ScriptableObject
{
	public BlockFormat[] blockFormats = new BlockFormat[0];
	public float reduceCreatureScale = 0.97f;
	public float minimumCreatureScale = 0.4f;
	public Color fittingHighlightColor = Color.white;
}
