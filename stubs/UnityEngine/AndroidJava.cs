// Stand-in for UnityEngine's AndroidJavaObject and AndroidJavaClass (there is no Java here): prints each call as `[android] …` and answers default values.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		internal AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public T Call<T>(string methodName, params object[] args) { Print(methodName, args); return default(T); }
		public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }
		public T Get<T>(string fieldName) { Print(fieldName, null); return default(T); }
		public T GetStatic<T>(string fieldName) { Print(fieldName, null); return default(T); }
		public void Dispose() { }

		void Print(string member, object[] args)
		{
			Debug.Log("[android] " + className + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")"));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
