// Stand-in for Unity's player loop (UnityEngine): the host-facing Engine class, Time, Input, Debug, GUI, scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameTime = 1f / 60f;
		public static bool QuitRequested;
		public static Action<string> Output = Console.WriteLine;
		public static readonly List<GameObject> Objects = new List<GameObject>();

		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Collider2D> colliders2D = new List<Collider2D>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static int frame;
		internal static double time;
		static bool loading, inFrame;
		static int? pendingScene;
		static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();

		public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

		public static void Frame()
		{
			inFrame = true;
			frame++;
			time += FrameTime;
			Time.frameCount = frame;
			// Every frame has the same length here: deltaTime, smoothDeltaTime and
			// unscaledDeltaTime all equal FrameTime, while in Unity they follow measured frame
			// times.
			Time.deltaTime = Time.smoothDeltaTime = Time.unscaledDeltaTime = FrameTime;
			// Time.time always equals unscaledTime because nothing here scales time, unlike
			// Unity's Time.timeScale.
			Time.time = Time.unscaledTime = (float)time;
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (b.live && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
			}
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.live && b.started && !b.destroyed) Call(b, "Update");
			foreach (Coroutine c in coroutines.ToArray()) if (c.Ready()) c.Step();
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.live && b.started && !b.destroyed) Call(b, "LateUpdate");
			// WaitForEndOfFrame coroutines resume here, before OnGUI, whereas Unity resumes them
			// after OnGUI at the very end of the frame.
			foreach (Coroutine c in coroutines.ToArray()) if (!c.done && c.wait is WaitForEndOfFrame) c.Step();
			GUI.Labels.Clear();
			// OnGUI runs once per frame here, so Labels holds that single pass; Unity can call
			// OnGUI several times a frame, once per GUI event.
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.live && !b.destroyed) Call(b, "OnGUI");
			Object[] q = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in q) DestroyNow(o);
			coroutines.RemoveAll(c => c.done);
			inFrame = false;
			if (pendingScene.HasValue) { int s = pendingScene.Value; pendingScene = null; DoLoad(s); }
			Input.EndFrame();
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy)
				{
					MethodInfo m = FindMethod(b.GetType(), "OnApplicationPause", paused);
					if (m != null && m.GetParameters().Length == 1) Invoke(b, m, new object[] { paused });
				}
		}

		public static void PressMouse(Vector3 screenPos) { Input.mousePosition = screenPos; Input.mouseDown = Input.mouseHeld = true; }
		public static void ReleaseMouse() { Input.mouseUp = true; Input.mouseHeld = false; }
		public static void MoveMouse(Vector3 screenPos) { Input.mousePosition = screenPos; }
		public static void PressKey(KeyCode k) { Input.keysDown.Add(k); }
		public static bool Type(string text)
		{
			TouchScreenKeyboard k = TouchScreenKeyboard.open;
			if (k == null || k.done) return false;
			k.text = text;
			k.done = true;
			TouchScreenKeyboard.open = null;
			return true;
		}

		// Scenes: index with no builder logs an error; inside a frame the load happens at the frame's end, as in Unity.
		internal static void LoadScene(int i)
		{
			if (!scenes.ContainsKey(i)) Debug.LogError("Scene with build index: " + i + " couldn't be loaded because it has not been added to the build settings");
			else if (inFrame) pendingScene = i;
			else DoLoad(i);
		}
		static void DoLoad(int i)
		{
			foreach (GameObject g in Objects.ToArray()) if (!g.destroyed && g.transform.p == null && !g.keep) DestroyNow(g);
			destroyQueue.RemoveAll(o => o.destroyed);
			loading = true;
			try { scenes[i](); }
			finally { loading = false; }
			MonoBehaviour[] ps = pending.ToArray();
			pending.Clear();
			foreach (MonoBehaviour b in ps) Sync(b);
		}

		internal static void Register(Component c)
		{
			if (c is Collider2D) colliders2D.Add((Collider2D)c);
			if (c is Camera) cameras.Add((Camera)c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			behaviours.Add(b);
			if (loading) pending.Add(b);
			else Sync(b);
		}

		// Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object's activity and enabled flag.
		internal static void Sync(MonoBehaviour b)
		{
			if (b.destroyed) return;
			bool act = b.gameObject.activeInHierarchy;
			if (act && !b.awoken && !loading)
			{
				b.awoken = true;
				Call(b, "Awake");
				if (b.destroyed) return;
				act = b.gameObject.activeInHierarchy;
			}
			bool want = act && b.enabled && b.awoken;
			if (want && !b.live) { b.live = true; Call(b, "OnEnable"); }
			else if (!want && b.live) { b.live = false; Call(b, "OnDisable"); }
			if (!act) StopCoroutines(b);
		}
		internal static void SyncTree(Transform t) { SyncTree(t, true); }
		static void SyncTree(Transform t, bool top)
		{
			if (!top && !t.gameObject.self) return;
			foreach (Component c in t.gameObject.components.ToArray()) if (c is MonoBehaviour) Sync((MonoBehaviour)c);
			foreach (Transform ch in t.children.ToArray()) SyncTree(ch, false);
		}
		internal static void StopCoroutines(MonoBehaviour b) { foreach (Coroutine c in coroutines) if (c.owner == b) c.done = true; }

		internal static void QueueDestroy(Object o) { destroyQueue.Add(o); }
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = o as Component;
				if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
				if (c != null) { Kill(new[] { c }); c.gameObject.components.Remove(c); }
				o.destroyed = true;
				return;
			}
			List<GameObject> tree = g.Tree(true).ToList();
			Kill(tree.SelectMany(x => x.components).ToArray());
			if (g.transform.p != null) g.transform.p.children.Remove(g.transform);
			foreach (GameObject x in tree) x.destroyed = true;
			Objects.RemoveAll(x => x.destroyed);
		}
		static void Kill(Component[] cs)
		{
			foreach (MonoBehaviour b in cs.OfType<MonoBehaviour>()) if (b.live && !b.destroyed) { b.live = false; Call(b, "OnDisable"); }
			foreach (MonoBehaviour b in cs.OfType<MonoBehaviour>()) { StopCoroutines(b); if (b.awoken && !b.destroyed) Call(b, "OnDestroy"); }
			foreach (Component c in cs) c.destroyed = true;
			behaviours.RemoveAll(b => b.destroyed);
			colliders2D.RemoveAll(b => b.destroyed);
			cameras.RemoveAll(b => b.destroyed);
		}

		// Finds a message method at any access level on the type or its bases; with an argument, a one-parameter
		// method taking it is preferred, else a parameterless one.
		internal static MethodInfo FindMethod(Type t, string name, object arg)
		{
			var key = (t, name, arg == null ? null : arg.GetType());
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type x = t; x != null && x != typeof(MonoBehaviour) && found == null; x = x.BaseType)
			{
				MethodInfo none = null, one = null;
				foreach (MethodInfo m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) none = m;
					else if (ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) one = m;
				}
				found = arg != null ? one ?? none : none ?? one;
			}
			methods[key] = found;
			return found;
		}
		internal static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, null);
			if (m != null && m.GetParameters().Length == 0) Invoke(b, m, null);
		}
		internal static void Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				IEnumerator r = m.Invoke(target, args) as IEnumerator;
				if (r != null && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine(r);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Mouse0 = 323 }

	public static class Input
	{
		internal static bool mouseDown, mouseHeld, mouseUp;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 is tracked; any other button always reads false here, while Unity also
		/// reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		/// <summary>
		/// Mouse presses never reach keysDown, so GetKeyDown(KeyCode.Mouse0) stays false after
		/// PressMouse, unlike Unity, where it reports the left button.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		internal static void EndFrame() { mouseDown = mouseUp = false; keysDown.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output("Log: " + message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Output("Warning: " + message); }
		public static void LogError(object message) { Engine.Output("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Engine.Output("Exception: " + e); }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState { public Color textColor; }

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static readonly List<string> Labels = new List<string>();
		/// <summary>
		/// Nothing is drawn: only the text is recorded in Labels, and position and style are
		/// ignored.
		/// </summary>
		public static void Label(Rect position, string text) { Labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Labels.Add(text); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
	}
}
