// Stand-in for the Unity player loop: scenes, lifecycle messages, coroutines, Invoke, Destroy,
// Instantiate with its serializer, Time, Application and Debug. The console host drives it through
// Engine: it registers scene builders, loads a scene and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs scripts the way Unity's player loop does, but in fixed steps that the host calls. Each
	/// Step advances the clock, then runs pending Start, Update, coroutines, due Invoke actions,
	/// LateUpdate and OnGUI. It ends with delayed destroys, audio, input and any requested scene
	/// load. Objects report their components through Added, which queues or sends Awake and
	/// OnEnable, and activation, enabling and destruction call back here so that messages and
	/// coroutines follow each object's state. Messages are found by name through reflection and
	/// cached per type, and Instantiate clones an object tree with a reflective field copy that
	/// remaps references inside the copy; RuntimePlatform here holds only two platforms, unlike
	/// Unity's enum.
	/// </summary>
	public enum RuntimePlatform { IPhonePlayer, Android }

	public static class Engine
	{
		/// <summary>
		/// Every frame here lasts exactly this long, so deltaTime is always 1/60 times timeScale;
		/// Unity measures each frame's real duration instead.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
		static readonly List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly HashSet<Component> awoken = new HashSet<Component>();
		static bool building;
		internal static bool assetMode;
		static string pendingLoad;

		internal static int frameCount;
		internal static string loadedLevelName = "";
		public static bool quitRequested;
		public static string appVersion = "1.0.0";
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>Exceptions thrown by scripts, printed and kept here as Unity's console would.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Forgets every object, coroutine and timer, and resets the clock: a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) DestroyNow(go, false);
			roots.Clear(); components.Clear(); pendingAwake.Clear(); pendingStart.Clear();
			coroutines.Clear(); invokes.Clear(); destroys.Clear(); awoken.Clear(); errors.Clear();
			pendingLoad = null; quitRequested = false; frameCount = 0; loadedLevelName = ""; platform = RuntimePlatform.Android;
			Time.Reset();
			Input.Reset(); GUI.Reset(); AudioListener.Reset(); PlayerPrefs.Reset(); Social.Reset();
			EventSystems.EventSystem.Reset(); GooglePlayGames.PlayGamesPlatform.Reset();
			Garvevik.LobiManager.Reset(); Garvevik.Native.Reset(); Garvevik.ServerAPI.Reset();
		}

		/// <summary>Builds an asset (a prefab): its objects belong to no scene, get no messages and are found by no search.</summary>
		public static GameObject Prefab(Func<GameObject> builder)
		{
			bool was = assetMode;
			assetMode = true;
			try { return builder(); }
			finally { assetMode = was; }
		}

		public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

		internal static IEnumerable<Component> AllComponents() { return components.ToArray(); }

		internal static IEnumerable<GameObject> AllGameObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) Collect(root.transform, all);
			return all;
		}

		static void Collect(Transform t, List<GameObject> all)
		{
			all.Add(t.gameObject);
			foreach (Transform child in t.children) Collect(child, all);
		}

		internal static void RequestLoad(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLoad = name;
		}

		internal static bool IsLoading { get { return pendingLoad != null; } }

		/// <summary>Loads a scene at once: the old roots go, the builder runs, then Awake/OnEnable and OnLevelWasLoaded.</summary>
		public static void LoadScene(string name)
		{
			pendingLoad = null;
			foreach (GameObject go in roots.ToArray())
			{
				if (!go.keepOnLoad) DestroyNow(go, true);
			}
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			loadedLevelName = name;
			List<Component> queued = new List<Component>(pendingAwake);
			pendingAwake.Clear();
			foreach (Component c in queued)
			{
				if (!c.destroyed && !awoken.Contains(c) && c.gameObject.activeInHierarchy) AwakeAndEnable(c);
			}
			// The message goes without an argument, so an OnLevelWasLoaded(int level) receives 0
			// rather than Unity's level index, since reflection passes a zeroed value for a null
			// value-type argument.
			Broadcast("OnLevelWasLoaded", null);
		}

		/// <summary>Sends a message to every MonoBehaviour on an active object (OnApplicationPause and the like).</summary>
		public static void Broadcast(string message, object value)
		{
			foreach (Component c in AllComponents())
			{
				if (c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) Send(mb, message, value);
			}
		}

		/// <summary>One frame of the player loop.</summary>
		public static void Step()
		{
			frameCount++;
			Time.Advance(FrameTime);
			foreach (MonoBehaviour mb in pendingStart.ToArray())
			{
				if (!mb.isActiveAndEnabled) continue;
				pendingStart.Remove(mb);
				mb.started = true;
				if (Call(mb, "Start", null) is IEnumerator routine) StartCoroutine(mb, routine);
			}
			ForEachRunning("Update");
			foreach (Coroutine co in coroutines.ToArray()) Resume(co);
			foreach (KeyValuePair<float, Action> inv in invokes.ToArray())
			{
				if (Time.time < inv.Key) continue;
				invokes.Remove(inv);
				Guard(inv.Value);
			}
			ForEachRunning("LateUpdate");
			bool guiClick = GUI.ClickPending;
			GUI.BeginFrame();
			ForEachRunning("OnGUI");
			// As Unity repaints after an input event, a frame with a click draws again, showing what it changed.
			if (guiClick)
			{
				GUI.BeginFrame();
				ForEachRunning("OnGUI");
			}
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<float, Object> d in destroys.ToArray())
			{
				if (Time.time < d.Key) continue;
				destroys.Remove(d);
				if (!d.Value.destroyed) DestroyNow(d.Value, true);
			}
			AudioSource.Tick(FrameTime);
			Input.EndFrame();
			if (pendingLoad != null) LoadScene(pendingLoad);
		}

		static void ForEachRunning(string message)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb && mb.started && mb.isActiveAndEnabled) Call(mb, message, null);
			}
		}

		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Report(e); }
		}

		static void Report(Exception e)
		{
			if (e is TargetInvocationException tie && tie.InnerException != null) e = tie.InnerException;
			errors.Add(e);
			Debug.LogError(e.ToString());
		}

		// ---- messages ----

		static MethodInfo Find(Type type, string name, bool withArg)
		{
			string key = type.FullName + ":" + name + ":" + withArg;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == 0 || (withArg && n == 1) || (n == 1 && m.GetParameters()[0].IsOptional)) { found = m; break; }
				}
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls the message if mb has it, with value as its one parameter when given (or withArg); returns its result.</summary>
		internal static object Call(MonoBehaviour mb, string name, object value, bool withArg = false)
		{
			MethodInfo m = Find(mb.GetType(), name, withArg || value != null);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			try { return m.Invoke(mb, ps.Length == 0 ? null : new object[] { ConvertArg(value, ps[0]) }); }
			catch (Exception e) { Report(e); return null; }
		}

		/// <summary>SendMessage: a method with no parameter or one takes it; a coroutine method is started.</summary>
		internal static void Send(MonoBehaviour mb, string name, object value)
		{
			if (Call(mb, name, value, true) is IEnumerator routine) StartCoroutine(mb, routine);
		}

		static object ConvertArg(object value, ParameterInfo p)
		{
			if (value == null) return p.IsOptional ? p.DefaultValue : null;
			if (p.ParameterType.IsInstanceOfType(value)) return value;
			try { return Convert.ChangeType(value, p.ParameterType); }
			catch (Exception) { return value; }
		}

		// ---- lifecycle ----

		internal static void Added(Component c)
		{
			if (assetMode) return;
			components.Add(c);
			if (!(c is MonoBehaviour)) return;
			if (building) pendingAwake.Add(c);
			else if (c.gameObject.activeInHierarchy) AwakeAndEnable(c);
		}

		static void AwakeAndEnable(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.destroyed) return;
			if (!awoken.Contains(mb))
			{
				awoken.Add(mb);
				Call(mb, "Awake", null);
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			}
			if (mb.enabled) Enable(mb);
		}

		static void Enable(MonoBehaviour mb)
		{
			Call(mb, "OnEnable", null);
			if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
		}

		static List<Component> Hierarchy(GameObject go, bool onlyActiveSelf)
		{
			List<Component> list = new List<Component>(go.components);
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (!onlyActiveSelf || child.gameObject.activeSelf) list.AddRange(Hierarchy(child.gameObject, onlyActiveSelf));
			}
			return list;
		}

		internal static void Activate(GameObject go)
		{
			if (building) return;
			foreach (Component c in Hierarchy(go, true))
			{
				if (!c.destroyed && c.gameObject.activeInHierarchy) AwakeAndEnable(c);
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in Hierarchy(go, true))
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				StopAllCoroutines(mb);
				if (awoken.Contains(mb) && mb.enabled) Call(mb, "OnDisable", null);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !awoken.Contains(mb) || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) Enable(mb);
			else Call(mb, "OnDisable", null);
		}

		// ---- destroy ----

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			destroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		static void DestroyNow(Object obj, bool notify)
		{
			if (obj is GameObject go)
			{
				List<Component> all = Hierarchy(go, false);
				if (notify)
				{
					foreach (Component c in all)
					{
						if (!(c is MonoBehaviour mb) || !awoken.Contains(mb)) continue;
						if (mb.isActiveAndEnabled) Call(mb, "OnDisable", null);
						Call(mb, "OnDestroy", null);
					}
				}
				Transform parent = go.transform.parent;
				if (parent != null) parent.children.Remove(go.transform);
				foreach (Component c in all) Forget(c);
				foreach (Component c in all) c.gameObject.destroyed = true;
				roots.Remove(go);
			}
			else if (obj is Component comp && !(comp is Transform))
			{
				if (notify && comp is MonoBehaviour mb && awoken.Contains(mb))
				{
					if (mb.isActiveAndEnabled) Call(mb, "OnDisable", null);
					Call(mb, "OnDestroy", null);
				}
				comp.gameObject.components.Remove(comp);
				Forget(comp);
			}
			else obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			components.Remove(c);
			pendingStart.Remove(c as MonoBehaviour);
			awoken.Remove(c);
			if (c is MonoBehaviour mb) StopAllCoroutines(mb);
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			co.lastFrame = frameCount;
			if (!more)
			{
				Finish(co);
				// As in Unity, a coroutine waiting on this one goes on at once, in the same frame.
				foreach (Coroutine waiting in coroutines.ToArray())
				{
					if (waiting.waitingFor == co) Resume(waiting);
				}
				return;
			}
			object current = co.routine.Current;
			co.waitingFor = current;
			if (current is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
			else if (current is IEnumerator nested) co.waitingFor = StartCoroutine(co.owner, nested);
		}

		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
		}

		static void Resume(Coroutine co)
		{
			if (co.done) return;
			if (co.stopped || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); return; }
			if (co.lastFrame >= frameCount) return;
			if (co.waitingFor is WaitForSeconds && Time.time < co.resumeAt) return;
			if (co.waitingFor is Coroutine child && !child.done) return;
			Advance(co);
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner == owner && co.routine == routine) co.stopped = true;
			}
		}

		internal static void StopCoroutine(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				// Stops every coroutine of this owner whose iterator type name contains the method
				// name in angle brackets, however it was started; Unity's string overload stops
				// only coroutines that were started with a string.
				if (co.owner == owner && co.routine.GetType().Name.Contains("<" + methodName + ">")) co.stopped = true;
			}
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (ReferenceEquals(co.owner, owner)) { co.stopped = true; Finish(co); }
			}
		}

		/// <summary>Runs an action after delay seconds of game time, in the frame's Invoke phase.</summary>
		internal static void Schedule(float delay, Action action)
		{
			invokes.Add(new KeyValuePair<float, Action>(Time.time + delay, action));
		}

		internal static void Invoke(MonoBehaviour mb, string methodName, float delay)
		{
			Schedule(delay, () => { if (mb) Call(mb, methodName, null); });
		}

		// ---- serializer and Instantiate ----

		static bool IsSerialized(FieldInfo f) { return f.IsPublic && !f.IsStatic && !f.IsNotSerialized && !f.IsInitOnly; }

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
				&& t.GetConstructor(Type.EmptyTypes) != null;
		}

		internal static void FillSerialized(object obj, int depth = 0)
		{
			if (depth > 5) return;
			for (Type t = obj.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.GetValue(obj) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(obj, "");
					else if (ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(ft));
					else if (IsSerializableClass(ft))
					{
						object value = Activator.CreateInstance(ft);
						FillSerialized(value, depth + 1);
						f.SetValue(obj, value);
					}
				}
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyObjects(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			}
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Value is Component c && !(c is Transform)) Added(c);
			}
			return map[original];
		}

		static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			copy.tag = source.tag;
			copy.SetActiveSilently(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyObjects(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform ft)
			{
				((Transform)to).CopyFrom(ft);
				if (from is RectTransform) CopyDeclared(typeof(RectTransform), from, to, map, true);
				return;
			}
			if (from is Behaviour fb) ((Behaviour)to).SetEnabledSilently(fb.enabled);
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				CopyDeclared(t, from, to, map, t.Assembly == typeof(Object).Assembly);
			}
		}

		static void CopyDeclared(Type t, object from, object to, Dictionary<Object, Object> map, bool all)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// A script's private field marked SerializeField is not copied here, because
				// IsSerialized needs a public field, while Unity's Instantiate copies it; a public
				// Dictionary field is copied here, although Unity does not serialize dictionaries.
				if (f.IsStatic || (!all && !IsSerialized(f)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
				f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || depth > 6) return value;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate) return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (value is IList list && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			if (value is IDictionary dict && t.IsGenericType)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in dict) copy[e.Key] = CopyValue(e.Value, map, depth + 1);
				return copy;
			}
			bool own = t.Assembly == typeof(Object).Assembly || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
			if (!own) return value;
			object clone = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType) CopyDeclaredDeep(bt, value, clone, map, depth + 1);
			return clone;
		}

		static void CopyDeclaredDeep(Type t, object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// This is the stepped unscaled clock, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			unscaledTime += dt;
			time += deltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1f; deltaTime = 0f; unscaledDeltaTime = 0f; time = 0f; unscaledTime = 0f;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static bool isLoadingLevel { get { return Engine.IsLoading; } }
		/// <summary>
		/// Returns whatever the host set, Android after Reset, rather than the platform that is
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return Engine.platform; } }
		/// <summary>
		/// Returns the host's appVersion, not the version from Unity's player settings.
		/// </summary>
		public static string version { get { return Engine.appVersion; } }

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }

		public static void Quit()
		{
			// Only prints and raises quitRequested; nothing here stops stepping, whereas Unity's
			// player closes the application.
			Console.WriteLine("[Application] Quit");
			Engine.quitRequested = true;
		}

		/// <summary>
		/// Prints the URL instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}
}
