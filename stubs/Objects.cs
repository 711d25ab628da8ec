// Stand-in for the engine's object model: objects, game objects, components and transforms.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool _destroyed;

		/// <summary>A component has its object's name.</summary>
		public string name
		{
			get { return this is Component c ? c.gameObject.name : _name; }
			set { if (this is Component c) c.gameObject.name = value; else _name = value; }
		}

		/// <summary>False once destroyed, as in the engine.</summary>
		public static implicit operator bool(Object o) { return o != null && !o._destroyed; }

		public static Object Instantiate(Object original) { return Host.instantiate(original); }

		public static void Destroy(Object obj, float delay = 0f) { Host.destroy(obj, delay); }

		internal Object cloneRaw() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool _active = true;
		internal readonly List<Component> _components = new List<Component>();
		private readonly Transform _transform;

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.gameObject = this;
			_components.Add(_transform);
			Host.register(this);
		}

		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { _active = value; }

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in _components)
			{
				if (c is T found && !c._destroyed) return found;
			}
			return null;
		}

		public T GetComponentInParent<T>() where T : class
		{
			// Walks through inactive parents too, whereas Unity's GetComponentInParent without
			// includeInactive returns components only on active objects.
			for (Transform t = _transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			_components.Add(c);
			Host.added(c);
			return c;
		}

		/// <summary>An active object by name, or by a path such as "a/b".</summary>
		public static GameObject Find(string name)
		{
			// The leading slash is dropped, so "/a/b" also matches an a that has a parent, while
			// Unity looks only at root objects for such a path.
			string[] parts = name.TrimStart('/').Split('/', 2);
			foreach (GameObject go in Host.objects())
			{
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			// An unknown tag gives null in this stub, unlike Unity, which throws.
			foreach (GameObject go in Host.objects())
			{
				if (go.tag == tag && go.activeInHierarchy) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		private Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (_parent != null) _parent._children.Remove(this);
				_parent = value;
				if (value != null) value._children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t._children.Find(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void Rotate(Vector3 axis, float angle) { localRotation = normalize(localRotation * Quaternion.AngleAxis(angle, axis)); }

		public void Rotate(Vector3 eulers) { localRotation = normalize(localRotation * Quaternion.Euler(eulers)); }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - position, worldUp); }

		private static Quaternion normalize(Quaternion q)
		{
			float m = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
	}
}
