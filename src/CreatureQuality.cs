/// <summary>
/// High is first so a new creature shows its animated look.
/// </summary>
public enum CreatureQuality
{
	High,
	Static
}
