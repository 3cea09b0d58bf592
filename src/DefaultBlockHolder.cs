using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The home carousel: block i of the themes rests at 2.5 * i along X, and the holder slides to
/// X = -2.5 * index to bring theme index to the centre.
/// </summary>
public class DefaultBlockHolder : MonoBehaviour
{
	public const float GAP = 2.5f;
	const float SPREAD_GAP = 10f;

	[System.NonSerialized]
	public List<Block> blocks = new List<Block>();

	public float X
	{
		get { return transform.localPosition.x; }
		set { transform.localPosition = new Vector3(value, transform.localPosition.y, transform.localPosition.z); }
	}

	public int Length
	{
		get { return blocks.Count; }
	}

	/// <summary>
	/// The theme nearest the centre.
	/// </summary>
	public int CurrentIndex
	{
		get { return Mathf.Clamp(Mathf.RoundToInt(-X / GAP), 0, Length - 1); }
	}

	public void MoveToImmediately(int index)
	{
		X = -index * GAP;
	}

	public void SpreadBlocks(float duration)
	{
		SpreadBlockByIndex(CurrentIndex, duration);
	}

	/// <summary>
	/// Block index goes to the centre of the screen and the others far to its sides.
	/// </summary>
	public void SpreadBlockByIndex(int index, float duration)
	{
		for (int i = 0; i < blocks.Count; i++)
			blocks[i].transform.DOLocalMoveX(-X + (i - index) * SPREAD_GAP, duration).SetEase(Ease.InOutSine);
	}

	public void GatherBlocks(float duration)
	{
		for (int i = 0; i < blocks.Count; i++)
			blocks[i].transform.DOLocalMoveX(i * GAP, duration).SetEase(Ease.InOutSine);
	}

	public void DestroyBlocks()
	{
		foreach (Block block in blocks)
			Destroy(block.gameObject);
		blocks.Clear();
	}
}
