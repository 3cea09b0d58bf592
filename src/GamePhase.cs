/// <summary>
/// Where the game is, from the title through a run to its result.
/// </summary>
public enum GamePhase
{
	Title,
	Tutorial,
	Home,
	Starting,
	Waiting,
	Inserting,
	Moving,
	Failed,
	Result
}
