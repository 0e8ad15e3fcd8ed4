/*
 * Stand-in for Unity's player loop (stand-in only API, for the host): scenes are built by builders
 * the host registers, and Step runs one frame of Awake/Start/Update, coroutines, state machine
 * behaviours and OnGUI at a fixed 60 frames a second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<Component> created = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static string pendingScene;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		public static event Action<string> sceneLoaded;
		public static int frameCount { get; private set; }

		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		/// <summary>Destroys every object not kept by DontDestroyOnLoad, builds the scene and wakes its behaviours.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null && !g.keep).ToList()) go.DestroyTree();
			builders[name]();
			AwakeCreated();
			sceneLoaded?.Invoke(name);
		}

		static IEnumerable<Behaviour> Live()
		{
			return GameObject.all.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).OfType<Behaviour>();
		}

		static void AwakeCreated()
		{
			foreach (Behaviour b in created.OfType<Behaviour>().ToList())
				if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) { b.awoken = true; Send(b, "Awake"); }
			created.RemoveAll(c => c.destroyed || (c as Behaviour)?.awoken != false);
		}

		public static void Step()
		{
			GUI.drawn.Clear();
			AwakeCreated();
			foreach (Behaviour b in Live().Where(b => b.enabled && !b.started && !b.destroyed).ToList()) { b.started = true; Send(b, "Start"); }
			foreach (Behaviour b in Live().Where(b => b.enabled && b.started && !b.destroyed)) Send(b, "Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (Time.time < c.resumeTime) continue;
				if (!c.routine.MoveNext()) coroutines.Remove(c);
				else if (c.routine.Current is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
			}
			// Each behaviour of every enabled Animator gets OnStateUpdate each frame with an empty
			// state and layer 0, unlike Unity, which calls only the current state's behaviours
			// with that state's info.
			foreach (Animator a in Live().OfType<Animator>().Where(a => a.enabled))
				foreach (StateMachineBehaviour s in a.behaviours) s.OnStateUpdate(a, new AnimatorStateInfo(), 0);
			foreach (Behaviour b in Live().Where(b => b.enabled && !b.destroyed)) Send(b, "OnGUI");
			Input.down = false;
			Input.keys.Clear();
			Time.time += Time.deltaTime;
			// Advances a fixed 1/60 second each Step, unlike Unity, where it follows the real
			// clock.
			Time.realtimeSinceStartup += 1 / 60f;
			frameCount++;
			if (pendingScene != null)
			{
				string next = pendingScene;
				pendingScene = null;
				LoadScene(next);
			}
		}

		/// <summary>Calls the message (such as OnMouseUpAsButton) on every behaviour of the object that has it.</summary>
		public static void Send(GameObject go, string message)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) Send(b, message);
		}

		internal static void Send(Behaviour b, string message)
		{
			var key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = m;
			}
			try { m?.Invoke(b, null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}
	}
}
