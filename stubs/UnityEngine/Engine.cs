// A plain stand-in for the Unity 3 engine API: the host-facing Engine (scenes, frames, messages, coroutines, clones).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameStep = 1f / 30f;
		public static List<string> GuiDrawn = new List<string>();
		public static Vector2? ClickPoint;
		public static List<string> Log = new List<string>();

		internal static List<GameObject> s_objects = new List<GameObject>();			// every live object, prefabs too
		internal static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();	// in creation order
		internal static List<Object> s_toDestroy = new List<Object>();
		internal static List<Coroutine> s_coroutines = new List<Coroutine>();
		static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static List<MonoBehaviour> s_deferred;	// set while a scene builder runs
		static string s_pendingLevel;
		static bool s_inFrame;

		public static void RegisterScene(string a_name, Action a_builder)
		{
			s_scenes[a_name] = a_builder;
		}

		// A GameObject kept outside the scene: no messages, not found.
		public static GameObject NewPrefab(string a_name)
		{
			GameObject go = new GameObject(a_name);
			go.m_prefab = true;
			return go;
		}

		// Every scene object, active or not.
		public static IEnumerable<GameObject> SceneObjects
		{
			get
			{
				List<GameObject> list = new List<GameObject>();
				foreach (GameObject go in s_objects)
					if (InScene(go))
						list.Add(go);
				return list;
			}
		}

		public static GameObject FindAny(string a_name)
		{
			foreach (GameObject go in SceneObjects)
				if (go.name == a_name)
					return go;
			return null;
		}

		public static void Run(int a_frames)
		{
			for (int i = 0; i < a_frames; i++)
				Step();
		}

		// One frame.
		public static void Step()
		{
			s_inFrame = true;
			Time.frameCount++;
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;

			StartPending();
			// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it on its own
			// fixed timestep, zero or more times per frame.
			Pass("FixedUpdate");
			Pass("Update");
			Pass("LateUpdate");

			// Coroutines resume after LateUpdate here, unlike Unity, which resumes them after
			// Update and before LateUpdate.
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done)
					continue;
				if (c.m_owner.m_destroyed || !c.m_owner.gameObject.m_active)
				{
					Stop(c);
					continue;
				}
				if (c.m_frame == Time.frameCount)
					continue;
				object w = c.m_wait;
				if (w is WaitForSeconds && Time.time < c.m_resumeAt)
					continue;
				if (w is WWW && !((WWW)w).isDone)
					continue;
				if (w is Coroutine && !((Coroutine)w).m_done)
					continue;
				Advance(c);
			}

			GuiDrawn.Clear();
			Pass("OnGUI");

			while (s_toDestroy.Count > 0)
			{
				Object[] list = s_toDestroy.ToArray();
				s_toDestroy.Clear();
				foreach (Object o in list)
					DestroyNow(o);
			}
			Input.EndFrame();
			ClickPoint = null;
			s_inFrame = false;

			if (s_pendingLevel != null)
			{
				string level = s_pendingLevel;
				s_pendingLevel = null;
				LoadNow(level);
			}
		}

		// Start for each live behaviour that has not had it, as the engine does before physics and the updates.
		public static void StartPending()
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (Live(mb) && !mb.m_started)
				{
					mb.m_started = true;
					Message(mb, "Start", null, false);
				}
		}

		// Destroys everything (kept objects too) and clears prefabs and host records; scenes stay registered.
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray())
				if (go.transform.m_parent == null)
					DestroyNow(go);
			s_objects.Clear();
			s_behaviours.Clear();
			s_toDestroy.Clear();
			s_coroutines.Clear();
			s_deferred = null;
			s_pendingLevel = null;
			s_inFrame = false;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Time.time = 0;
			Time.frameCount = 0;
			Input.Reset();
			GuiDrawn.Clear();
			ClickPoint = null;
			Log.Clear();
			Application.OpenedUrls.Clear();
			Application.QuitRequested = false;
			Application.loadedLevelName = "";
			PlayerPrefs.Forget();
		}

		internal static void LoadLevel(string a_name)
		{
			if (s_inFrame)
				s_pendingLevel = a_name;
			else
				LoadNow(a_name);
		}

		static void LoadNow(string a_name)
		{
			Action builder;
			if (!s_scenes.TryGetValue(a_name, out builder))
			{
				Debug.LogError("Level '" + a_name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in s_objects.ToArray())
				if (go.transform.m_parent == null && !go.m_keep && !go.m_prefab && !go.m_destroyed)
					DestroyNow(go);
			Application.loadedLevelName = a_name;

			// Awake waits until the builder has set the fields, as a scene file would.
			List<MonoBehaviour> deferred = new List<MonoBehaviour>();
			s_deferred = deferred;
			try
			{
				builder();
			}
			finally
			{
				s_deferred = null;
			}
			foreach (MonoBehaviour mb in deferred)
				Wake(mb);
		}

		static bool InScene(GameObject a_go)
		{
			return !a_go.m_destroyed && !a_go.transform.root.gameObject.m_prefab;
		}

		static bool Live(MonoBehaviour a_mb)
		{
			return !a_mb.m_destroyed && a_mb.m_awoken && a_mb.enabled && a_mb.gameObject.m_active && InScene(a_mb.gameObject);
		}

		static void Pass(string a_message)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb.m_started && Live(mb))
					Message(mb, a_message, null, false);
		}

		internal static void ComponentAdded(Component a_component)
		{
			MonoBehaviour mb = a_component as MonoBehaviour;
			if (mb == null)
				return;
			s_behaviours.Add(mb);
			if (s_deferred != null)
				s_deferred.Add(mb);
			else
				Wake(mb);
		}

		// Awake once, when the behaviour is in the scene on an active object.
		static void Wake(MonoBehaviour a_mb)
		{
			if (a_mb.m_awoken || a_mb.m_destroyed || !a_mb.gameObject.m_active || !InScene(a_mb.gameObject))
				return;
			a_mb.m_awoken = true;
			Message(a_mb, "Awake", null, false);
		}

		internal static void AwakeObject(GameObject a_go)
		{
			if (s_deferred != null)
				return;
			foreach (Component c in a_go.m_components.ToArray())
				if (c is MonoBehaviour)
					Wake((MonoBehaviour)c);
		}

		// ---- messages ----

		internal static void Send(GameObject a_go, string a_name, object a_value, bool a_hasValue)
		{
			if (a_go.m_destroyed || !a_go.m_active || !InScene(a_go))
				return;
			// Only enabled behaviours receive the message, and a name with no receiver is ignored
			// silently, unlike Unity, where a disabled behaviour still receives SendMessage and
			// the default options log an error when nothing receives it.
			foreach (Component c in a_go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.enabled)
					Message(mb, a_name, a_value, a_hasValue);
			}
		}

		// Calls the method and runs it as a coroutine if it is one.
		static void Message(MonoBehaviour a_mb, string a_name, object a_value, bool a_hasValue)
		{
			IEnumerator routine = Call(a_mb, a_name, a_value, a_hasValue) as IEnumerator;
			if (routine != null)
				StartCoroutine(a_mb, routine);
		}

		// Private and inherited methods too. An exception is logged and the frame goes on, as in Unity.
		internal static object Call(MonoBehaviour a_mb, string a_name, object a_value, bool a_hasValue)
		{
			MethodInfo m = FindMethod(a_mb.GetType(), a_name, a_hasValue);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(a_mb, m.GetParameters().Length == 1 ? new object[] { a_value } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + a_mb.GetType().Name + "." + a_name + "\n" + e.InnerException.StackTrace);
				return null;
			}
		}

		static MethodInfo FindMethod(Type a_type, string a_name, bool a_hasValue)
		{
			string key = a_type.FullName + ":" + a_name + ":" + a_hasValue;
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found))
				return found;
			for (Type t = a_type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				MethodInfo none = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != a_name)
						continue;
					int n = m.GetParameters().Length;
					if (n == (a_hasValue ? 1 : 0))
					{
						found = m;
						break;
					}
					if (n == 0)
						none = m;
				}
				if (found == null)
					found = none;
			}
			s_methods[key] = found;
			return found;
		}

		internal static Type FindType(string a_name)
		{
			Type t = typeof(Engine).Assembly.GetType("UnityEngine." + a_name);
			if (t != null)
				return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				t = a.GetType(a_name);
				if (t != null)
					return t;
			}
			return null;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour a_owner, IEnumerator a_routine)
		{
			Coroutine c = new Coroutine();
			c.m_owner = a_owner;
			c.m_routine = a_routine;
			s_coroutines.Add(c);
			Advance(c);
			return c;
		}

		// Runs to the next yield and notes what it waits for.
		static void Advance(Coroutine a_c)
		{
			bool more;
			try
			{
				more = a_c.m_routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + a_c.m_owner.GetType().Name + "\n" + e.StackTrace);
				more = false;
			}
			if (!more)
			{
				Stop(a_c);
				return;
			}
			object w = a_c.m_routine.Current;
			a_c.m_frame = Time.frameCount;
			if (w is IEnumerator)
				w = StartCoroutine(a_c.m_owner, (IEnumerator)w);
			else if (w is WaitForSeconds)
				a_c.m_resumeAt = Time.time + ((WaitForSeconds)w).m_seconds;
			a_c.m_wait = w;
		}

		static void Stop(Coroutine a_c)
		{
			a_c.m_done = true;
			s_coroutines.Remove(a_c);
		}

		// ---- destroy ----

		static void DestroyNow(Object a_object)
		{
			if (a_object.m_destroyed)
				return;
			GameObject go = a_object as GameObject;
			Component comp = a_object as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.m_components)
				{
					c.m_destroyed = true;
					if (c is MonoBehaviour)
						s_behaviours.Remove((MonoBehaviour)c);
				}
				Transform parent = go.transform.m_parent;
				if ((object)parent != null)
					parent.m_children.Remove(go.transform);
				s_objects.Remove(go);
				go.m_destroyed = true;
			}
			else if (comp != null)
			{
				// Destroying a Transform is ignored silently here, unlike Unity, which refuses it
				// and logs an error.
				if (comp is Transform)
					return;
				comp.m_destroyed = true;
				comp.gameObject.m_components.Remove(comp);
				if (comp is MonoBehaviour)
					s_behaviours.Remove((MonoBehaviour)comp);
			}
			else
				a_object.m_destroyed = true;
			s_coroutines.RemoveAll(c => c.m_owner.m_destroyed);
		}

		// ---- instantiate ----

		// Deep-copies an object with its children and components; references inside the copy point to the copy.
		internal static Object Clone(Object a_original, bool a_place, Vector3 a_position, Quaternion a_rotation)
		{
			GameObject src = a_original is Component ? ((Component)a_original).gameObject : a_original as GameObject;
			if (src == null)
				return a_original.ShallowCopy();

			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> added = new List<Component>();
			List<Component> sources = new List<Component>();
			GameObject copy = CopyTree(src, map, added, sources);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = a_place ? a_position : src.transform.position;
			copy.transform.localRotation = a_place ? a_rotation : src.transform.rotation;
			for (int i = 0; i < added.Count; i++)
				CopyFields(sources[i], added[i], map);
			foreach (Component c in added)
				ComponentAdded(c);
			return (Object)map[a_original];
		}

		static GameObject CopyTree(GameObject a_src, Dictionary<object, object> a_map, List<Component> a_added, List<Component> a_sources)
		{
			GameObject go = new GameObject(a_src.name);
			go.tag = a_src.tag;
			go.layer = a_src.layer;
			go.m_active = a_src.m_active;
			go.transform.localPosition = a_src.transform.localPosition;
			go.transform.localRotation = a_src.transform.localRotation;
			go.transform.localScale = a_src.transform.localScale;
			a_map[a_src] = go;
			a_map[a_src.transform] = go.transform;
			foreach (Component c in a_src.m_components)
			{
				if (c is Transform)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_gameObject = go;
				go.m_components.Add(n);
				a_map[c] = n;
				a_added.Add(n);
				a_sources.Add(c);
			}
			foreach (Transform child in a_src.transform.m_children)
			{
				Transform t = CopyTree(child.gameObject, a_map, a_added, a_sources).transform;
				t.m_parent = go.transform;
				go.transform.m_children.Add(t);
			}
			return go;
		}

		static void CopyFields(Component a_from, Component a_to, Dictionary<object, object> a_map)
		{
			for (Type t = a_from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour))
					continue;
				// Every instance field is copied, private and unserialized ones too, unlike
				// Unity's Instantiate, which copies only serialized fields and leaves the rest at
				// their defaults.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(a_to, Remap(f.GetValue(a_from), a_map));
			}
		}

		// Objects inside the copied hierarchy map to their copies; arrays and lists get their own copy.
		static object Remap(object a_value, Dictionary<object, object> a_map)
		{
			object mapped;
			if (a_value is Object && a_map.TryGetValue(a_value, out mapped))
				return mapped;
			Array array = a_value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				if (!array.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++)
						copy.SetValue(Remap(copy.GetValue(i), a_map), i);
				return copy;
			}
			IList list = a_value as IList;
			if (list != null && list.GetType().GetConstructor(Type.EmptyTypes) != null)
			{
				IList copy = (IList)Activator.CreateInstance(list.GetType());
				foreach (object o in list)
					copy.Add(Remap(o, a_map));
				return copy;
			}
			return a_value;
		}
	}
}
