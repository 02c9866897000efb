// A plain stand-in for the Unity 3 engine API: Object (destroy, fake-null), Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		// A destroyed object equals null and tests false, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_destroyed;
			bool bNull = (object)b == null || b.m_destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object a) { return a != null; }
		public override bool Equals(object o) { return o == null ? this == null : o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object a_original, Vector3 a_position, Quaternion a_rotation)
		{
			return Engine.Clone(a_original, true, a_position, a_rotation);
		}
		public static Object Instantiate(Object a_original)
		{
			return Engine.Clone(a_original, false, Vector3.zero, Quaternion.identity);
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object a_object)
		{
			if ((object)a_object != null && !Engine.s_toDestroy.Contains(a_object))
				Engine.s_toDestroy.Add(a_object);
		}

		public static void DontDestroyOnLoad(Object a_object)
		{
			GameObject go = a_object is Component ? ((Component)a_object).gameObject : a_object as GameObject;
			if ((object)go != null)
				go.transform.root.gameObject.m_keep = true;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public Renderer renderer { get { return m_gameObject.renderer; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public AudioSource audio { get { return m_gameObject.audio; } }
		public Animation animation { get { return m_gameObject.animation; } }
		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public HingeJoint hingeJoint { get { return m_gameObject.hingeJoint; } }
		public ParticleEmitter particleEmitter { get { return m_gameObject.particleEmitter; } }
		public NetworkView networkView { get { return m_gameObject.networkView; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public void SendMessage(string a_name) { m_gameObject.SendMessage(a_name); }
		public void SendMessage(string a_name, object a_value) { m_gameObject.SendMessage(a_name, a_value); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so turning it off or on runs no OnDisable or OnEnable; in Unity,
		/// enabled is a property that invokes those callbacks.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started;

		public static void print(object a_message) { Debug.Log(a_message); }

		public Coroutine StartCoroutine(IEnumerator a_routine) { return Engine.StartCoroutine(this, a_routine); }
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;

		public WaitForSeconds(float a_seconds) { m_seconds = a_seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal object m_wait;		// what it yielded last
		internal float m_resumeAt;	// Time.time a WaitForSeconds ends
		internal int m_frame;		// the frame of the last yield
		internal bool m_done;
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute
	{
	}
}
