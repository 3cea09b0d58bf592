// Stand-in for eDriven's event class (eDriven.Core.Events.Event): an event named by its type.
namespace eDriven.Core.Events
{
	public class Event
	{
		public string Type;

		public Event(string type)
		{
			Type = type;
		}
	}
}
