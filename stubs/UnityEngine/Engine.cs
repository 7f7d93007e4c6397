// Stand-in of Unity's player loop, and the driver that the start and the tests use in place of
// Unity's editor and scenes: register and load scene builders, mark prefabs, step frames, press
// and release keys, reset. Everything else of the stand-in engine hangs off the lists kept here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances game time and real time by exactly this amount, whatever the wall
		/// clock does, unlike Unity, whose deltaTime follows the real length of each frame.
		/// </summary>
		internal const float FrameTime = 1f / 60f;
		const double Epsilon = 1e-6;

		// Where Debug.Log lines, sounds ("sound: NAME") and scene loads ("scene: NAME") go.
		public static Action<string> Output = line => Console.WriteLine(line);

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingCall> invokes = new List<PendingCall>();
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();
		static readonly SortedSet<int> orders = new SortedSet<int> { 0 };
		static readonly object Skip = new object();
		static bool building;
		internal static string sceneName = "";
		internal static string pendingScene;

		internal sealed class PendingCall
		{
			internal readonly MonoBehaviour owner;
			internal readonly string method;
			internal readonly double time;

			internal PendingCall(MonoBehaviour owner, string method, double time)
			{
				this.owner = owner;
				this.method = method;
				this.time = time;
			}
		}

		// ---- driver API ----

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if ((object)go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			doomed.Clear();
			Input.Reset();
			Time.Reset();
			Random.InitState(0);
			Application.quitRequested = false;
			sceneName = "";
			pendingScene = null;
			building = false;
		}

		public static void RegisterScene(string name, Action builder)
		{
			builders[name] = builder;
		}

		// Unity's Script Execution Order setting: Update and LateUpdate run scripts of a lower order
		// first, equal orders in creation order; a script with no setting has order 0.
		public static void SetExecutionOrder(Type script, int order)
		{
			executionOrder[script] = order;
			orders.Add(order);
		}

		public static void LoadScene(string name)
		{
			Action builder;
			if (!builders.TryGetValue(name, out builder))
			{
				throw new ArgumentException("no scene builder registered for \"" + name + "\"");
			}
			Output("scene: " + name);
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && (object)go.transform.parent == null && !go.keep)
				{
					DestroyNow(go);
				}
			}
			objects.RemoveAll(go => go.destroyed);
			sceneName = name;
			building = true;
			try
			{
				builder();
			}
			finally
			{
				building = false;
			}
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject go = objects[i];
				if (Alive(go))
				{
					foreach (Component c in go.components.ToArray())
					{
						if (c is MonoBehaviour)
						{
							Wake((MonoBehaviour)c);
						}
					}
				}
			}
		}

		// Marks go and its children as a prefab: no lifecycle, not found by Find*. Mark it before
		// adding its scripts (or inside a scene builder), as Awake runs at once on active objects.
		public static void MarkPrefab(GameObject go)
		{
			go.prefab = true;
			foreach (Transform child in go.transform.children)
			{
				MarkPrefab(child.gameObject);
			}
		}

		public static void KeyDown(KeyCode key)
		{
			if (Input.held.Add(key))
			{
				Input.nextDown.Add(key);
			}
		}

		public static void KeyUp(KeyCode key)
		{
			if (Input.held.Remove(key))
			{
				Input.nextUp.Add(key);
			}
		}

		public static void Step(int frames = 1)
		{
			for (int n = 0; n < frames; n++)
			{
				Frame();
			}
		}

		// ---- the frame ----

		static void Frame()
		{
			Time.realD += FrameTime;
			Time.delta = FrameTime * Time.timeScale;
			Time.timeD += Time.delta;
			Time.frameCount++;
			Input.NextFrame();

			// Bodies move once a frame by the frame's delta time, before Start and Update, and no
			// FixedUpdate is ever called; Unity instead steps physics and FixedUpdate on a fixed
			// timestep, zero or more times a frame.
			ForEach<Rigidbody>(body => body.Move(Time.delta));
			// Start runs here in creation order whatever the execution order, which in Unity
			// orders Start as well as Update.
			ForEachLive(mb =>
			{
				if (!mb.started)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			});
			ForEachStarted("Update");

			for (int i = 0; i < coroutines.Count; i++)
			{
				Coroutine c = coroutines[i];
				if (!c.done && !c.owner)
				{
					c.done = true;
				}
				if (!c.done && Ready(c))
				{
					Advance(c);
				}
			}
			coroutines.RemoveAll(c => c.done);

			for (int i = 0; i < invokes.Count; i++)
			{
				PendingCall p = invokes[i];
				if (!p.owner || p.time <= Time.timeD + Epsilon)
				{
					invokes.RemoveAt(i--);
					if (p.owner && !Call(p.owner, p.method))
					{
						Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
					}
				}
			}

			ForEachStarted("LateUpdate");

			ForEach<Camera>(cam =>
			{
				if (cam.enabled)
				{
					Render(cam);
				}
			});

			// Destroyed objects go only after the cameras have rendered; Unity destroys them after
			// the Update loop but before rendering, so here a camera script still sees objects
			// destroyed this frame.
			for (int i = 0; i < doomed.Count; i++)
			{
				if (doomed[i].Value <= Time.timeD + Epsilon)
				{
					Object o = doomed[i].Key;
					doomed.RemoveAt(i--);
					DestroyNow(o);
				}
			}
			objects.RemoveAll(go => go.destroyed);

			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		// Whether go takes part in the scene: not destroyed, not a prefab, active in the hierarchy.
		internal static bool Alive(GameObject go)
		{
			return !go.destroyed && !go.prefab && go.activeInHierarchy;
		}

		// Runs action on each component of type T of the active objects, in creation order.
		static void ForEach<T>(Action<T> action) where T : Component
		{
			for (int i = 0; i < objects.Count; i++)
			{
				List<Component> components = objects[i].components;
				for (int j = 0; j < components.Count && Alive(objects[i]); j++)
				{
					T c = components[j] as T;
					if (c != null)
					{
						action(c);
					}
				}
			}
		}

		static void ForEachLive(Action<MonoBehaviour> action)
		{
			ForEach<MonoBehaviour>(mb =>
			{
				if (mb.live)
				{
					action(mb);
				}
			});
		}

		// Calls method on the started live scripts, by their execution order.
		static void ForEachStarted(string method)
		{
			foreach (int order in orders)
			{
				ForEachLive(mb =>
				{
					if (mb.started && executionOrder.GetValueOrDefault(mb.GetType()) == order)
					{
						Call(mb, method);
					}
				});
			}
		}

		static void Render(Camera cam)
		{
			foreach (Component c in cam.gameObject.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.live && Find(mb.GetType(), "OnRenderImage", 2) != null)
				{
					Call(mb, "OnRenderImage", cam.Frame, cam.targetTexture);
				}
			}
		}

		// ---- scripts ----

		static MethodInfo Find(Type type, string name, int parameters)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found))
			{
				return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == parameters)
					{
						found = m;
						break;
					}
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		// Calls a script's method by name, as Unity's messages do; false when it has none.
		internal static bool Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Find(mb.GetType(), name, args.Length);
			if (m == null)
			{
				return false;
			}
			try
			{
				// Any message whose method returns an IEnumerator starts as a coroutine here,
				// Awake and Update included; Unity runs Start and some event messages as
				// coroutines but refuses Awake and Update.
				IEnumerator routine = m.Invoke(mb, args) as IEnumerator;
				if (routine != null)
				{
					mb.StartCoroutine(routine);
				}
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			return true;
		}

		// An exception in a script is logged and the frame goes on, as in Unity.
		static void Report(Exception e)
		{
			Output(e.ToString());
		}

		internal static Component Attach(GameObject go, Component c, bool wake = true)
		{
			c.go = go;
			go.components.Add(c);
			if (wake && c is MonoBehaviour && !building && !go.prefab && go.activeInHierarchy)
			{
				Wake((MonoBehaviour)c);
			}
			return c;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.go.activeInHierarchy)
			{
				return;
			}
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			Enable(mb);
		}

		static void Enable(MonoBehaviour mb)
		{
			if (!mb.live && mb._enabled && mb.awoken && !mb.destroyed && mb.go.activeInHierarchy)
			{
				mb.live = true;
				Call(mb, "OnEnable");
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (mb.live)
			{
				mb.live = false;
				Call(mb, "OnDisable");
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null)
			{
				if (mb._enabled)
				{
					Enable(mb);
				}
				else
				{
					Disable(mb);
				}
			}
		}

		internal static void ActivityChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was != now)
			{
				if (now)
				{
					WakeTree(go);
				}
				else
				{
					SleepTree(go);
				}
			}
		}

		static void WakeTree(GameObject go)
		{
			if (building || go.prefab || go.destroyed || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Wake((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				WakeTree(child.gameObject);
			}
		}

		// Deactivation: OnDisable, and the object's coroutines stop.
		static void SleepTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					Disable(mb);
					mb.StopAllCoroutines();
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.active)
				{
					SleepTree(child.gameObject);
				}
			}
		}

		// ---- coroutines ----

		static bool Ready(Coroutine c)
		{
			if (c.wait is Coroutine)
			{
				return ((Coroutine)c.wait).done;
			}
			if (Time.frameCount <= c.frame)
			{
				return false;
			}
			if (c.wait is WaitForSeconds)
			{
				return Time.timeD + Epsilon >= c.until;
			}
			if (c.wait is WaitForSecondsRealtime)
			{
				return Time.realD + Epsilon >= c.until;
			}
			// Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate among them,
			// resumes on the next frame after Update; Unity resumes WaitForEndOfFrame at the end
			// of the same frame and WaitForFixedUpdate after the next physics step.
			return true;
		}

		// Runs the routine to its next yield (a yielded IEnumerator runs nested) and notes the wait.
		internal static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					c.done = true;
					return;
				}
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
					{
						c.done = true;
						foreach (Coroutine waiter in coroutines.ToArray())
						{
							if (waiter.wait == c && !waiter.done)
							{
								Advance(waiter);
							}
						}
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					c.stack.Push((IEnumerator)y);
					continue;
				}
				c.wait = y;
				c.frame = Time.frameCount;
				if (y is WaitForSeconds)
				{
					c.until = Time.timeD + ((WaitForSeconds)y).seconds;
				}
				else if (y is WaitForSecondsRealtime)
				{
					c.until = Time.realD + ((WaitForSecondsRealtime)y).seconds;
				}
				return;
			}
		}

		// ---- destruction and scenes ----

		internal static void DestroyLater(Object obj, float delay)
		{
			if ((object)obj != null)
			{
				doomed.Add(new KeyValuePair<Object, double>(obj, Time.timeD + delay));
			}
		}

		internal static void DestroyNow(Object obj)
		{
			// Destroying a Transform is ignored silently, where Unity logs an error.
			if (!obj || obj is Transform)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy)
				{
					SleepTree(go);
				}
				if ((object)go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
				Kill(go);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					Disable(mb);
					mb.StopAllCoroutines();
					if (mb.awoken)
					{
						Call(mb, "OnDestroy");
					}
				}
				c.go.components.Remove(c);
			}
			obj.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken)
				{
					Call(mb, "OnDestroy");
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray())
			{
				Kill(child.gameObject);
			}
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, null, map);
			root.name = source.name + "(Clone)";
			root.transform.position = position ?? source.transform.position;
			root.transform.rotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			WakeTree(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			go.layer = source.layer;
			go.tag = source.tag;
			go.active = source.active;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					map[c] = Attach(go, (Component)Activator.CreateInstance(c.GetType(), true), false);
				}
			}
			foreach (Transform child in source.transform.children)
			{
				CloneTree(child.gameObject, go.transform, map);
			}
			return go;
		}

		// Scripts' serialized fields are copied as Unity serializes them; the engine's own
		// components (declared in this assembly) have all their fields copied but [NonSerialized] ones.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour)
			{
				((Behaviour)to)._enabled = ((Behaviour)from)._enabled;
			}
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				CopyDeclared(t, from, to, map, t.Assembly == typeof(Engine).Assembly, 0);
			}
		}

		static void CopyDeclared(Type t, object from, object to, Dictionary<Object, Object> map, bool all, int depth)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (all || !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))))
				{
					object v = Copy(f.GetValue(from), map, all, depth);
					if (v != Skip)
					{
						f.SetValue(to, v);
					}
				}
			}
		}

		static object Copy(object v, Dictionary<Object, Object> map, bool all, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType)
			{
				return v;
			}
			Object o = v as Object;
			if ((object)o != null)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Type t = v.GetType();
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = Copy(a.GetValue(i), map, all, depth + 1);
					n.SetValue(e == Skip ? null : e, i);
				}
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
				{
					object c = Copy(e, map, all, depth + 1);
					n.Add(c == Skip ? null : c);
				}
				return n;
			}
			if (depth < 10 && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(v is Delegate))
			{
				object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
				{
					CopyDeclared(b, v, n, map, all, depth + 1);
				}
				return n;
			}
			return all ? v : Skip;
		}
	}
}
