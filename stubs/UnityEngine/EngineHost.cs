// Stand-in for the Unity engine's player loop: scene loading, the lifecycle messages, the frame,
// Invoke timers, Instantiate, Destroy and SendMessage. The host program drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Timer> timers = new List<Timer>();
		static bool loading;
		public const float DefaultStep = 0.02f;

		class Timer
		{
			public Object owner;
			public string name;
			public float due;
			public Action action;
		}

		public static IEnumerable<GameObject> AllObjects { get { return objects.ToList(); } }

		/// <summary>Lets the builder create objects and set fields, then runs Awake and OnEnable
		/// for each active component in creation order.</summary>
		public static void LoadScene(Action build)
		{
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject g in objects.ToList())
				if (g.activeInHierarchy)
					foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Wake(b);
		}

		/// <summary>Destroys every object and resets time, input and timers: an empty scene.</summary>
		public static void Clear()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear();
			timers.Clear();
			Time.Reset();
			Input.Reset();
		}

		/// <summary>One frame: input edges, Start, FixedUpdate, Update, due Invokes, OnPostRender.</summary>
		public static void Frame(float step = DefaultStep)
		{
			Time.Advance(step);
			Input.NextFrame();
			List<Behaviour> all = objects.ToList().SelectMany(g => g.components.OfType<Behaviour>()).ToList();
			foreach (Behaviour b in all)
				if (!b.started && b.isActiveAndEnabled && b is MonoBehaviour)
				{
					b.started = true;
					Call(b, "Start", null, false);
				}
			// Every started, active and enabled behaviour gets exactly one FixedUpdate per frame
			// while timeScale is above zero, whatever the step. Unity instead runs FixedUpdate
			// zero or more times per frame to keep its fixed timestep. With a step of 0.04 against
			// a 0.02 fixed step, Unity makes two calls and this stub makes one.
			if (Time.timeScale > 0)
				foreach (Behaviour b in all)
					if (b.started && b.isActiveAndEnabled) Call(b, "FixedUpdate", null, false);
			// Unity follows Update with LateUpdate on every behaviour, but this loop never sends
			// LateUpdate, so a script's LateUpdate method never runs here.
			foreach (Behaviour b in all)
				if (b.started && b.isActiveAndEnabled) Call(b, "Update", null, false);
			foreach (Timer t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
			{
				if (!timers.Remove(t) || t.owner.destroyed) continue;
				t.action();
			}
			foreach (Camera c in objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).ToList())
				if (c.enabled && !c.destroyed)
					foreach (MonoBehaviour b in c.gameObject.components.OfType<MonoBehaviour>().ToList())
						if (b.isActiveAndEnabled) Call(b, "OnPostRender", null, false);
		}

		/// <summary>Sends a Unity message such as OnApplicationPause to every active behaviour.</summary>
		public static void Broadcast(string message, object value = null)
		{
			foreach (MonoBehaviour b in objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (b.isActiveAndEnabled) Call(b, message, value, true);
		}

		/// <summary>Makes two colliders touch: triggers get OnTriggerEnter, solids OnCollisionEnter.</summary>
		public static void Touch(Collider a, Collider b)
		{
			// Unity sends these contact messages only when at least one of the two colliders has a
			// Rigidbody attached. This stub delivers them for any pair, with or without a body.
			if (a.isTrigger || b.isTrigger)
			{
				Deliver(a, "OnTriggerEnter", b);
				Deliver(b, "OnTriggerEnter", a);
			}
			else
			{
				Deliver(a, "OnCollisionEnter", new Collision(b));
				Deliver(b, "OnCollisionEnter", new Collision(a));
			}
		}

		// A contact message goes to the collider's object and to its Rigidbody's object.
		static void Deliver(Collider target, string message, object value)
		{
			GameObject own = target.gameObject;
			Rigidbody body = target.attachedRigidbody;
			// Only active and enabled behaviours get the message here, whereas Unity sends
			// collision and trigger messages to disabled MonoBehaviours too.
			foreach (GameObject g in new[] { own, body ? body.gameObject : null }.Where(g => g != null).Distinct())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
					if (b.isActiveAndEnabled) Call(b, message, value, true);
		}

		internal static void Schedule(Object owner, string name, float delay, Action action)
		{
			timers.Add(new Timer { owner = owner, name = name, due = Time.time + delay, action = action });
		}
		internal static void Cancel(Object owner, string name)
		{
			timers.RemoveAll(t => t.owner == owner && t.name == name);
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags InstanceAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static MethodInfo[] Methods(Type type, string name)
		{
			if (!methodCache.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					list.AddRange(t.GetMethods(InstanceAll | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1
						&& !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
				found = methodCache[(type, name)] = list.ToArray();
			}
			return found;
		}

		/// <summary>Calls a method by name, public or private, with the value when it takes one.</summary>
		internal static bool Call(Object target, string name, object value, bool withValue)
		{
			MethodInfo[] methods = Methods(target.GetType(), name);
			if (methods.Length == 0) return false;
			MethodInfo m = methods.FirstOrDefault(x => x.GetParameters().Length == (withValue && value != null ? 1 : 0)) ?? methods[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfoThrow(e.InnerException); }
			return true;
		}
		static void ExceptionDispatchInfoThrow(Exception e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw(); }

		// Lifecycle ----------------------------------------------------------------------------

		static void Wake(Behaviour b)
		{
			if (b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null, false);
			}
			if (b.enabled && !b.onEnableDone && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.onEnableDone = true;
				Call(b, "OnEnable", null, false);
			}
		}

		static void Sleep(Behaviour b)
		{
			if (!b.onEnableDone) return;
			b.onEnableDone = false;
			Call(b, "OnDisable", null, false);
		}

		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}

		internal static void Activated(GameObject root)
		{
			if (loading) return;
			foreach (GameObject g in Tree(root).ToList())
				if (g.activeInHierarchy)
					foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Wake(b);
		}

		internal static void Deactivating(GameObject root)
		{
			foreach (GameObject g in Tree(root).ToList())
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Sleep(b);
		}

		internal static void Added(Component c)
		{
			if (!loading && c is Behaviour b) Wake(b);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (loading) return;
			if (b.enabled) Wake(b);
			else Sleep(b);
		}

		/// <summary>
		/// Unity's Object.Destroy defers destruction until after the current frame's update loop,
		/// but this stub removes the object and sends OnDisable and OnDestroy at once. A Transform
		/// destroys its whole GameObject here, whereas Unity refuses to destroy a Transform
		/// component and logs an error.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
				foreach (Component c in g.components.ToList()) DestroyComponent(c);
				g.destroyed = true;
				Transform parent = g.transform.parentTransform;
				if (parent != null) parent.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (obj is Transform t) Destroy(t.gameObject);
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b)
			{
				Sleep(b);
				if (b.awoken) Call(b, "OnDestroy", null, false);
			}
			c.destroyed = true;
			timers.RemoveAll(t => t.owner == c);
		}

		// Serialized fields -------------------------------------------------------------------

		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static IEnumerable<FieldInfo> AllFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(InstanceAll | BindingFlags.DeclaredOnly)) yield return f;
		}

		/// <summary>As Unity's loader does: serialized lists, arrays, strings and plain serializable
		/// classes of a script start empty, never null.</summary>
		internal static void InitSerializedFields(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			foreach (FieldInfo f in AllFields(c.GetType()).Where(IsSerialized))
			{
				if (f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				if (ft == typeof(string)) f.SetValue(c, "");
				else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				else if (ft == typeof(AnimationCurve) || (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null))
					f.SetValue(c, Activator.CreateInstance(ft));
			}
		}

		// Instantiate --------------------------------------------------------------------------

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is GameObject go ? go : ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> tree = Tree(source).ToList();
			foreach (GameObject g in tree)
			{
				map[g] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
				foreach (Component c in g.components) map[c] = RuntimeHelpers.GetUninitializedObject(c.GetType());
			}
			foreach (KeyValuePair<object, object> pair in map.ToList()) CopyFields(pair.Key, pair.Value, map);
			GameObject copy = (GameObject)map[source];
			copy.name = source.name + "(Clone)";
			copy.transform.parentTransform = null;
			foreach (GameObject g in tree) objects.Add((GameObject)map[g]);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Activated(copy);
			return (Object)map[original];
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			// Unity copies only serialized fields and runs the clone's field initializers. Here
			// every field not marked NonSerialized is copied, private ones included. A
			// NonSerialized field becomes zero or null rather than its initializer's value,
			// because the clone was made without running a constructor.
			foreach (FieldInfo f in AllFields(from.GetType()))
				f.SetValue(to, f.IsNotSerialized ? (f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null) : CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType || value is Delegate) return value;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Object) return value;
			Type type = value.GetType();
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				map[value] = copy;
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				map[value] = copy;
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (type.IsSerializable && !(value is IEnumerable) && type.Namespace != "System")
			{
				object copy = RuntimeHelpers.GetUninitializedObject(type);
				map[value] = copy;
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
