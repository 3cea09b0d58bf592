// Stand-in for UnityEngine.EventSystems' EventTrigger. No raycasting: the scene player's press and
// release commands run the pointer-down and pointer-up entries of the trigger a command names.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public enum EventTriggerType { PointerDown, PointerUp }

	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }
		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		internal void Execute(EventTriggerType id)
		{
			foreach (var e in triggers.ToArray())
				if (e.eventID == id) e.callback.Invoke(new BaseEventData());
		}
	}
}
