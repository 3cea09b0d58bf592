using eDriven.Core.Events;

/// <summary>
/// An event named by its type that may carry a play data, a number or a theme.
/// </summary>
public class GamePlayEvent : Event
{
	public GamePlayData gamePlayData;
	public int num;
	public ThemeData themeData;

	public GamePlayEvent(string type) : base(type)
	{
	}

	public GamePlayEvent(string type, GamePlayData gamePlayData) : base(type)
	{
		this.gamePlayData = gamePlayData;
	}

	public GamePlayEvent(string type, int num) : base(type)
	{
		this.num = num;
	}

	public GamePlayEvent(string type, ThemeData themeData) : base(type)
	{
		this.themeData = themeData;
	}
}
