// Stand-in for the Unity engine: the player loop and the host API (scenes, frames, assets, lifecycle, Invoke, coroutines, Destroy)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances a fixed 1/60 s in this stub, whatever Application.targetFrameRate is
		/// set to, while Unity measures the real time between frames.
		/// </summary>
		const float FrameTime = 1f / 60f;
		const double Epsilon = 1e-5;

		sealed class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public MethodInfo method;
			public double due;
			public float rate;
		}

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> live = new List<GameObject>();
		static readonly List<GameObject> assets = new List<GameObject>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
		static string pendingScene;
		static bool building;
		static int frameCount;
		static double fixedTime;

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void Reset()
		{
			foreach (GameObject go in live.ToArray())
			{
				if (go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			foreach (GameObject go in live.ToArray())
			{
				Forget(go);
			}
			foreach (GameObject go in assets.ToArray())
			{
				Forget(go);
			}
			live.Clear();
			assets.Clear();
			scenes.Clear();
			invokes.Clear();
			foreach (Coroutine co in coroutines)
			{
				co.done = true;
			}
			coroutines.Clear();
			destroys.Clear();
			pendingScene = null;
			building = false;
			frameCount = 0;
			fixedTime = 0;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
			Application.loadedLevelName = "";
			Application.targetFrameRate = -1;
		}

		public static void Frame()
		{
			frameCount++;
			Input.BeginFrame();
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;

			List<MonoBehaviour> behaviours = LiveBehaviours();
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.started && Runs(b))
				{
					b.started = true;
					MethodInfo start = Messages.Find(b.GetType(), "Start", false);
					if (start is not null && Messages.Call(b, start, null, false) is IEnumerator routine)
					{
						StartCoroutine(b, routine, "Start");
					}
				}
			}

			fixedTime += Time.deltaTime;
			while (Time.fixedDeltaTime > 0f && fixedTime + Epsilon >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				float frameDelta = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				CallAll(behaviours, "FixedUpdate");
				Time.deltaTime = frameDelta;
				foreach (Coroutine co in coroutines.ToArray())
				{
					if (co.waitFixed && !co.done)
					{
						Step(co);
					}
				}
			}

			// No LateUpdate, OnGUI or rendering step follows, so Update is the last per-frame
			// message, unlike in Unity's player loop.
			CallAll(behaviours, "Update");
			RunInvokes();
			RunCoroutines();
			RunDestroys();
			if (pendingScene is not null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		public static void Step(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 0.001);
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		public static GameObject MakeAsset(GameObject go)
		{
			SetAsset(go, true);
			return go;
		}

		public static IEnumerable<GameObject> SceneRoots
		{
			get { return Roots(); }
		}

		public static GameObject FindPath(string path)
		{
			return Find(path, true);
		}

		internal static void Register(GameObject go)
		{
			live.Add(go);
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			AddSubtree(go, all);
			return all;
		}

		static void AddSubtree(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.children)
			{
				AddSubtree(child.gameObject, all);
			}
		}

		static List<GameObject> Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in live)
			{
				if (go.transform.parent is null)
				{
					roots.Add(go);
				}
			}
			return roots;
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in live)
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour b)
					{
						all.Add(b);
					}
				}
			}
			return all;
		}

		static bool CanWake(MonoBehaviour b)
		{
			GameObject go = b.gameObject;
			return !building && !b.destroyed && !go.destroyed && !go.asset && go.activeInHierarchy;
		}

		static bool Runs(MonoBehaviour b)
		{
			return b.awoken && b.enabled && CanWake(b);
		}

		static void CallAll(List<MonoBehaviour> behaviours, string message)
		{
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.started && Runs(b))
				{
					MethodInfo method = Messages.Find(b.GetType(), message, false);
					if (method is not null)
					{
						Messages.Call(b, method, null, false);
					}
				}
			}
		}

		internal static void Sync(GameObject go)
		{
			if (building)
			{
				return;
			}
			foreach (GameObject g in Subtree(go))
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c is MonoBehaviour b)
					{
						Sync(b);
					}
				}
			}
		}

		internal static void Sync(MonoBehaviour b)
		{
			if (building || b.destroyed)
			{
				return;
			}
			if (!b.awoken && CanWake(b))
			{
				b.awoken = true;
				Messages.Call(b, "Awake");
			}
			bool wanted = b.awoken && b.enabled && CanWake(b);
			if (wanted && !b.onEnabled)
			{
				b.onEnabled = true;
				Messages.Call(b, "OnEnable");
			}
			else if (!wanted && b.onEnabled)
			{
				b.onEnabled = false;
				Messages.Call(b, "OnDisable");
			}
			if (!b.gameObject.activeInHierarchy || b.gameObject.asset)
			{
				StopCoroutines(b, null);
			}
		}

		internal static void ParentChanged(GameObject go)
		{
			Transform parent = go.transform.parent;
			if (parent is not null && parent.gameObject.asset != go.asset)
			{
				SetAsset(go, parent.gameObject.asset);
			}
			Sync(go);
		}

		static void SetAsset(GameObject go, bool asset)
		{
			foreach (GameObject g in Subtree(go))
			{
				if (g.asset == asset)
				{
					continue;
				}
				g.asset = asset;
				if (asset)
				{
					live.Remove(g);
					assets.Add(g);
				}
				else
				{
					assets.Remove(g);
					live.Add(g);
				}
			}
			Sync(go);
		}

		internal static GameObject Find(string path, bool includeInactive)
		{
			if (path.Contains("/"))
			{
				string[] parts = path.Split('/');
				foreach (GameObject root in Roots())
				{
					GameObject found = Walk(root, parts, 0, includeInactive);
					if (found is not null)
					{
						return found;
					}
				}
				return null;
			}
			GameObject inactive = null;
			foreach (GameObject go in live)
			{
				if (go.name != path)
				{
					continue;
				}
				if (go.activeInHierarchy)
				{
					return go;
				}
				inactive = inactive ?? go;
			}
			return includeInactive ? inactive : null;
		}

		static GameObject Walk(GameObject go, string[] parts, int index, bool includeInactive)
		{
			if (go.name != parts[index] || (!includeInactive && !go.activeSelf))
			{
				return null;
			}
			if (index == parts.Length - 1)
			{
				return go;
			}
			foreach (Transform child in go.transform.children)
			{
				GameObject found = Walk(child.gameObject, parts, index + 1, includeInactive);
				if (found is not null)
				{
					return found;
				}
			}
			return null;
		}

		internal static void RequestScene(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
				return;
			}
			pendingScene = name;
		}

		static void LoadScene(string name)
		{
			foreach (GameObject root in Roots())
			{
				if (!root.keptOnLoad)
				{
					DestroyNow(root);
				}
			}
			Application.loadedLevelName = name;
			Debug.Log("[Engine] Loaded scene " + name);
			building = true;
			try
			{
				scenes[name]();
			}
			catch (Exception ex)
			{
				Messages.Report(ex, null, "scene " + name);
			}
			finally
			{
				building = false;
			}
			foreach (GameObject root in Roots())
			{
				Sync(root);
			}
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			destroys.Add((obj, Time.now + delay));
		}

		static void RunDestroys()
		{
			while (true)
			{
				int index = destroys.FindIndex(d => d.due <= Time.now + Epsilon);
				if (index < 0)
				{
					return;
				}
				Object obj = destroys[index].obj;
				destroys.RemoveAt(index);
				DestroyNow(obj);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				List<GameObject> all = Subtree(go);
				List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components)
					{
						if (c is MonoBehaviour b)
						{
							behaviours.Add(b);
						}
					}
				}
				foreach (MonoBehaviour b in behaviours)
				{
					if (b.onEnabled)
					{
						b.onEnabled = false;
						Messages.Call(b, "OnDisable");
					}
				}
				foreach (MonoBehaviour b in behaviours)
				{
					if (b.awoken)
					{
						Messages.Call(b, "OnDestroy");
					}
				}
				foreach (GameObject g in all)
				{
					Forget(g);
				}
				go.transform.Detach();
			}
			else if (obj is Component component)
			{
				if (component is MonoBehaviour b)
				{
					if (b.onEnabled)
					{
						b.onEnabled = false;
						Messages.Call(b, "OnDisable");
					}
					if (b.awoken)
					{
						Messages.Call(b, "OnDestroy");
					}
					CancelInvokes(b, null);
					StopCoroutines(b, null);
				}
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
		}

		static void Forget(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour b)
				{
					CancelInvokes(b, null);
					StopCoroutines(b, null);
				}
			}
			live.Remove(go);
			assets.Remove(go);
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
		{
			MethodInfo method = Messages.Find(owner.GetType(), name, false);
			if (method is null)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invokes.Add(new Invocation { owner = owner, name = name, method = method, due = Time.now + time, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string name)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (name is null || i.name == name));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			return invokes.Exists(i => ReferenceEquals(i.owner, owner) && i.name == name);
		}

		static void RunInvokes()
		{
			List<Invocation> due = invokes.FindAll(i => i.due <= Time.now + Epsilon).OrderBy(i => i.due).ToList();
			foreach (Invocation i in due)
			{
				if (!invokes.Contains(i))
				{
					continue;
				}
				if (i.owner.destroyed || i.owner.gameObject.asset)
				{
					invokes.Remove(i);
					continue;
				}
				if (i.rate > 0f)
				{
					i.due += i.rate;
				}
				else
				{
					invokes.Remove(i);
				}
				Messages.Call(i.owner, i.method, null, false);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy || owner.gameObject.asset || owner.destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(owner, routine, name);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (ReferenceEquals(co.owner, owner) && (name is null || co.methodName == name))
				{
					co.done = true;
					coroutines.Remove(co);
				}
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.lastFrame == frameCount || co.waitFixed)
				{
					continue;
				}
				if (co.resumeAt > Time.now + Epsilon)
				{
					continue;
				}
				Step(co);
			}
		}

		static void Step(Coroutine co)
		{
			co.lastFrame = frameCount;
			co.resumeAt = 0;
			co.waitFixed = false;
			bool moved;
			try
			{
				moved = co.routine.MoveNext();
			}
			catch (Exception ex)
			{
				Messages.Report(ex, co.owner, co.methodName ?? co.routine.GetType().Name);
				moved = false;
			}
			if (co.done)
			{
				return;
			}
			if (moved)
			{
				object current = co.routine.Current;
				// In this stub, any other yielded value, a nested Coroutine or WaitForEndOfFrame
				// included, resumes on the next frame, while Unity waits for that coroutine to
				// finish or for the end of the frame.
				if (current is WaitForSeconds wait)
				{
					co.resumeAt = Time.now + wait.seconds;
				}
				else if (current is WaitForFixedUpdate)
				{
					co.waitFixed = true;
				}
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}
	}
}
