using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraronexFramework.Utils
{
	/// <summary>
	/// Calls an action after a delay in game time, from a hidden object that survives scene loads.
	/// When that object goes, its pending calls go with it.
	/// </summary>
	public class DelayedCaller : MonoBehaviour
	{
		class Call
		{
			public object owner;
			public float delay;
			public Action action;
			public bool ignoreTimeScale;
			public bool killable;
		}

		static DelayedCaller instance;
		List<Call> calls = new List<Call>();

		static DelayedCaller Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject holder = new GameObject("DelayedCaller");
					DontDestroyOnLoad(holder);
					instance = holder.AddComponent<DelayedCaller>();
				}
				return instance;
			}
		}

		public static void DelayedCall(float delay, Action action)
		{
			DelayedCall(null, delay, action);
		}

		/// <summary>
		/// A call whose owner is a destroyed Unity object is dropped.
		/// </summary>
		public static void DelayedCall(object owner, float delay, Action action)
		{
			Instance.calls.Add(new Call { owner = owner, delay = delay, action = action, killable = true });
		}

		/// <summary>
		/// A call that is not killable outlives KillEvery.
		/// </summary>
		public static void DelayedCall(float delay, Action action, bool ignoreTimeScale, bool killable = true)
		{
			Instance.calls.Add(new Call { delay = delay, action = action, ignoreTimeScale = ignoreTimeScale, killable = killable });
		}

		public static void KillEvery()
		{
			if (instance != null)
				instance.calls.RemoveAll(c => c.killable);
		}

		void Update()
		{
			foreach (Call call in calls.ToArray())
			{
				call.delay -= call.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				if (call.delay > 0f || !calls.Remove(call))
					continue;
				if (call.owner is UnityEngine.Object && !(UnityEngine.Object)call.owner)
					continue;
				call.action();
			}
		}
	}
}
