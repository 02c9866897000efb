// A plain stand-in for the Unity 3 engine API: GameObject and Transform (the hierarchy).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_active = true;
		internal bool m_keep;		// DontDestroyOnLoad
		internal bool m_prefab;		// root of a prefab, kept outside the scene

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string a_name)
		{
			name = a_name;
			Engine.s_objects.Add(this);
			m_transform = (Transform)AddComponent(typeof(Transform));
		}

		// Unity 3: the object's own flag; setting it true wakes behaviours not yet awake.
		public bool active
		{
			get { return m_active; }
			set
			{
				m_active = value;
				if (value)
					Engine.AwakeObject(this);
			}
		}

		public void SetActiveRecursively(bool a_state)
		{
			active = a_state;
			foreach (Transform child in transform.m_children.ToArray())
				child.gameObject.SetActiveRecursively(a_state);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components)
				if (c is T)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		// This object first, then its active children, depth first.
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			if (m_active)
			{
				list.AddRange(GetComponents<T>());
				foreach (Transform child in transform.m_children)
					list.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string a_type)
		{
			return AddComponent(Engine.FindType(a_type));
		}

		public Component AddComponent(Type a_type)
		{
			Component c = (Component)Activator.CreateInstance(a_type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public void SendMessage(string a_name) { Engine.Send(this, a_name, null, false); }
		public void SendMessage(string a_name, object a_value) { Engine.Send(this, a_name, a_value, true); }

		// Active scene objects only.
		public static GameObject FindWithTag(string a_tag)
		{
			// An undefined tag simply finds nothing here, unlike Unity, which throws for a tag
			// that is not defined in the project.
			foreach (GameObject go in Engine.SceneObjects)
				if (go.m_active && go.tag == a_tag)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string a_tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects)
				if (go.m_active && go.tag == a_tag)
					list.Add(go);
			return list.ToArray();
		}

		public static GameObject Find(string a_name)
		{
			// The name is matched only against an object's own name, so a path with '/' finds
			// nothing, unlike Unity, where GameObject.Find follows such a path down the hierarchy.
			foreach (GameObject go in Engine.SceneObjects)
				if (go.m_active && go.name == a_name)
					return go;
			return null;
		}
	}

	public enum Space
	{
		World,
		Self
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (m_parent != null)
					m_parent.m_children.Remove(this);
				m_parent = value;
				if (value != null)
					value.m_children.Add(this);
				position = pos;
				rotation = rot;
			}
		}

		public Transform root { get { return m_parent == null ? this : m_parent.root; } }
		public int childCount { get { return m_children.Count; } }
		public int GetChildCount() { return m_children.Count; }
		public Transform GetChild(int a_index) { return m_children[a_index]; }

		// A child by name, or a path of names "a/b".
		public Transform Find(string a_name)
		{
			Transform t = this;
			foreach (string part in a_name.Split('/'))
			{
				Transform found = null;
				foreach (Transform child in t.m_children)
					if (child.name == part)
					{
						found = child;
						break;
					}
				if (found == null)
					return null;
				t = found;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		public Vector3 TransformPoint(Vector3 a_point) { return position + rotation * Vector3.Scale(lossyScale, a_point); }

		public Vector3 InverseTransformPoint(Vector3 a_point)
		{
			Vector3 s = lossyScale;
			Vector3 p = Quaternion.Inverse(rotation) * (a_point - position);
			return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
		}

		public void LookAt(Vector3 a_target)
		{
			Vector3 dir = a_target - position;
			if (dir != Vector3.zero)
				rotation = Quaternion.LookRotation(dir);
		}

		public void LookAt(Transform a_target) { LookAt(a_target.position); }

		public void Translate(Vector3 a_move) { Translate(a_move, Space.Self); }
		public void Translate(float a_x, float a_y, float a_z) { Translate(new Vector3(a_x, a_y, a_z), Space.Self); }

		public void Translate(Vector3 a_move, Space a_space)
		{
			position += a_space == Space.Self ? rotation * a_move : a_move;
		}

		public void Rotate(Vector3 a_axis, float a_angle) { Rotate(a_axis, a_angle, Space.Self); }

		public void Rotate(Vector3 a_axis, float a_angle, Space a_space)
		{
			if (a_space == Space.Self)
				localRotation = localRotation * Quaternion.AngleAxis(a_angle, a_axis);
			else
				rotation = Quaternion.AngleAxis(a_angle, a_axis) * rotation;
		}

		public void Rotate(Vector3 a_euler) { localRotation = localRotation * Quaternion.Euler(a_euler); }

		// Unity 3's two-argument form: about a world axis through the object's own position, angle in radians.
		public void RotateAround(Vector3 a_axis, float a_angle)
		{
			rotation = Quaternion.AngleAxis(a_angle * Mathf.Rad2Deg, a_axis) * rotation;
		}
	}
}
