// A plain stand-in for the Unity 3 engine API: the built-in components and assets (renderer, collider, audio, ...).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		internal Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

		public Material()
		{
		}

		public Material(Material a_source)
		{
			name = a_source.name;
			color = a_source.color;
			mainTexture = a_source.mainTexture;
			m_colors = new Dictionary<string, Color>(a_source.m_colors);
		}

		public void SetColor(string a_property, Color a_color)
		{
			if (a_property == "_Color")
				color = a_color;
			m_colors[a_property] = a_color;
		}

		public Color GetColor(string a_property)
		{
			if (a_property == "_Color")
				return color;
			Color c;
			return m_colors.TryGetValue(a_property, out c) ? c : Color.clear;
		}

		/// <summary>
		/// Only the main texture slot is kept: any other property name is dropped, unlike Unity,
		/// which stores the texture under any property the shader has.
		/// </summary>
		public void SetTexture(string a_property, Texture a_texture)
		{
			if (a_property == "_MainTex")
				mainTexture = a_texture;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int a_width, int a_height)
		{
			width = a_width;
			height = a_height;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_shared;
		bool m_instanced;

		// The first read of material gives this renderer its own copy, as Unity does.
		public Material material
		{
			get
			{
				if (!m_instanced && m_shared != null)
				{
					m_shared = new Material(m_shared);
					m_shared.name += " (Instance)";
					m_instanced = true;
				}
				return m_shared;
			}
			set
			{
				m_shared = value;
				m_instanced = true;
			}
		}

		public Material sharedMaterial
		{
			get { return m_shared; }
			set
			{
				m_shared = value;
				m_instanced = false;
			}
		}

	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezePosition = 14,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
	}

	public class HingeJoint : Component
	{
		public float breakForce = float.PositiveInfinity;
	}

	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit = true;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public float range = 10;
	}

	// A camera looking straight down (-y) with a vertical field of view.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// The first enabled camera tagged MainCamera on an active scene object.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects)
				{
					Camera c = go.GetComponent<Camera>();
					if (go.m_active && go.tag == "MainCamera" && c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		/// <summary>
		/// The ray always points along -y from the camera's position, with x and z offsets scaled
		/// by the vertical field of view; the camera's rotation is ignored, unlike Unity, which
		/// uses the camera's full transform.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 a_screen)
		{
			float k = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * 2f / Screen.height;
			Vector3 dir = new Vector3((a_screen.x - Screen.width * 0.5f) * k, -1f, (a_screen.y - Screen.height * 0.5f) * k);
			return new Ray(transform.position, dir);
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;

		public static implicit operator bool(AnimationState a_state) { return (object)a_state != null; }
	}

	// Records what is played: IsPlaying(name) is true for the clip last played until Stop.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		string m_playing;

		public AnimationState this[string a_name]
		{
			get
			{
				AnimationState s;
				// An unknown name gets a new state here, so the lookup never gives null, unlike
				// Unity, where a clip the Animation lacks gives null.
				if (!m_states.TryGetValue(a_name, out s))
				{
					s = new AnimationState();
					s.name = a_name;
					m_states[a_name] = s;
				}
				return s;
			}
		}

		public bool isPlaying { get { return m_playing != null; } }
		public bool IsPlaying(string a_name) { return m_playing == a_name; }

		public bool Play(string a_name)
		{
			// Any name plays and the call always gives true, unlike Unity, which gives false when
			// no clip of that name exists.
			m_playing = a_name;
			return true;
		}

		public void CrossFade(string a_name) { Play(a_name); }

		public void Stop()
		{
			m_playing = null;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Records what is played: isPlaying stays true after Play until Stop.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public AudioClip lastOneShot;

		/// <summary>
		/// isPlaying never turns false by itself, unlike Unity, where it does once the clip reaches
		/// its end.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip a_clip) { lastOneShot = a_clip; }
	}

	public class NetworkView : Behaviour
	{
		public bool isMine = true;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		// True where an active object with an enabled collider, on a layer in the mask, lies within
		// half a unit of the segment; hit is the one nearest the start.
		public static bool Linecast(Vector3 a_start, Vector3 a_end, out RaycastHit a_hit, int a_layerMask)
		{
			a_hit = new RaycastHit();
			bool found = false;
			Vector3 seg = a_end - a_start;
			float len2 = seg.sqrMagnitude;
			foreach (GameObject go in Engine.SceneObjects)
			{
				Collider c = go.collider;
				if (!go.m_active || c == null || !c.enabled || ((1 << go.layer) & a_layerMask) == 0)
					continue;
				// Only the object's position counts, tested against a fixed half-unit radius; the
				// collider's shape and size are ignored, unlike Unity, which tests the collider's
				// geometry.
				Vector3 p = go.transform.position;
				float t = len2 == 0 ? 0 : Mathf.Clamp01(Vector3.Dot(p - a_start, seg) / len2);
				Vector3 near = a_start + seg * t;
				if (Vector3.Distance(near, p) > 0.5f)
					continue;
				float d = Vector3.Distance(a_start, near);
				if (!found || d < a_hit.distance)
				{
					a_hit.point = near;
					a_hit.distance = d;
					a_hit.collider = c;
					found = true;
				}
			}
			return found;
		}
	}
}
