using UnityEngine;
using eDriven.Core.Events;

namespace DraronexFramework.MVC
{
	/// <summary>
	/// A handler in the scene: listens for the event named after its own class while it exists.
	/// </summary>
	public abstract class Command : MonoBehaviour
	{
		protected virtual void Awake()
		{
			CommandManager.AddEventListener(GetType().Name, Execute);
		}

		protected virtual void OnDestroy()
		{
			CommandManager.RemoveEventListener(GetType().Name, Execute);
		}

		public abstract void Execute(Event evt);
	}
}
