// Stand-in for the Unity engine's player loop (not the engine): scenes built in code by the host,
// script messages called by name, Instantiate, Destroy, Invoke, coroutines and animation clip
// events, stepped one frame at a time by the host. Time, Application, Debug and Random too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		const double Epsilon = 1e-6;

		class Invocation { public MonoBehaviour target; public string method; public double due; public float repeat; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; public long afterFrame; }
		class ClipEvent { public Animator animator; public string parameter; public int value; public string[] messages; public long frame; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<ClipEvent> clipEvents = new List<ClipEvent>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int pendingLoad = -1;
		static bool building;
		static long frame;

		// Where Debug.Log and Application.OpenURL lines go.
		public static Action<string> Log = Console.WriteLine;
		// What a script's exception does; as in Unity, by default it is logged and the frame goes on.
		public static Action<Exception> Error = e => Log("Exception: " + e);

		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		internal static double Clock { get; private set; }

		public static string SceneName { get { return scenes[Application.loadedLevel].Key; } }

		// Host: a fresh start, as a new run of the program (the stand-ins' own state included).
		// The objects of the run before are dropped without messages, and compare equal to null.
		public static void Reset()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				go.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			scenes.Clear();
			ClearFrameWork();
			Clock = 0;
			frame = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Time.realtimeSinceStartup = 0;
			Application.loadedLevel = 0;
			GoogleMobileAds.Api.BannerView.views.Clear();
			Soomla.Store.SoomlaStore.Reset();
		}

		// Host: scenes are registered in build order.
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		internal static void RequestLoad(int index) { pendingLoad = index; }

		// Host: unloads the scene (OnDestroy runs) and builds the one at index; OnEnable runs once
		// the whole scene is built.
		public static void LoadScene(int index)
		{
			UnloadAll();
			Application.loadedLevel = index;
			building = true;
			try {
				scenes[index].Value();
			} finally {
				building = false;
			}
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parentTransform is null) {
					Sync(go);
				}
			}
		}

		// Host: the program ends; every object is destroyed.
		public static void Quit() { UnloadAll(); }

		static void UnloadAll()
		{
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parentTransform is null) {
					DestroyTree(go);
				}
			}
			objects.Clear();
			ClearFrameWork();
		}

		static void ClearFrameWork()
		{
			doomed.Clear();
			invocations.Clear();
			routines.Clear();
			clipEvents.Clear();
			pendingLoad = -1;
		}

		// Host: one frame of 1/60 s of unscaled time.
		public static void Step()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Clock += Time.deltaTime;
			Time.realtimeSinceStartup += FrameTime;

			for (bool any = true; any;) {
				any = false;
				foreach (MonoBehaviour script in Scripts()) {
					if (script.live && script.enabled && !script.started) {
						script.started = true;
						any = true;
						Call(script, "Start");
					}
				}
			}
			// Scripts made from here on are not started, so one list serves both passes.
			List<MonoBehaviour> scripts = Scripts();
			foreach (string message in new[] { "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour script in scripts) {
					if (script.live && script.enabled && script.started && !script.IsGone) {
						Call(script, message);
					}
				}
			}
			RunClipEvents();
			RunInvocations();
			RunRoutines();
			foreach (GameObject go in doomed.ToArray()) {
				if (!go.destroyed) {
					if (!(go.transform.parentTransform is null)) {
						go.transform.parentTransform.children.Remove(go.transform);
						go.transform.parentTransform = null;
					}
					DestroyTree(go);
				}
			}
			doomed.Clear();
			if (pendingLoad >= 0) {
				LoadScene(pendingLoad);
			}
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour script) {
						scripts.Add(script);
					}
				}
			}
			return scripts;
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		// Brings every component of the object and its descendants in line with activeInHierarchy:
		// OnEnable or OnDisable on the scripts whose state changes.
		internal static void Sync(GameObject go)
		{
			if (building || go.destroyed) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				bool on = go.activeInHierarchy;
				if (c.live != on && !c.IsGone) {
					c.live = on;
					c.awoken |= on;
					c.Activated(on);
					if (c is MonoBehaviour) {
						Call(c, on ? "OnEnable" : "OnDisable");
					}
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				Sync(child.gameObject);
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) {
				DestroyTree(child.gameObject);
			}
			foreach (Component c in go.components.ToArray()) {
				if (c.live) {
					c.live = false;
					c.Activated(false);
					if (c is MonoBehaviour) {
						Call(c, "OnDisable");
					}
				}
				if (c.awoken && c is MonoBehaviour) {
					Call(c, "OnDestroy");
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		// Only whole objects are destroyed here; the game destroys nothing else.
		internal static void Doom(Object obj)
		{
			if (obj is GameObject go) {
				doomed.Add(go);
			}
		}

		internal static Object FindActive(Type type)
		{
			foreach (GameObject go in objects) {
				if (go.activeInHierarchy) {
					foreach (Component c in go.components) {
						if (type.IsInstanceOfType(c)) {
							return c;
						}
					}
				}
			}
			return null;
		}

		// A script message: the most derived declaration of that name, public or not.
		static MethodInfo Find(Type type, string name, bool withArgument)
		{
			string key = type.FullName + "." + name + withArgument;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; found is null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int count = m.GetParameters().Length;
					if (m.Name == name && (count == 0 || (withArgument && count == 1)) && (found is null || count == 1)) {
						found = m;
					}
				}
			}
			return methods[key] = found;
		}

		internal static object Call(Component target, string name, object argument = null)
		{
			MethodInfo method = Find(target.GetType(), name, !(argument is null));
			if (method is null) {
				return null;
			}
			try {
				return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
			} catch (TargetInvocationException e) {
				Error(e.InnerException);
				return null;
			}
		}

		// Instantiate: a copy of the whole hierarchy. Scripts get new instances with the original's
		// public fields; the stand-in's components copy their state. References into the copied
		// hierarchy are pointed at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			if (position.HasValue) {
				copy.transform.rotation = rotation;
			}
			Func<Object, Object> remap = o => !(o is null) && map.TryGetValue(o, out Object mapped) ? mapped : o;
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Value is Component to && !(to is Transform)) {
					if (IsScript(to)) {
						foreach (FieldInfo field in to.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
							object value = field.GetValue(pair.Key);
							field.SetValue(to, value is Object o ? remap(o) : value);
						}
					} else {
						to.Remap(remap);
					}
				}
			}
			Sync(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.selfActive = source.selfActive;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			if (!(parent is null)) {
				go.transform.parentTransform = parent;
				parent.children.Add(go.transform);
			}
			foreach (Component c in source.components) {
				if (c is Transform) {
					continue;
				}
				Component copy = IsScript(c) ? (Component)Activator.CreateInstance(c.GetType()) : c.ShallowCopy();
				copy.owner = go;
				copy.live = copy.started = copy.awoken = copy.destroyed = false;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) {
				CloneTree(child.gameObject, go.transform, map);
			}
			return go;
		}

		static bool IsScript(Component c) { return c.GetType().Assembly != typeof(Engine).Assembly; }

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			invocations.Add(new Invocation { target = target, method = method, due = Clock + time, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour target) { invocations.RemoveAll(i => ReferenceEquals(i.target, target)); }

		static void RunInvocations()
		{
			foreach (Invocation invocation in invocations.ToArray()) {
				if (!invocations.Contains(invocation) || invocation.due > Clock + Epsilon) {
					continue;
				}
				if (invocation.target.IsGone || invocation.repeat <= 0) {
					invocations.Remove(invocation);
				} else {
					invocation.due += invocation.repeat;
				}
				if (!invocation.target.IsGone) {
					Call(invocation.target, invocation.method);
				}
			}
		}

		// The first part of the coroutine runs at once, as in Unity.
		internal static void StartRoutine(MonoBehaviour owner, string method)
		{
			Routine routine = new Routine { owner = owner, body = (IEnumerator)Call(owner, method) };
			if (!(routine.body is null) && Advance(routine)) {
				routines.Add(routine);
			}
		}

		static bool Advance(Routine routine)
		{
			if (!routine.body.MoveNext()) {
				return false;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.until = wait is null ? 0 : Clock + wait.seconds;
			routine.afterFrame = frame;
			return true;
		}

		static void RunRoutines()
		{
			foreach (Routine routine in routines.ToArray()) {
				if (routine.owner.IsGone || !routine.owner.gameObject.activeInHierarchy) {
					routines.Remove(routine);
				} else if (frame > routine.afterFrame && Clock + Epsilon >= routine.until && !Advance(routine)) {
					routines.Remove(routine);
				}
			}
		}

		// Clip events are sent on the step after the parameter took the value, if it still holds.
		internal static void QueueClipEvents(Animator animator, string parameter, int value, string[] messages)
		{
			clipEvents.Add(new ClipEvent { animator = animator, parameter = parameter, value = value, messages = messages, frame = frame });
		}

		static void RunClipEvents()
		{
			foreach (ClipEvent clip in clipEvents.ToArray()) {
				if (clip.frame >= frame) {
					continue;
				}
				clipEvents.Remove(clip);
				if (!clip.animator.IsGone && clip.animator.gameObject.activeInHierarchy && clip.animator.GetInteger(clip.parameter) == clip.value) {
					foreach (string message in clip.messages) {
						clip.animator.gameObject.SendMessage(message);
					}
				}
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get; internal set; }

		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "runner");

		public static int loadedLevel { get; internal set; }

		// A folder that exists; the host or a test may point it elsewhere.
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}

		// Takes effect at the end of the frame step.
		public static void LoadLevel(string name)
		{
			int index = Engine.SceneIndex(name);
			if (index < 0) {
				Engine.Log("Level '" + name + "' couldn't be loaded");
				return;
			}
			Engine.RequestLoad(index);
		}

		public static void LoadLevel(int index) { Engine.RequestLoad(index); }

		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message is null ? "Null" : message.ToString()); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }

		// The maximum is excluded; an empty range gives min.
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}
}
