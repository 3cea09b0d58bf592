// Stand-in for Unity's scene and prefab files: builds a scene from its root scripts, fills a script's
// empty serialized fields as the scene would have, and copies objects for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Build
	{
		static readonly Dictionary<Type, Component> singles = new Dictionary<Type, Component>();
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static SceneSetup setup = new SceneSetup();
		static List<Component> made = new List<Component>();

		internal static void Reset() { singles.Clear(); setup = new SceneSetup(); }

		// Fields Unity would serialize: public or [SerializeField], not [NonSerialized], static, readonly or a delegate.
		internal static FieldInfo[] SerializedFields(Type t)
		{
			if (fields.TryGetValue(t, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (var x = t; x != null && x != typeof(object) && x != typeof(Object) && x != typeof(Component) && x != typeof(Behaviour) && x != typeof(MonoBehaviour) && x != typeof(ScriptableObject); x = x.BaseType)
				foreach (var f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
						list.Add(f);
			return fields[t] = list.ToArray();
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			if (IsList(t)) return Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType) return false;
			return t.Assembly == typeof(Object).Assembly && t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
		}
		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		internal static bool CanAdd(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters;

		// ---- scene ----
		internal static void Scene(Type[] roots, Action<SceneSetup> configure)
		{
			singles.Clear();
			setup = new SceneSetup();
			configure?.Invoke(setup);
			Make(() => roots.Select(t => singles[t] = Engine.AddComponent(new GameObject(t.Name), t)).ToList());
		}

		// GetComponent on an object without the component adds one, filled like a scene's.
		internal static Component AddFilled(GameObject g, Type t)
		{
			return Make(() => new List<Component> { Engine.AddComponent(g, t) })[0];
		}

		// Makes the components and fills their fields, with the scene's setup applied to all made on the
		// way, before any Awake; then wakes their objects.
		static List<Component> Make(Func<List<Component>> make)
		{
			var outer = made;
			made = new List<Component>();
			Engine.building++;
			List<Component> comps;
			try
			{
				comps = make();
				made.AddRange(comps);
				foreach (var c in comps) FillFields(c, c.gameObject, new List<Type> { c.GetType() });
				setup.Apply(made);
			}
			finally { Engine.building--; made = outer; }
			foreach (var c in comps) Engine.Activate(c.gameObject);
			return comps;
		}

		static void FillFields(object target, GameObject owner, List<Type> chain)
		{
			foreach (var f in SerializedFields(target.GetType()))
			{
				if (f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
				var v = f.GetValue(target);
				var n = Value(f.FieldType, v, f.Name, owner, chain, target.GetType());
				if (!ReferenceEquals(n, v)) f.SetValue(target, n);
			}
		}

		static object Value(Type t, object v, string name, GameObject owner, List<Type> chain, Type holder)
		{
			if (t == typeof(string)) return v ?? "";
			if (t.IsValueType) return v ?? Activator.CreateInstance(t);
			if (t.IsArray || IsList(t))
			{
				var e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var old = v as IList;
				int n = holder == null ? 0 : setup.Length(holder, name);
				if (old != null && (old.Count > 0 || n == 0)) return v;
				var list = t.IsArray ? Array.CreateInstance(e, n) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < n; i++)
				{
					var x = Value(e, null, name + "[" + i + "]", owner, chain, null);
					if (t.IsArray) list[i] = x; else list.Add(x);
				}
				return list;
			}
			if (v != null) return v;
			if (typeof(Component).IsAssignableFrom(t))
			{
				var s = Single(t);
				if (s != null) return s;
				if (t.IsAbstract || chain.Contains(t)) return null;
				var g = Child(owner, name);
				if (typeof(Transform).IsAssignableFrom(t)) return g.transform;
				var c = Engine.AddComponent(g, t);
				made.Add(c);
				chain.Add(t);
				FillFields(c, g, chain);
				chain.RemoveAt(chain.Count - 1);
				return c;
			}
			if (t == typeof(GameObject)) return Child(owner, name);
			if (typeof(Object).IsAssignableFrom(t)) return Asset(t, name);
			if (Serializable(t) && !t.IsAbstract && !chain.Contains(t) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				var o = Activator.CreateInstance(t);
				chain.Add(t);
				FillFields(o, owner, chain);
				chain.RemoveAt(chain.Count - 1);
				return o;
			}
			return null;
		}

		static Component Single(Type t)
		{
			if (singles.TryGetValue(t, out var c) && c) return c;
			return singles.Values.FirstOrDefault(x => x && t.IsInstanceOfType(x));
		}

		static GameObject Child(GameObject owner, string name)
		{
			var g = new GameObject(name);
			g.transform.SetParent(owner.transform, false);
			return g;
		}

		// Plain engine assets (Material, Texture2D, Sprite, AudioClip...) come blank, named after the field.
		static Object Asset(Type t, string name)
		{
			if (t.Assembly != typeof(Object).Assembly || t.IsAbstract || typeof(ScriptableObject).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t)) return null;
			var o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original)
		{
			if (!original) throw new ArgumentException("Instantiate: the original is null");
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject root;
			Engine.building++;
			try
			{
				root = Copy(src, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component a && !(a is Transform))
						foreach (var f in SerializedFields(a.GetType()))
							f.SetValue(pair.Value, Remap(f.GetValue(a), map));
				root.name = src.name + "(Clone)";
				root.transform.position = src.transform.position;
				root.transform.rotation = src.transform.rotation;
				root.transform.localScale = src.transform.lossyScale;
			}
			finally { Engine.building--; }
			Engine.Activate(root);
			return (Object)map[original];
		}

		static GameObject Copy(GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name) { self = src.self };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.CopyFrom(src.transform);
			foreach (var c in src.components.Skip(1))
			{
				var d = Engine.AddComponent(g, c.GetType());
				if (c is Behaviour b) ((Behaviour)d).enabled = b.enabled;
				map[c] = d;
			}
			foreach (var child in src.transform.children) Copy(child.go, map).transform.SetParent(g.transform, false);
			return g;
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out var r)) return r;
			if (v is Events.UnityEventBase) return Activator.CreateInstance(v.GetType());
			if (v is Array a)
			{
				var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (v is IList l && IsList(v.GetType()))
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l) n.Add(Remap(x, map));
				return n;
			}
			return v;
		}
	}

	// What a scene's registration can add to its build: the lengths of arrays no script can know, and
	// changes to the built components before their Awake.
	public class SceneSetup
	{
		readonly List<(Type type, string field, int length)> lengths = new List<(Type, string, int)>();
		readonly List<(Type type, Action<Component> action)> actions = new List<(Type, Action<Component>)>();

		// Every array or List field `field` of a `type` (or subclass) built in this scene gets `length`
		// elements, each filled like a field; element objects are named `field[i]`.
		public SceneSetup ArrayLength<T>(string field, int length) { lengths.Add((typeof(T), field, length)); return this; }

		// Runs on every T the scene builds (and every T GetComponent adds later), after its fields are
		// filled and before any Awake.
		public SceneSetup Configure<T>(Action<T> action) where T : Component { actions.Add((typeof(T), c => action((T)c))); return this; }

		internal int Length(Type holder, string field) => lengths.LastOrDefault(l => l.field == field && l.type.IsAssignableFrom(holder)).length;

		internal void Apply(List<Component> made)
		{
			foreach (var a in actions)
				foreach (var c in made.Where(a.type.IsInstanceOfType).ToArray())
					try { a.action(c); } catch (Exception e) { Debug.LogException(e); }
		}
	}
}
