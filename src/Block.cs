using UnityEngine;
using DG.Tweening;

/// <summary>
/// A turning shape with a hole that the piece above fits into. Its pivot is at its top, it turns
/// about Y, and its shape looks the same every 360 / symmetry degrees.
/// </summary>
public class Block : MonoBehaviour
{
	public int symmetry = 4;
	public Renderer model;
	public Material topMaterial;
	public FittingLine fittingLine;
	public FittingLine fittingLine2;
	public BlockStatus currentStatus = BlockStatus.Waiting;

	// The sad creature it carries until a piece fits it.
	[System.NonSerialized]
	public Creature creature;

	Block child;

	/// <summary>
	/// Degrees per second it turns at; Movement sets it, and an Active block keeps turning at it.
	/// </summary>
	public float Rotation { get; set; }

	/// <summary>
	/// Direction and share of the speed: neighbours turn opposite ways.
	/// </summary>
	public float RotationRatio { get; set; } = 1f;

	public Color Color
	{
		get { return model.material.color; }
		set { model.material.color = value; }
	}

	public float FitGuideAlpha
	{
		get { return fittingLine.alpha; }
		set { fittingLine.alpha = value; }
	}

	/// <summary>
	/// Local height of the model under the pivot, so a dip does not move the pieces it holds.
	/// </summary>
	public float OffsetY
	{
		get { return model.transform.localPosition.y; }
		set
		{
			Vector3 position = model.transform.localPosition;
			model.transform.localPosition = new Vector3(position.x, value, position.z);
		}
	}

	public float Height
	{
		get { return transform.lossyScale.y; }
	}

	public float TopPosition
	{
		get { return transform.position.y; }
	}

	/// <summary>
	/// The piece fitted into this block, the one fitted into that, and so on.
	/// </summary>
	public Block Child
	{
		get { return child; }
	}

	public int ChildBlockCount
	{
		get
		{
			int count = 0;
			for (Block block = child; block != null; block = block.child)
				count++;
			return count;
		}
	}

	void Update()
	{
		if (currentStatus == BlockStatus.Active)
			Turn();
	}

	public void Movement(float speed)
	{
		Rotation = speed;
		Turn();
	}

	void Turn()
	{
		transform.localEulerAngles += new Vector3(0f, Rotation * RotationRatio * Time.deltaTime, 0f);
	}

	/// <summary>
	/// The piece fits when the angle between the two, folded into one symmetry step, is within the
	/// threshold either way: with symmetry 4 and threshold 8, 95 degrees apart fits, 80 does not.
	/// </summary>
	public bool CheckFitting(Block other, float threshold)
	{
		float step = 360f / symmetry;
		float angle = Mathf.Repeat(other.transform.eulerAngles.y - transform.eulerAngles.y + step * 0.5f, step) - step * 0.5f;
		return Mathf.Abs(angle) <= threshold;
	}

	/// <summary>
	/// The local angles nearest to the fitted child's own that look the same as zero, e.g. 360 for
	/// a child at 355.
	/// </summary>
	public Vector3 GetNearestFittingAngle(Block other)
	{
		float step = 360f / symmetry;
		return new Vector3(0f, Mathf.Round(other.transform.localEulerAngles.y / step) * step, 0f);
	}

	public void AddChild(Block block)
	{
		child = block;
		block.transform.SetParent(transform);
	}

	public Block GetLastBlock()
	{
		Block block = this;
		while (block.child != null)
			block = block.child;
		return block;
	}

	public void Destroy()
	{
		Destroy(gameObject);
	}

	public void YoyoMovement(float height, float time, float delay)
	{
		transform.DOLocalMoveY(height, time).SetRelative().SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(delay);
	}
}
