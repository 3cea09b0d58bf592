using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The stack of a run: the falling piece (the current block) and the blocks below it, at the
/// places BlockFormatData gives, from the piece down. Also fills the home carousel.
/// </summary>
public class BlockHolder : MonoBehaviour
{
	public DataManager dataManager;
	public CreatureManager creatureManager;
	public DefaultBlockHolder defaultBlockHolder;
	public Transform blockRoot;
	public Block blockPrefab;

	List<Block> blocks = new List<Block>();
	int cursor;

	public Block CurrentBlock
	{
		get { return GetBlockRelatively(0); }
	}

	/// <summary>
	/// The block the current piece must fit into.
	/// </summary>
	public Block NextBlock
	{
		get { return GetBlockRelatively(1); }
	}

	/// <summary>
	/// Gap from the bottom of the piece to the top of the next block; negative once it has fallen
	/// through.
	/// </summary>
	public float DistanceBetweenBlocks
	{
		get { return CurrentBlock.TopPosition - CurrentBlock.Height - NextBlock.TopPosition; }
	}

	/// <summary>
	/// Counts from the first block of the run; null past the last.
	/// </summary>
	public Block GetBlock(int index)
	{
		return index < blocks.Count ? blocks[index] : null;
	}

	public Block GetBlockRelatively(int index)
	{
		return GetBlock(cursor + index);
	}

	public void Reset()
	{
		foreach (Block block in blocks)
		{
			if (block != null)
				Destroy(block.gameObject);
		}
		blocks.Clear();
		cursor = 0;
	}

	public void CreateInitialBlocks(ThemeData theme)
	{
		foreach (BlockFormat blockFormat in dataManager.blockFormatData.blockFormats)
			AddBlock(theme, blockFormat.location);
	}

	/// <summary>
	/// Adds a block under the last one, at the place it has counted from the current block.
	/// </summary>
	public void CreateNextBlock(ThemeData theme)
	{
		AddBlock(theme, Location(blocks.Count - cursor));
	}

	/// <summary>
	/// The next block becomes current and rises to height; the ones below move up a place each.
	/// </summary>
	public void MoveToNext(float duration, float height)
	{
		AddCursor();
		CurrentBlock.transform.DOLocalMoveY(height, duration).SetEase(Ease.InOutSine);
		for (int i = 1; cursor + i < blocks.Count; i++)
			GetBlockRelatively(i).transform.DOLocalMoveY(Location(i), duration).SetEase(Ease.InOutSine);
	}

	public void AddCursor()
	{
		cursor++;
	}

	/// <summary>
	/// One block per theme, 2.5 apart along X, in the home carousel.
	/// </summary>
	public void CreateHomeBlocks(ThemeData[] themes)
	{
		defaultBlockHolder.DestroyBlocks();
		for (int i = 0; i < themes.Length; i++)
			defaultBlockHolder.blocks.Add(CreateBlock(themes[i], defaultBlockHolder.transform, new Vector3(i * DefaultBlockHolder.GAP, 0f, 0f)));
	}

	/// <summary>
	/// Height of a place counted from the piece; places past the table go on at its last spacing.
	/// </summary>
	float Location(int place)
	{
		BlockFormat[] blockFormats = dataManager.blockFormatData.blockFormats;
		int last = blockFormats.Length - 1;
		if (place <= last)
			return blockFormats[place].location;
		return blockFormats[last].location + (place - last) * (blockFormats[last].location - blockFormats[last - 1].location);
	}

	/// <summary>
	/// A new block turns the other way from the one above it, at a random angle, with a sad
	/// creature on its rim.
	/// </summary>
	void AddBlock(ThemeData theme, float location)
	{
		Block block = CreateBlock(theme, blockRoot, new Vector3(0f, location, 0f));
		block.transform.localEulerAngles = new Vector3(0f, Random.Range(0f, 360f), 0f);
		block.RotationRatio = dataManager.gamePlayData.blockMovements++ % 2 == 0 ? 1f : -1f;
		block.creature = creatureManager.GenerateSadCreature();
		block.creature.transform.SetParent(block.transform, false);
		block.creature.transform.localPosition = new Vector3(0.7f, 0f, 0f);
		block.creature.ParentBlock = block;
		blocks.Add(block);
	}

	Block CreateBlock(ThemeData theme, Transform parent, Vector3 localPosition)
	{
		Block block = Instantiate(blockPrefab);
		block.transform.SetParent(parent, false);
		block.transform.localPosition = localPosition;
		block.Color = theme.BlockSkin.blockColor;
		// The prefab's material is shared, so each block gets its own to colour.
		block.topMaterial = new Material(block.topMaterial);
		block.topMaterial.color = theme.BlockSkin.blockColor;
		return block;
	}
}
