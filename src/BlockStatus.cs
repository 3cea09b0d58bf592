/// <summary>
/// Block states; only Active makes a block turn every frame.
/// </summary>
public enum BlockStatus
{
	Inactive,
	Waiting,
	Active
}
