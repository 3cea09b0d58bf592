// Stand-in for UnityEngine's Object, GameObject, Component, Behaviour, MonoBehaviour and ScriptableObject (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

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

		public static T Instantiate<T>(T original) where T : Object => (T)Build.Clone(original, null, false, null, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Build.Clone(original, parent, false, null, null);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Build.Clone(original, parent, worldPositionStays, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Build.Clone(original, null, false, position, rotation);

		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
		public static void DontDestroyOnLoad(Object target)
		{
			var g = target as GameObject ?? (target as Component)?.gameObject;
			if (!(g is null)) Engine.kept.Add(g.transform.root.gameObject);
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => Engine.FindAll(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T)).Cast<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, asset, dying;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			var t = new RectTransform { go = this };
			this.components.Add(t);
			Engine.objects.Add(this);
			foreach (var c in components) AddComponent(c);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy
		{
			get
			{
				for (var t = transform; !(t is null); t = t.parentT)
					if (!t.go.self || t.go.asset) return false;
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
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => Existing(type) ?? (Build.CanAdd(type) ? Build.AddFilled(this, type) : null);
		public T GetComponentInChildren<T>(bool includeInactive = false) { var c = InChildren(typeof(T), includeInactive); return c != null ? (T)(object)c : GetComponent<T>(); }
		Component InChildren(Type t, bool inactive) =>
			!inactive && !activeInHierarchy ? null : Existing(t) ?? transform.children.Select(c => c.go.InChildren(t, inactive)).FirstOrDefault(c => c != null);
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				var g = Engine.FindPath(name.TrimStart('/'));
				return g != null && g.activeInHierarchy ? g : null;
			}
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.dying);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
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
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set { if (on == value) return; on = value; Engine.EnabledChanged(this); }
		}
		public bool isActiveAndEnabled => on && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(c => c.owner == this && c.routine == routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(c => ReferenceEquals(c.owner, this));
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type)
		{
			var o = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.Call(o, "Awake");
			Engine.Call(o, "OnEnable");
			return o;
		}
	}
}
