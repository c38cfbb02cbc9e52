// Stand-in for the Unity engine: Object, GameObject and the component types with their lifecycle.
// Not Unity; just enough of it for the game's scripts to run, driven by Engine's frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static GameObject Instantiate(GameObject original)
		{
			return Engine.Spawn(original, original.transform.position, original.transform.rotation);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			return Engine.Spawn(original, position, rotation);
		}

		public static void Destroy(Object obj, float t = 0)
		{
			// This stub handles only GameObjects, so destroying a component does nothing here,
			// whereas Unity removes it.
			if (obj is GameObject go && t == 0)
			{
				Engine.toDestroy.Add(go);
			}
			else if (obj is GameObject later)
			{
				Engine.timers.Add(new Engine.Timer { target = later, due = Time.time + t, frame = Engine.frame });
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, inScene;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool enterScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (enterScene)
			{
				inScene = true;
				Engine.objects.Add(this);
			}
		}

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get { return inScene && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.Refresh(this);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T found) return found;
			}
			return default(T);
		}

		public Component GetComponent(System.Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				Engine.Call(c, methodName, value);
			}
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		internal bool awoken, started, on;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				enabledValue = value;
				if (gameObject != null) Engine.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, frame = Engine.frame });
		}

		public void CancelInvoke()
		{
			Engine.timers.RemoveAll(t => ReferenceEquals(t.owner, this));
		}

		public void CancelInvoke(string methodName)
		{
			Engine.timers.RemoveAll(t => ReferenceEquals(t.owner, this) && t.method == methodName);
		}

		// Runs to the first yield at once; Engine resumes it once a frame after Update.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Engine.coroutines.Add(new Engine.Routine { owner = this, routine = routine, frame = Engine.frame });
			}
		}
	}

	// Position is kept relative to the parent by translation only; rotation is kept as given.
	public class Transform : Component
	{
		Vector3 localPosition;
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
			set { localPosition = parentValue == null ? value : value - parentValue.position; }
		}

		public Transform parent
		{
			get { return parentValue; }
			set
			{
				Vector3 world = position;
				if (parentValue != null) parentValue.children.Remove(this);
				parentValue = value;
				if (value != null) value.children.Add(this);
				position = world;
				Engine.Refresh(gameObject);
			}
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// This stub subtracts the position only, whereas Unity also undoes the transform's
		/// rotation and scale.
		/// </summary>
		public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }
	}
}
