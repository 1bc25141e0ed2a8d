// Stand-in for the Unity engine's player loop, for the example host and the tests: runs frames (Start,
// physics, Update, tweens, coroutines, Destroy, scene loads), clones prefabs, calls script messages by name.
// Also the static engine services the scripts call: Time, Input, Debug, Application, Screen, PlayerPrefs, Physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;
		/// <summary>Frames keep pace with the wall clock (players that meet over the network).</summary>
		public static bool RealTime;
		/// <summary>Runs on the main thread each frame between the Start calls and Update (the Photon stand-in handles its messages there).</summary>
		public static event Action BeforeFrame;
		public static event Action OnReset;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		internal static List<Func<bool>> tickers = new List<Func<bool>>();
		internal static Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
		internal static string pendingScene, activeScene = "";
		static int deferring;
		static List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Stopwatch clock = Stopwatch.StartNew();
		static double paceAt;

		public static void RegisterScene(string name, int buildIndex, Action build) => scenes[name] = (buildIndex, build);

		public static GameObject NewPrefab(string name)
		{
			var g = new GameObject(name) { m_InScene = false };
			objects.Remove(g);
			return g;
		}

		public static void Click(float x, float y) => Input.pendingClick = new Vector3(x, y, 0);

		/// <summary>Builds a registered scene now, as the start of the player does.</summary>
		public static void LoadScene(string name) { pendingScene = name; LoadPending(); }

		public static void Frame()
		{
			if (RealTime)
			{
				paceAt = Math.Max(paceAt + Step, clock.Elapsed.TotalSeconds - 1);
				double wait = paceAt - clock.Elapsed.TotalSeconds;
				if (wait > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
			}
			Time.frameCount++;
			// Every frame advances game time by exactly 0.02 s times timeScale, whatever the wall
			// clock did, unlike Unity, whose deltaTime measures the last frame.
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.mouseDown = Input.pendingClick != null;
			if (Input.pendingClick != null) Input.mousePosition = Input.pendingClick.Value;
			Input.pendingClick = null;
			StartPass();
			BeforeFrame?.Invoke();
			StartPass();
			var live = Behaviours();
			// Rigidbodies move once per frame before Update, and no FixedUpdate message is ever
			// sent, unlike Unity's fixed-step physics.
			foreach (var rb in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components).OfType<Rigidbody>().ToList())
				rb.Integrate(Time.deltaTime);
			foreach (var mb in live)
				if (mb.m_Started && Alive(mb)) Call(mb, "Update");
			foreach (var t in tickers.ToList())
			{
				bool more;
				try { more = t(); } catch (Exception e) { Debug.LogException(e); more = false; }
				if (!more) tickers.Remove(t);
			}
			foreach (var c in coroutines.ToList())
			{
				if (!c.done && !(c.owner && c.owner.gameObject.activeInHierarchy)) c.done = true;
				if (!c.done && c.Ready()) c.Step();
				if (c.done) { coroutines.Remove(c); c.owner.m_Coroutines.Remove(c); }
			}
			foreach (var mb in live)
				if (mb.m_Started && Alive(mb)) Call(mb, "LateUpdate");
			foreach (var mb in live)
				if (mb.m_Started && Alive(mb) && mb.GetComponent<Camera>() is Camera cam && cam.enabled) Call(mb, "OnPreRender");
			foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.obj);
			}
			Input.mouseDown = false;
			LoadPending();
		}

		static void StartPass()
		{
			foreach (var mb in Behaviours())
				if (mb.m_Awoken && !mb.m_Started && Alive(mb)) { mb.m_Started = true; Call(mb, "Start"); }
		}

		public static void Run(float seconds) { for (float t = 0; t < seconds - 1e-4f; t += Step) Frame(); }

		/// <summary>Runs frames until the condition holds or the time is up; true if it held.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			for (float t = 0; t < maxSeconds; t += Step) { if (condition()) return true; Frame(); }
			return condition();
		}

		public static void Reset()
		{
			foreach (var g in objects.ToList()) g.m_Destroyed = true;
			objects.Clear(); coroutines.Clear(); destroyQueue.Clear(); tickers.Clear(); pending.Clear();
			pendingScene = null; activeScene = ""; deferring = 0;
			Time.time = 0; Time.frameCount = 0; Time.timeScale = 1;
			Input.pendingClick = null; Input.mouseDown = false;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			PlayerPrefs.cache = null;
			OnReset?.Invoke();
		}

		/// <summary>Calls the method on every script of every active scene object that has it (Photon's callbacks).</summary>
		public static void Broadcast(string method, params object[] args)
		{
			foreach (var mb in Behaviours()) if (Alive(mb)) Call(mb, method, args);
		}

		/// <summary>Runs the action once the game time has passed.</summary>
		public static void After(float seconds, Action action)
		{
			float at = Time.time + seconds;
			tickers.Add(() => { if (Time.time < at) return true; action(); return false; });
		}

		/// <summary>Every object of the scene, active or not.</summary>
		public static List<GameObject> AllObjects() => objects.ToList();

		internal static List<MonoBehaviour> Behaviours() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components).OfType<MonoBehaviour>().ToList();
		static bool Alive(MonoBehaviour mb) => !mb.m_Destroyed && mb.m_Enabled && mb.gameObject.activeInHierarchy;

		internal static IEnumerable<GameObject> Descendants(GameObject g)
		{
			yield return g;
			foreach (var c in g.transform.m_Children.ToList())
				foreach (var d in Descendants(c.gameObject)) yield return d;
		}

		internal static MethodInfo FindMethod(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var m)) return m;
			for (Type b = t; b != null && m == null; b = b.BaseType)
				m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(t, name)] = m;
		}

		/// <summary>Calls a script message by name; false if the script has no such method.</summary>
		public static bool Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] a = ps.Length == 0 ? null : ps.Select((p, i) => i < args.Length ? args[i] : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
			try
			{
				object r = m.Invoke(mb, a);
				if (r is IEnumerator e) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return true;
		}

		internal static void Activate(MonoBehaviour mb)
		{
			if (deferring > 0) { pending.Add(mb); return; }
			if (!mb.gameObject.m_InScene || mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.m_Awoken) { mb.m_Awoken = true; Call(mb, "Awake"); }
			if (mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		static void Flush()
		{
			if (deferring > 0) return;
			var list = pending.ToList(); pending.Clear();
			foreach (var mb in list) if (!mb.m_Awoken) Activate(mb);
		}

		static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject g)
			{
				foreach (var d in Descendants(g).Reverse().ToList())
				{
					foreach (var c in d.m_Components.ToList()) DestroyComponent(c);
					d.m_Destroyed = true;
					objects.Remove(d);
				}
				g.transform.m_Parent?.m_Children.Remove(g.transform);
			}
			else if (obj is Component c && !(c is Transform)) { DestroyComponent(c); c.gameObject.m_Components.Remove(c); }
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.m_Awoken && mb.m_Enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
				if (mb.m_Awoken) Call(mb, "OnDestroy");
				foreach (var co in mb.m_Coroutines) co.done = true;
			}
			c.m_Destroyed = true;
		}

		static void LoadPending()
		{
			if (pendingScene == null) return;
			string name = pendingScene; pendingScene = null;
			if (!scenes.TryGetValue(name, out var scene)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
			foreach (var g in objects.Where(o => o.transform.m_Parent == null && !o.m_Kept).ToList()) DestroyNow(g);
			destroyQueue.RemoveAll(d => d.obj == null);
			activeScene = name;
			deferring++;
			try { scene.build(); }
			finally { deferring--; Flush(); }
		}

		internal static string SceneName(int index) => scenes.FirstOrDefault(s => s.Value.index == index).Key;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			var pairs = new List<(Component from, Component to)>();
			deferring++;
			GameObject root;
			try
			{
				root = CloneTree(src, map, pairs);
				root.name = src.name + "(Clone)";
				foreach (var (from, to) in pairs) CopyFields(from, to, map, typeof(Component));
				if (parent != null) root.transform.SetParent(parent, false);
				if (position != null) root.transform.position = position.Value;
				if (rotation != null) root.transform.rotation = rotation.Value;
				foreach (var (_, to) in pairs) if (to is MonoBehaviour mb) Activate(mb);
			}
			finally { deferring--; }
			Flush();
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, m_Active = src.m_Active };
			map[src] = g;
			foreach (var c in src.m_Components.Where(c => !c.m_Destroyed))
			{
				Component copy;
				if (c is Transform) copy = c is RectTransform ? g.AddComponent(typeof(RectTransform)) : g.transform;
				else { copy = (Component)Activator.CreateInstance(c.GetType(), true); copy.m_GameObject = g; g.m_Components.Add(copy); }
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (var child in src.transform.m_Children)
			{
				GameObject cg = CloneTree(child.gameObject, map, pairs);
				cg.transform.m_Parent = g.transform;
				g.transform.m_Children.Add(cg.transform);
			}
			return g;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map, Type stop)
		{
			for (Type t = from.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.Attributes.HasFlag(FieldAttributes.NotSerialized) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return v;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
					return arr;
				case IList l when v.GetType().IsGenericType:
					var list = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) list.Add(CopyValue(e, map));
					return list;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum) return v;
			object copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
			if (!t.IsValueType) CopyFields(v, copy, map, typeof(object));
			return copy;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = Engine.Step;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup => (float)sw.Elapsed.TotalSeconds;
		/// <summary>
		/// Always 0.02 s here, where Unity measures the real frame.
		/// </summary>
		public static float unscaledDeltaTime => Engine.Step;
		static readonly Stopwatch sw = Stopwatch.StartNew();
	}

	/// <summary>The mouse as the host sets it: a click at a world point lasts one frame.</summary>
	public static class Input
	{
		internal static Vector3? pendingClick;
		internal static bool mouseDown;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		/// <summary>
		/// In this stub the press, hold and release all fall in the click's single frame, so the
		/// three button queries agree, while in Unity they come in separate frames.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseDown;
	}

	public static class Debug
	{
		public static List<string> Errors = new List<string>();
		public static bool Quiet;
		public static void Log(object message) { if (!Quiet) Console.Error.WriteLine("[log] " + message); }
		public static void LogWarning(object message) { if (!Quiet) Console.Error.WriteLine("[warning] " + message); }
		public static void LogError(object message) { Errors.Add(message + ""); Console.Error.WriteLine("[error] " + message); }
		public static void LogException(Exception e) => LogError(e);
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WindowsPlayer }

	public static class Application
	{
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
		public static string loadedLevelName => Engine.activeScene;
		public static int loadedLevel => Engine.scenes.TryGetValue(Engine.activeScene, out var s) ? s.index : -1;
		/// <summary>
		/// Fixed in this stub, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isMobilePlatform => false;
		public static int targetFrameRate { get; set; } = 50;
		public static bool runInBackground { get; set; }
		/// <summary>
		/// Only logs the URL, while Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
		/// <summary>
		/// Only logs, so the process keeps running, unlike Unity's player, which quits.
		/// </summary>
		public static void Quit() => Debug.Log("Quit");
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, while Unity reports the real window size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		/// <summary>
		/// These settings are only stored, and nothing acts on them.
		/// </summary>
		public static int sleepTimeout { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
	}

	/// <summary>Strings kept in a file (PLAYERPREFS_FILE), so they last between runs.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> cache;
		static string File => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		static Dictionary<string, string> Prefs => cache ??= System.IO.File.Exists(File)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
		public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) ? v : defaultValue;
		/// <summary>
		/// Writes the file on every change, where Unity writes on Save or quit.
		/// </summary>
		public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
		public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Prefs));
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		/// <summary>The host's click point is a world point: the ray hits the active collider under it nearest the camera.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			// Ignores maxDistance, layerMask and the ray's direction, and treats every collider as
			// a box of size times scale in x and y, while Unity casts along the ray and honours
			// distance and mask.
			hitInfo = default;
			Collider best = null; float bestZ = float.MaxValue;
			foreach (var c in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()))
			{
				if (!c.enabled) continue;
				Vector3 p = c.transform.position + c.center, h = Vector3.Scale(c.size, c.transform.lossyScale) / 2f;
				if (Math.Abs(ray.origin.x - p.x) <= Math.Abs(h.x) && Math.Abs(ray.origin.y - p.y) <= Math.Abs(h.y) && p.z < bestZ)
				{ best = c; bestZ = p.z; }
			}
			if (best == null) return false;
			hitInfo = new RaycastHit { collider = best, point = new Vector3(ray.origin.x, ray.origin.y, bestZ), distance = Math.Abs(bestZ - ray.origin.z) };
			return true;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, -1);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>The scene is built at the end of the frame; everything not kept by DontDestroyOnLoad goes.</summary>
		public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
		/// <summary>
		/// An index no scene was registered under yields null, so nothing loads and nothing is
		/// logged, while Unity logs an error.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = Engine.SceneName(sceneBuildIndex);
		public static Scene GetActiveScene() => new Scene { name = Engine.activeScene, buildIndex = Application.loadedLevel };
	}
}
