/// <summary>
/// Five creature states, from Start through Sad and Happy to Deactivated.
/// </summary>
public enum CreatureStatus
{
	Start,
	Sad,
	Happy,
	Ending,
	Deactivated
}
