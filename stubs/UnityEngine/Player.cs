// Stand-in for the Unity player loop: not the engine. It calls Awake/OnEnable/Start/Update/OnDisable
// as Unity does, runs coroutines, destroys objects at the end of the frame and advances simulated
// time by a fixed step a frame, so runs repeat exactly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		public const float FrameTime = 1f / 30f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Object> toDestroy = new List<Object>();
		private static List<Action> later = new List<Action>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Exceptions thrown by the scripts, printed and kept, as Unity's console keeps them.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>What the stand-ins of outside SDKs clear when the program starts again.</summary>
		public static event Action Restarting;

		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		/// <summary>Runs the action at the start of the next frame: how the SDK stand-ins answer.</summary>
		public static void Later(Action action)
		{
			later.Add(action);
		}

		public static bool Pending
		{
			get
			{
				if (later.Count > 0 || toDestroy.Count > 0 || toStart.Count > 0 || coroutines.Count > 0) return true;
				foreach (UITweener tween in Object.FindObjectsOfType<UITweener>())
				{
					if (tween.enabled) return true;
				}
				return false;
			}
		}

		/// <summary>Runs frames until nothing is pending, or until the frame limit.</summary>
		public static void RunUntilIdle(int maxFrames = 20000)
		{
			for (int i = 0; i < maxFrames && Pending; i++)
			{
				Frame();
			}
		}

		public static void RunSeconds(float seconds)
		{
			float end = time + seconds;
			while (time < end) Frame();
		}

		public static void Frame()
		{
			List<Action> answers = later;
			later = new List<Action>();
			foreach (Action answer in answers) Guard(answer);

			while (toStart.Count > 0)
			{
				MonoBehaviour behaviour = toStart[0];
				toStart.RemoveAt(0);
				if (!behaviour.started && !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					Call(behaviour, "Start", null);
				}
			}

			foreach (MonoBehaviour behaviour in ActiveBehaviours())
			{
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.destroyed) Call(behaviour, "Update", null);
			}

			bool waitingForNetwork = false;
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				WWW www = coroutine.wait as WWW;
				if (www != null && !www.isDone) waitingForNetwork = true;
				bool ready = www != null ? www.isDone
					: coroutine.wait is WaitForSeconds ? time >= coroutine.until
					: !(coroutine.wait is WaitForEndOfFrame) && coroutine.frame < frameCount;
				// A coroutine that yields a Coroutine or an IEnumerator falls into the last case
				// here and resumes on the next frame, whereas Unity holds the outer coroutine
				// until the inner one has finished.
				if (ready) Resume(coroutine);
			}

			DestroyPending();

			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.wait is WaitForEndOfFrame) Resume(coroutine);
			}

			Input.EndFrame();
			time += FrameTime;
			frameCount++;
			if (waitingForNetwork) System.Threading.Thread.Sleep(1);
		}

		/// <summary>Tears the scene down, as a program that ends; the save folder stays.</summary>
		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray())
			{
				Destroy(root);
			}
			DestroyPending();
			roots.Clear();
			toStart.Clear();
			coroutines.Clear();
			later.Clear();
			Errors.Clear();
			Texture2D.loaded.Clear();
			Input.EndFrame();
			if (Restarting != null) Restarting();
			time = 0;
			frameCount = 0;
		}

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) CollectActive(root, found);
			return found;
		}

		private static void CollectActive(GameObject go, List<GameObject> found)
		{
			if (!go.active || go.destroyed) return;
			found.Add(go);
			foreach (Transform child in go.transform.children) CollectActive(child.gameObject, found);
		}

		private static List<MonoBehaviour> ActiveBehaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray())
			{
				if (root.activeInHierarchy) found.AddRange(Behaviours(root));
			}
			return found;
		}

		/// <summary>Sends OnApplicationPause(pause) to every active script, as Unity does.</summary>
		public static void ApplicationPause(bool pause)
		{
			foreach (MonoBehaviour behaviour in ActiveBehaviours())
			{
				if (behaviour.gameObject.activeInHierarchy) Call(behaviour, "OnApplicationPause", pause);
			}
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			bool nowActive = go.activeInHierarchy;
			if (nowActive == wasActive) return;
			foreach (MonoBehaviour behaviour in Behaviours(go))
			{
				if (nowActive) Awaken(behaviour);
				else if (behaviour.awoken && behaviour.enabled) Disable(behaviour);
			}
		}

		/// <summary>The scripts of go and of its active children, parents first.</summary>
		private static List<MonoBehaviour> Behaviours(GameObject go)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (Component component in go.components.ToArray())
			{
				if (component is MonoBehaviour) found.Add((MonoBehaviour)component);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.active) found.AddRange(Behaviours(child.gameObject));
			}
			return found;
		}

		internal static void Awaken(MonoBehaviour behaviour)
		{
			if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy) return;
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake", null);
			}
			if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Enable(behaviour);
		}

		internal static void Enable(MonoBehaviour behaviour)
		{
			Call(behaviour, "OnEnable", null);
			if (!behaviour.started) toStart.Add(behaviour);
		}

		/// <summary>OnDisable, and the script's coroutines stop, as when Unity deactivates an object.</summary>
		internal static void Disable(MonoBehaviour behaviour)
		{
			StopCoroutines(behaviour);
			Call(behaviour, "OnDisable", null);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			coroutines.RemoveAll(coroutine => coroutine.owner == owner);
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		private static void DestroyPending()
		{
			while (toDestroy.Count > 0)
			{
				Object obj = toDestroy[0];
				toDestroy.RemoveAt(0);
				GameObject go = obj as GameObject;
				if (go == null)
				{
					// A script or other component destroyed on its own is only flagged here: its
					// coroutines are not stopped and still resume each frame, and it gets no
					// OnDisable or OnDestroy, whereas Unity stops them and calls both on an
					// enabled, awoken script.
					obj.destroyed = true;
					if (obj is Texture2D) Texture2D.loaded.Remove((Texture2D)obj);
					continue;
				}
				if (go.destroyed) continue;
				go.SetActive(false);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
				// No OnDestroy reaches the scripts of a destroyed object or of its children,
				// though Unity sends it to each of them that was awoken.
				MarkDestroyed(go);
			}
		}

		private static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component component in go.components) component.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine();
			coroutine.owner = owner;
			coroutine.routine = routine;
			coroutines.Add(coroutine);
			Resume(coroutine);
			return coroutine;
		}

		private static void Resume(Coroutine coroutine)
		{
			if (!coroutines.Contains(coroutine)) return;
			bool more = false;
			try
			{
				more = coroutine.routine.MoveNext();
			}
			catch (Exception ex)
			{
				Report(ex);
			}
			if (!more)
			{
				coroutines.Remove(coroutine);
				return;
			}
			coroutine.wait = coroutine.routine.Current;
			coroutine.frame = frameCount;
			WaitForSeconds seconds = coroutine.wait as WaitForSeconds;
			if (seconds != null) coroutine.until = time + seconds.seconds;
		}

		/// <summary>Calls a method by name, public or not, with no argument or with the one given.</summary>
		internal static void Call(MonoBehaviour behaviour, string methodName, object value)
		{
			MethodInfo method = Method(behaviour.GetType(), methodName);
			if (method == null) return;
			object[] arguments = method.GetParameters().Length == 0 ? null : new object[] { value };
			try
			{
				method.Invoke(behaviour, arguments);
			}
			catch (TargetInvocationException ex)
			{
				Report(ex.InnerException);
			}
		}

		private static MethodInfo Method(Type type, string methodName)
		{
			string key = type.FullName + "." + methodName;
			MethodInfo method;
			if (methods.TryGetValue(key, out method)) return method;
			for (Type t = type; t != null && method == null; t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (candidate.Name == methodName && candidate.GetParameters().Length <= 1) method = candidate;
				}
			}
			methods[key] = method;
			return method;
		}

		private static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception ex)
			{
				Report(ex);
			}
		}

		private static void Report(Exception ex)
		{
			Errors.Add(ex);
			Console.Error.WriteLine("Exception: " + ex);
		}
	}
}
