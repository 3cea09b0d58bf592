using System;
using System.Collections.Generic;
using eDriven.Core.Events;

namespace DraronexFramework.MVC
{
	/// <summary>
	/// Routes events by their type name to the listeners registered for it; a name nobody listens
	/// to does nothing.
	/// </summary>
	public static class CommandManager
	{
		static Dictionary<string, List<Action<Event>>> listeners = new Dictionary<string, List<Action<Event>>>();

		public static void AddEventListener(string type, Action<Event> listener)
		{
			List<Action<Event>> list;
			if (!listeners.TryGetValue(type, out list))
			{
				list = new List<Action<Event>>();
				listeners[type] = list;
			}
			list.Add(listener);
		}

		public static void RemoveEventListener(string type, Action<Event> listener)
		{
			List<Action<Event>> list;
			if (listeners.TryGetValue(type, out list))
				list.Remove(listener);
		}

		public static void DispatchEvent(Event evt)
		{
			List<Action<Event>> list;
			if (!listeners.TryGetValue(evt.Type, out list))
				return;
			// Listeners of a destroyed scene object (e.g. UI's lambdas) are dropped instead of called.
			list.RemoveAll(l => l.Target is UnityEngine.Object && !(UnityEngine.Object)l.Target);
			foreach (Action<Event> listener in list.ToArray())
				listener(evt);
		}
	}
}
