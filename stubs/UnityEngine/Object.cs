// Stand-in for UnityEngine's Object, GameObject, Component, Behaviour, MonoBehaviour and ScriptableObject (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public string name
		{
			get { return this is Component c && !(c.go is null) ? c.go.name : objName; }
			set { if (this is Component c && !(c.go is null)) c.go.name = value; else objName = value; }
		}

		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) { bool x = Dead(a), y = Dead(b); return x || y ? x && y : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object => (T)Build.Clone(original);

		public static void Destroy(Object obj) => Engine.Destroy(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			var g = target as GameObject ?? (target as Component)?.gameObject;
			// For an object under a parent, this keeps its whole root hierarchy, while Unity
			// accepts only root objects and warns otherwise.
			if (!(g is null)) Engine.kept.Add(g.transform.root.gameObject);
		}
		public static T FindObjectOfType<T>() where T : Object => (T)Engine.FindAll(typeof(T)).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T)).Cast<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, dying;

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, while Unity gives a new GameObject a plain
			// Transform.
			components.Add(new RectTransform { go = this });
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => self;
		public bool activeInHierarchy
		{
			get
			{
				for (var t = transform; !(t is null); t = t.parentT)
					if (!t.go.self) return false;
				return true;
			}
		}
		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			Engine.ActiveChanged(this, was);
		}

		internal Component Existing(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
		public T GetComponent<T>() => (T)(object)(Existing(typeof(T)) ?? (Build.CanAdd(typeof(T)) ? Build.AddFilled(this, typeof(T)) : null));
		public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));

		/// <summary>
		/// The name is matched whole here, while Unity reads a name containing '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.dying);

		public void SendMessage(string methodName, object value = null)
		{
			bool any = false;
			foreach (var c in components.OfType<MonoBehaviour>().ToArray())
			{
				var m = Engine.Receiver(c.GetType(), methodName, value != null);
				if (m == null) continue;
				any = true;
				var ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
				{
					var pt = ps[0].ParameterType;
					args = new[] { value == null ? (pt.IsValueType ? Activator.CreateInstance(pt) : null)
						: pt.IsInstanceOfType(value) ? value
						: Convert.ChangeType(value, pt, System.Globalization.CultureInfo.InvariantCulture) };
				}
				Engine.Invoke(m, c, args);
			}
			if (!any)
				Debug.LogError("SendMessage: no " + methodName + " on " + name);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public T GetComponent<T>() => go.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
		public bool isActiveAndEnabled => enabled && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var o = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.Call(o, "Awake");
			return o;
		}
	}
}
