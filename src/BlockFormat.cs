/// <summary>
/// One place in the stack: the height a block rests at there.
/// </summary>
[System.Serializable]
public class BlockFormat
{
	public float location = 0f;
}
