// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the old component shortcuts the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			// Marks the root of the object's tree to be kept even when target sits on a child.
			// Unity's DontDestroyOnLoad acts only on root objects and logs a warning for others.
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		// Copies a GameObject with its children and components into the running scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = source.CopyTree(null, map);
			foreach (object c in map.Values)
				if (c is Component) ((Component)c).Remap(map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (GameObject go in copy.Tree())
				foreach (Component c in go.components.ToArray())
					Engine.Awaken(c);
			return original is Component ? (Object)map[original] : copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool prefab;
		internal bool keep;
		string m_Tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// Active when it and every parent are active; a prefab is never in the running scene.
		public bool active
		{
			get
			{
				if (destroyed || !selfActive) return false;
				Transform p = transform.parent;
				return p == null ? !prefab : p.gameObject.active;
			}
			set { selfActive = value; }
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject go in Tree()) go.selfActive = state;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T) return c as T;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
		}

		// Calls the named method on every script of this object, private ones too.
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Call((MonoBehaviour)c, methodName, true);
		}

		// Finds an active object by name, or by a "parent/child" path.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.objects)
			{
				if (!go.active) continue;
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == path[i]) { t = t.parent; i--; }
				if (i < 0) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(go => go.active && go.tag == tag).ToArray();
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject go in child.gameObject.Tree()) yield return go;
		}

		internal GameObject CopyTree(Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(name);
			copy.m_Tag = m_Tag;
			copy.selfActive = selfActive;
			map[this] = copy;
			Transform t = copy.transform;
			t.parent = parent;
			t.localPosition = transform.localPosition;
			t.localRotation = transform.localRotation;
			t.localScale = transform.localScale;
			map[transform] = t;
			foreach (Component c in components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component clone = c.Copy();
					clone.gameObject = copy;
					copy.components.Add(clone);
					map[c] = clone;
				}
			foreach (Transform child in transform.children)
				child.gameObject.CopyTree(t, map);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool awoken, started;

		public GameObject gameObject { get { return m_GameObject; } internal set { m_GameObject = value; name = value.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		internal Component Copy()
		{
			// This is a shallow copy, so lists, arrays and other reference fields stay shared with
			// the original, apart from Animation states and LineRenderer points. Unity's
			// Instantiate gives the clone its own copies of serialized fields.
			Component c = (Component)MemberwiseClone();
			c.awoken = c.started = false;
			if (c is Animation) ((Animation)c).CopyStates();
			if (c is LineRenderer) ((LineRenderer)c).CopyPoints();
			return c;
		}

		// Fields that point into the copied tree point at the copies, as the engine does.
		internal void Remap(Dictionary<object, object> map)
		{
			for (Type t = GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					if (f.Name != "m_GameObject" && v is Object && map.ContainsKey(v)) f.SetValue(this, map[v]);
				}
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so switching it calls no OnEnable or OnDisable, unlike
		/// Unity's enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			co.Step();
			if (!co.done) Engine.coroutines.Add(co);
			return co;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Transform m_Parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale = Vector3.one;

		// A new parent keeps the world position and rotation.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				// World position and rotation are kept, but localScale is left untouched, so world
				// scale changes under a scaled parent. Unity keeps world scale as well.
				Vector3 p = position;
				Quaternion r = rotation;
				if (m_Parent != null) m_Parent.children.Remove(this);
				m_Parent = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = m_LocalPosition + m_LocalRotation * Vector3.Scale(localScale, p);
			return m_Parent == null ? local : m_Parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		// Moves along the axes of relativeTo (world axes when it is null).
		public void Translate(float x, float y, float z, Transform relativeTo)
		{
			Vector3 d = new Vector3(x, y, z);
			position += relativeTo == null ? d : relativeTo.TransformDirection(d);
		}
	}
}
