// Stand-in for the Unity engine's player loop and scene loading. Engine is not Unity API: it is what
// the host (example/ and tests/) calls to start the game, run frames, press keys and give focus back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public GameObject target;
			public float due;
			public int frame;
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public int frame;
		}

		// The game sets Application.targetFrameRate to 64.
		public const float FrameTime = 1f / 64;
		public static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
		public static int loadedScene = -1;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<Routine> coroutines = new List<Routine>();
		internal static readonly List<Action> nextFrame = new List<Action>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static int frame;
		internal static int pendingScene = -1;
		internal static AsyncOperation pendingAsync;
		static bool loading;
		internal static readonly List<GameObject> toDestroy = new List<GameObject>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Starts the app anew at a scene: an empty world, time at 0, prefs read from their file, ad SDKs fresh.</summary>
		public static void Boot(int scene)
		{
			Switch(-1);
			timers.Clear();
			coroutines.Clear();
			nextFrame.Clear();
			keysDown.Clear();
			pendingScene = -1;
			pendingAsync = null;
			Time.time = 0;
			Time.timeScale = 1;
			PlayerPrefs.Load();
			Advertisements.Advertisement.initialized = false;
			GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd();
			Switch(scene);
		}

		/// <summary>Keeps a scene-built object out of the scene, as a prefab asset.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		public static T Find<T>() where T : Component
		{
			foreach (GameObject go in objects)
			{
				T c = go.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		public static GameObject FindObject(string name)
		{
			return objects.Find(o => o.name == name);
		}

		/// <summary>The key is down for the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		/// <summary>The app gets focus back.</summary>
		public static void Focus()
		{
			foreach (Behaviour b in Behaviours())
			{
				if (b.on) Call(b, "OnApplicationFocus", true);
			}
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Ceiling(seconds / FrameTime); i++) RunFrame();
		}

		public static void RunFrame()
		{
			frame++;
			// Time here advances by exactly FrameTime times timeScale each frame. In Unity,
			// deltaTime follows the real length of the frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			Action[] actions = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action action in actions) action();

			foreach (Timer t in timers.ToArray())
			{
				if (Time.timeScale > 0 && t.frame < frame && t.due <= Time.time && timers.Remove(t))
				{
					if (t.target != null) toDestroy.Add(t.target);
					else if (!t.owner.destroyed) Call(t.owner, t.method);
				}
			}

			foreach (Behaviour b in Behaviours())
			{
				if (b.on && !b.started && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (Behaviour b in Behaviours())
			{
				if (b.on && b.started && !b.destroyed) Call(b, "Update");
			}
			keysDown.Clear();

			foreach (Routine r in coroutines.ToArray())
			{
				if (r.frame >= frame) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy || !r.routine.MoveNext()) coroutines.Remove(r);
			}

			foreach (GameObject go in toDestroy.ToArray()) Remove(go);
			toDestroy.Clear();

			if (pendingAsync != null)
			{
				// A load here advances 0.25 a frame whatever the scene holds, and the scene is
				// built in the same frame that progress reaches 1. In Unity, the time a load takes
				// depends on the load.
				pendingAsync.progress = Math.Min(1, pendingAsync.progress + 0.25f);
				if (pendingAsync.progress >= 1)
				{
					pendingAsync.isDone = true;
					pendingScene = pendingAsync.scene;
					pendingAsync = null;
				}
			}
			if (pendingScene >= 0)
			{
				int scene = pendingScene;
				pendingScene = -1;
				Switch(scene);
			}
		}

		static List<Behaviour> Behaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components)
				{
					if (c is Behaviour b) list.Add(b);
				}
			}
			return list;
		}

		// Unloads the scene, then builds scene index (an index with no builder gives an empty scene) and wakes it.
		static void Switch(int index)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null) Remove(go);
			}
			loadedScene = index;
			loading = true;
			try
			{
				if (sceneBuilders.TryGetValue(index, out Action build)) build();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null) Refresh(go);
			}
		}

		// Calls Awake, OnEnable and OnDisable on an object and its children as their active state has changed.
		internal static void Refresh(GameObject go)
		{
			if (loading || !go.inScene || go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is Behaviour b) || b.destroyed) continue;
				bool active = go.activeInHierarchy;
				if (active && !b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				bool on = go.activeInHierarchy && b.enabled;
				if (on != b.on)
				{
					b.on = on;
					Call(b, on ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		static void Remove(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			foreach (Component c in go.components)
			{
				if (c is Behaviour b)
				{
					if (b.on)
					{
						b.on = false;
						Call(b, "OnDisable");
					}
					if (b.awoken) Call(b, "OnDestroy");
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			go.inScene = false;
			objects.Remove(go);
			timers.RemoveAll(t => t.target == (object)go || (t.owner != null && t.owner.gameObject == (object)go));
			coroutines.RemoveAll(r => r.owner.gameObject == (object)go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		// Instantiate: a copy of the object with its components, field values and children, put into the scene.
		internal static GameObject Spawn(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Clone(original, map);
			foreach (Object o in map.Values)
			{
				if (!(o is Component c)) continue;
				for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped))
						{
							f.SetValue(c, mapped);
						}
					}
				}
			}
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Enter(copy);
			Refresh(copy);
			return copy;
		}

		static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name, false) { tag = original.tag, activeSelfValue = original.activeSelfValue };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component cc = c.Copy();
				cc.gameObject = copy;
				if (cc is Behaviour b) b.awoken = b.started = b.on = false;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in original.transform.children)
			{
				Clone(child.gameObject, map).transform.parent = copy.transform;
			}
			return copy;
		}

		static void Enter(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
			foreach (Transform child in go.transform.children) Enter(child.gameObject);
		}

		// Calls a method by name on a component, whatever its access, if the component has it.
		internal static void Call(Component c, string name, params object[] args)
		{
			(Type, string, int) key = (c.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type type = c.GetType(); method == null && type != null; type = type.BaseType)
				{
					foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length == args.Length) method = m;
					}
				}
				methods[key] = method;
			}
			try
			{
				method?.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				// An exception from a game method is rethrown here and ends RunFrame at that
				// point. Unity instead logs it and goes on with the rest of the frame.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
