// Stand-in for the Unity engine (the player loop): the host steps simulated frames; messages are found by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	/// <summary>
	/// The host's entry: each Step advances the clock, runs Start (once) and Update, waits for pending WWW
	/// requests, resumes coroutines, then end-of-frame coroutines, then destroys what Destroy marked. A frame runs
	/// with the main thread's SynchronizationContext, as Unity's does: work posted to it runs at the next frame's start.
	/// </summary>
	public static class Frames
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<WWW> requests = new List<WWW>();
		internal static bool inFrame;
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		public static int FrameCount { get; private set; }

		public static void Step(float deltaTime = 0.02f)
		{
			FrameCount++;
			inFrame = true;
			SynchronizationContext previous = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(MainThread);
			try
			{
				RunPosted();
				Time.unscaledDeltaTime = deltaTime;
				Time.deltaTime = deltaTime * Time.timeScale;
				Time.now += (double)deltaTime * Time.timeScale;
				Component[] all = components.ToArray();
				foreach (Component c in all)
				{
					var b = c as MonoBehaviour;
					if (b != null && !b.started && Runs(b))
					{
						b.started = true;
						Send(b, "Start");
					}
				}
				foreach (Component c in all)
				{
					var b = c as MonoBehaviour;
					if (b != null && b.started && Runs(b)) Send(b, "Update");
				}
				WaitForRequests();
				ResumeCoroutines(false);
				ResumeCoroutines(true);
				while (doomed.Count > 0)
				{
					Object[] list = doomed.ToArray();
					doomed.Clear();
					foreach (Object o in list) Kill(o);
				}
				Input.EndFrame();
			}
			finally
			{
				inFrame = false;
				SynchronizationContext.SetSynchronizationContext(previous);
			}
		}

		static readonly Queue<Action> posted = new Queue<Action>();
		/// <summary>The main thread's context: what is posted to it runs at the next frame's start (SDK callbacks come back this way).</summary>
		public static readonly SynchronizationContext MainThread = new MainThreadContext();

		sealed class MainThreadContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state)
			{
				lock (posted) posted.Enqueue(() => d(state));
			}
		}

		/// <summary>Runs what was posted before this frame; what that posts waits for the next frame.</summary>
		static void RunPosted()
		{
			Action[] due;
			lock (posted)
			{
				due = posted.ToArray();
				posted.Clear();
			}
			foreach (Action next in due)
			{
				try { next(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			for (int n = (int)Math.Ceiling(seconds / deltaTime - 1e-4); n > 0; n--) Step(deltaTime);
		}

		public static bool RunUntil(Func<bool> done, float maxSeconds = 60f, float deltaTime = 0.02f)
		{
			for (int n = (int)Math.Ceiling(maxSeconds / deltaTime - 1e-4); n > 0; n--)
			{
				Step(deltaTime);
				if (done()) return true;
			}
			return done();
		}

		/// <summary>Destroys every object without messages, drops scheduled work, and puts the clock back to 0.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear();
			components.Clear();
			doomed.Clear();
			coroutines.Clear();
			requests.Clear();
			lock (posted) posted.Clear();
			Input.Hold(false);
			Input.EndFrame();
			Time.now = Time.deltaTime = Time.unscaledDeltaTime = 0;
			Time.timeScale = 1;
			FrameCount = 0;
		}

		static bool Runs(Behaviour b) { return !b.destroyed && b.enabled && b.owner.activeInHierarchy; }

		static void WaitForRequests()
		{
			DateTime end = DateTime.UtcNow.AddSeconds(15);
			foreach (WWW w in requests.ToArray())
			{
				TimeSpan left = end - DateTime.UtcNow;
				if (left > TimeSpan.Zero) w.task.Wait(left);
			}
			requests.RemoveAll(w => w.isDone);
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.Ready(endOfFrame)) co.Step();
			coroutines.RemoveAll(co => co.finished);
		}

		/// <summary>Calls a message declared anywhere on the runtime type (any visibility, the most derived declaration).</summary>
		internal static void Send(Component c, string message)
		{
			if (!(c is MonoBehaviour)) return;
			var key = new KeyValuePair<Type, string>(c.GetType(), message);
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
			{
				for (Type t = key.Key; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		/// <summary>Awake once, then OnEnable when the behaviour is enabled.</summary>
		internal static void Awaken(Component c)
		{
			if (c.destroyed || !c.owner.activeInHierarchy) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			var b = c as Behaviour;
			if (b != null && b.enabled && !c.destroyed && c.owner.activeInHierarchy) SendEnable(b, true);
		}

		internal static void SendEnable(Behaviour b, bool on)
		{
			if (b.enableSent == on) return;
			b.enableSent = on;
			Send(b, on ? "OnEnable" : "OnDisable");
		}

		static void Sleep(Component c)
		{
			var b = c as Behaviour;
			if (b != null) SendEnable(b, false);
			foreach (Coroutine co in coroutines)
				if (co.owner == c) co.Stop();
		}

		static void Subtree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform t in go.transform.children.ToArray()) Subtree(t.gameObject, into);
		}

		/// <summary>Applies a change of activeSelf or parent, then sends Awake/OnEnable or OnDisable where activeInHierarchy changed.</summary>
		internal static void ChangeActive(GameObject root, Action change)
		{
			var tree = new List<GameObject>();
			Subtree(root, tree);
			var was = tree.ConvertAll(g => g.activeInHierarchy);
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now == was[i]) continue;
				foreach (Component c in tree[i].components.ToArray())
					if (now) Awaken(c);
					else Sleep(c);
			}
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			var c = o as Component;
			if (go == null && c == null)
			{
				o.destroyed = true;
				return;
			}
			if (c is Transform) return;
			var tree = new List<GameObject>();
			if (go != null) Subtree(go, tree);
			var dying = go != null ? tree.SelectMany(g => g.components).ToList() : new List<Component> { c };
			foreach (Component d in dying) Sleep(d);
			foreach (Component d in dying)
				if (d.awoken) Send(d, "OnDestroy");
			if (go != null && go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			if (c != null) c.owner.components.Remove(c);
			foreach (Component d in dying) d.destroyed = true;
			foreach (GameObject g in tree) g.destroyed = true;
			components.RemoveAll(d => d.destroyed);
			objects.RemoveAll(g => g.destroyed);
		}
	}
}
