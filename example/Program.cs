// The host: sets the engine's settings from the options, registers the scenes, loads MainMenu1,
// then runs typed commands from standard input, one a line, each printing what it did.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds the command table and the state that commands share between lines: pairs kept in contact,
/// how much of the engine log has been printed, and the pad's last slide, which is sent again to
/// each newly loaded scene.
/// </summary>
public static class Program
{
	/// <summary>
	/// Printed to standard error when Start rejects the options; Main then returns 2.
	/// </summary>
	const string Usage = "usage: dotnet run --project example -- [--prefs FILE] [--platform IPhonePlayer|Android|WindowsPlayer|OSXPlayer|WindowsWebPlayer|...] [--screen WxH] [--device MODEL] [--generation iPhone4|iPad2Gen|Unknown|...] [--offline] [--nag URL]";

	/// <summary>
	/// Keyed by a line's first word, with the default comparer, so command names are
	/// case-sensitive. Each handler gets the whole word array: a[0] is the command and its
	/// arguments start at a[1]. A missing argument indexes past the array, and Command reports that
	/// as a missing argument. "key" presses, runs one frame and releases, so the key reads as held
	/// for exactly that frame. "load" rejects a name when the loaded level name has not changed to
	/// it afterwards.
	/// </summary>
	static Dictionary<string, Action<string[]>> s_commands = new Dictionary<string, Action<string[]>>
	{
		{ "frames", a => { Frames(Int(a, 1)); Say("ran " + a[1] + " frames, now frame " + Time.frameCount); } },
		{ "tap", Tap },
		{ "key", a => { Input.PressKey(Key(a[1])); Frames(1); Input.ReleaseKey(Key(a[1])); Say("pressed " + Key(a[1]) + " for a frame"); } },
		{ "hold", a => { Input.PressKey(Key(a[1])); Say("holding " + Key(a[1])); } },
		{ "release", a => { Input.ReleaseKey(Key(a[1])); Say("released " + Key(a[1])); } },
		{ "axis", a => { Input.SetAxis(a[1], F(a, 2)); Say("axis " + a[1] + " = " + F(a, 2)); } },
		{ "mouse", a => { Input.mousePosition = new Vector3(F(a, 1), F(a, 2), 0); Say("mouse at " + Input.mousePosition); } },
		{ "button", a => { Input.SetMouseButton(Int(a, 1), a[2] == "down"); Say("mouse button " + a[1] + " " + a[2]); } },
		{ "click", a => { Engine.ClickPoint = new Vector2(F(a, 1), F(a, 2)); Frames(1); Say("clicked " + a[1] + "," + a[2] + " for a frame"); } },
		{ "clickon", ClickOn },
		{ "touch", a => Contact(a, "OnTriggerEnter") },
		{ "part", a => Contact(a, "OnTriggerExit") },
		{ "finger", Finger },
		{ "xperia", Xperia },
		{ "load", a => { Application.LoadLevel(a[1]); if (Application.loadedLevelName != a[1]) throw new ArgumentException("no scene " + a[1]); Frames(1); Say("loaded " + a[1] + " and ran a frame"); } },
		{ "state", State },
		{ "objects", Objects },
		{ "help", a => Say("commands: frames N | tap NAME | key K | hold K | release K | axis NAME V | mouse X Y | button I down|up | click X Y | touch A B | part A B | finger NAME Begin|Move|End X Y | xperia EVENT [ARGS] | clickon NAME | load SCENE | state | objects | help | quit\n"
			+ "NAME: an object's name (a clone answers to its prefab's), NAME#K for the K-th of that name, NAME/CHILD for a child") },
	};

	// Objects in contact, as physics would keep them: OnTriggerStay each frame until parted.
	static List<GameObject[]> s_contacts = new List<GameObject[]>();
	/// <summary>
	/// The number of Engine.Log entries that "state" has already printed, so each "state" shows
	/// only the entries added since the last one.
	/// </summary>
	static int s_logShown;
	// The pad's last PhoneSlid: the device stays open or closed across scene loads.
	static bool? s_padOpen;
	/// <summary>
	/// The last scene that got its first-frame pad notification; Frames compares the loaded scene
	/// against it so PhoneSlid is repeated once for each newly loaded scene.
	/// </summary>
	static string s_padScene;

	/// <summary>
	/// Exit code 2 for a bad option, 0 when input ends or "quit" is typed.
	/// </summary>
	public static int Main(string[] a_args)
	{
		if (!Start(a_args))
		{
			Console.Error.WriteLine(Usage);
			return 2;
		}
		string line;
		// A null from ReadLine ends the loop at end of input, so a file of commands can be piped
		// in without a closing "quit".
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Command(line);
		return 0;
	}

	// Sets the engine's settings from the options, registers the scenes and loads MainMenu1; false on a bad option.
	public static bool Start(string[] a_args)
	{
		// Start is public, so it first clears the contacts, log position and pad state that an
		// earlier run may have left.
		s_contacts.Clear();
		s_logShown = 0;
		s_padOpen = null;
		Scenes.NagDataUrl = string.Empty;
		string prefs = "player.prefs";
		iPhoneSettings.internetReachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
		try
		{
			for (int i = 0; i < a_args.Length; i++)
			{
				string opt = a_args[i];
				// Every option except --offline consumes the next argument. An option at the end
				// with no value indexes past a_args, and the catch turns that into false; for
				// example "--screen" alone.
				string value = opt == "--offline" ? null : a_args[++i];
				if (opt == "--prefs")
					prefs = value;
				else if (opt == "--platform")
					Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), value, true);
				else if (opt == "--screen")
				{
					// "1024x768" gives width 1024 and height 768. Only a lowercase 'x' splits, so
					// "1024X768" has no second part and fails.
					Screen.width = int.Parse(value.Split('x')[0]);
					Screen.height = int.Parse(value.Split('x')[1]);
				}
				else if (opt == "--device")
					SystemInfo.deviceModel = value;
				else if (opt == "--generation")
					iPhoneSettings.generation = (iPhoneGeneration)Enum.Parse(typeof(iPhoneGeneration), value, true);
				else if (opt == "--offline")
					iPhoneSettings.internetReachability = iPhoneNetworkReachability.NotReachable;
				else if (opt == "--nag")
					Scenes.NagDataUrl = value;
				else
					throw new ArgumentException(opt);
			}
		}
		catch (Exception)
		{
			// An unknown option, a missing value, or a bad number or enum name all end here.
			// Settings already applied by earlier options stay applied.
			return false;
		}
		// Set before any scene loads, so scripts that read PlayerPrefs while the first scenes
		// start use the chosen file.
		PlayerPrefs.FilePath = prefs;
		Scenes.Register();
		// The objects kept across loads are made once, in a first scene, and start before the menu loads.
		Application.LoadLevel("Persistent");
		Frames(1);
		Application.LoadLevel("MainMenu1");
		// One frame in the menu, so its objects have started before the first typed command runs.
		Frames(1);
		Say("started in " + Application.loadedLevelName + " (" + Application.platform + ", " + Screen.width + "x" + Screen.height + ", "
			+ (iPhoneSettings.internetReachability == iPhoneNetworkReachability.NotReachable ? "offline" : "online") + ", prefs " + prefs + "); type help for the commands");
		return true;
	}

	// Runs one typed command and prints what it did.
	public static void Command(string a_line)
	{
		// Remembered so that a scene change made by the command, even one that then throws, is
		// reported afterwards.
		string scene = Application.loadedLevelName;
		// Empty entries are dropped, so runs of spaces or tabs never make empty arguments.
		string[] words = a_line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with "#" are skipped silently, which lets a piped file of
		// commands carry comments.
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		Action<string[]> command;
		if (!s_commands.TryGetValue(words[0], out command))
			Say("unknown command " + words[0] + "; type help");
		else
		{
			try
			{
				command(words);
			}
			catch (IndexOutOfRangeException)
			{
				// Reached when a handler indexes past the words, that is, when an argument was
				// left off.
				Say("missing an argument; type help");
			}
			catch (Exception e)
			{
				// ArgumentException and FormatException are expected for bad input, such as "no
				// object named X" or a number that does not parse, so only their message is shown.
				// Any other exception prints in full with its stack trace.
				Say(e is ArgumentException || e is FormatException ? e.Message : e.ToString());
			}
		}
		if (Application.loadedLevelName != scene)
			Say("scene is now " + Application.loadedLevelName);
	}

	static void Say(string a_text)
	{
		Console.WriteLine(a_text);
	}

	static int Int(string[] a_words, int a_index)
	{
		// Invariant culture makes number parsing independent of the machine's locale.
		return int.Parse(a_words[a_index], CultureInfo.InvariantCulture);
	}

	static float F(string[] a_words, int a_index)
	{
		// The invariant culture makes "0.5" parse the same in every locale.
		return float.Parse(a_words[a_index], CultureInfo.InvariantCulture);
	}

	static KeyCode Key(string a_name)
	{
		try
		{
			// The engine's ArgumentException is replaced by one whose message names the key,
			// because Command prints only that message.
			return Input.Key(a_name);
		}
		catch (ArgumentException)
		{
			throw new ArgumentException("no key " + a_name);
		}
	}

	// NAME, NAME#K for the K-th of that name, NAME/CHILD/... for a child; a clone answers to its prefab's name.
	static GameObject Find(string a_spec)
	{
		string[] path = a_spec.Split('/');
		string name = path[0];
		int k = 1;
		int hash = name.LastIndexOf('#');
		// "Door#2" gives k = 2 and the name "Door". With hash > 0, a leading '#' is never taken as
		// a count. When the text after '#' is not a number, TryParse sets k to 0 and the whole
		// text stays the name; Skip(-1) then skips nothing.
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k))
			name = name.Substring(0, hash);
		// Skip(k - 1) picks the K-th match in SceneObjects order; for example "Zombie#3" skips two
		// Zombie(Clone) objects.
		IEnumerable<GameObject> found = Engine.SceneObjects.Where(o => o.name == name || o.name == name + "(Clone)").Skip(k - 1);
		for (int i = 1; i < path.Length; i++)
		{
			string child = path[i];
			// Each step keeps only the first object from the previous level and searches its
			// direct children only, since enumerating a Transform yields its children. So
			// "Door/DoorLeft" looks under the first Door only.
			found = found.Take(1).SelectMany(o => o.transform.Cast<Transform>()).Select(t => t.gameObject).Where(o => o.name == child || o.name == child + "(Clone)");
		}
		GameObject go = found.FirstOrDefault();
		// FirstOrDefault gives null when any part of the path matched nothing.
		if (go == null)
			throw new ArgumentException("no object named " + a_spec);
		return go;
	}

	// Runs frames, giving objects in contact their OnTriggerStay first, as physics does; after the first
	// frame of a newly loaded scene the pad tells its handlers whether it is open.
	static void Frames(int a_count)
	{
		for (int i = 0; i < a_count; i++)
		{
			// Destroyed objects test false, so a pair is dropped as soon as either side is gone,
			// and no OnTriggerStay goes to a destroyed object.
			s_contacts.RemoveAll(c => !c[0] || !c[1]);
			foreach (GameObject[] c in s_contacts.ToArray())
			{
				c[0].SendMessage("OnTriggerStay", c[1].collider);
				c[1].SendMessage("OnTriggerStay", c[0].collider);
			}
			// The scene is compared before and after Step. If a scene loads during Step, the
			// notification waits for the next frame, which is the new scene's first full frame.
			// For example, after "load Game" the frame runs with "Game" both before and after,
			// s_padScene still holds "MainMenu1", so PhoneSlid is raised and s_padScene becomes
			// "Game".
			string scene = Application.loadedLevelName;
			Engine.Step();
			if (scene == Application.loadedLevelName && scene != s_padScene)
			{
				if (s_padOpen.HasValue)
					XperiaInput.Raise<XperiaEventHandler>(h => h.PhoneSlid(s_padOpen.Value));
				// Updated even when no slide was ever raised, so each scene is checked only once.
				s_padScene = scene;
			}
		}
	}

	static void Tap(string[] a_words)
	{
		GameObject go = Find(a_words[1]);
		UIControl control = go.GetComponent<UIControl>();
		// Tap's false result is reported as the control being hidden or disabled.
		if (!control)
			Say(a_words[1] + " is not a UI control");
		else if (control.Tap())
			Say("tapped " + a_words[1]);
		else
			Say(a_words[1] + " is hidden or disabled: the tap does nothing");
	}

	// OnTriggerEnter or OnTriggerExit on both objects' behaviours, each given the other's collider.
	static void Contact(string[] a_words, string a_message)
	{
		GameObject a = Find(a_words[1]);
		GameObject b = Find(a_words[2]);
		// If a has a collider, the missing one must be b's; otherwise a's name is given, even when
		// both lack one.
		if (!a.collider || !b.collider)
			throw new ArgumentException((a.collider ? a_words[2] : a_words[1]) + " has no collider");
		Engine.StartPending();
		// Any earlier pair of the two, in either order, is removed first. A repeated "touch"
		// therefore never doubles OnTriggerStay, and "part" stops it. "part" on a pair that was
		// never touched still sends OnTriggerExit.
		s_contacts.RemoveAll(c => (c[0] == a && c[1] == b) || (c[0] == b && c[1] == a));
		if (a_message == "OnTriggerEnter")
			s_contacts.Add(new GameObject[] { a, b });
		a.SendMessage(a_message, b.collider);
		b.SendMessage(a_message, a.collider);
		Say((a_message == "OnTriggerEnter" ? "touched " : "parted ") + a_words[1] + " and " + a_words[2]);
	}

	static void Finger(string[] a_words)
	{
		GameObject go = Find(a_words[1]);
		Touch touch = new Touch();
		// The coordinates are parsed before the phase is checked, so a line with a valid phase but
		// no X Y still fails as a missing argument.
		touch.position = new Vector2(F(a_words, 3), F(a_words, 4));
		// Phase words are matched without regard to case.
		string phase = a_words[2].ToLowerInvariant();
		if (phase == "begin")
		{
			touch.phase = TouchPhase.Began;
			go.SendMessage("FingerBegin", touch);
		}
		else if (phase == "move")
		{
			touch.phase = TouchPhase.Moved;
			go.SendMessage("FingerMove", touch);
		}
		else if (phase == "end")
		{
			touch.phase = TouchPhase.Ended;
			// FingerEnd receives an EndTouchInfo that wraps the touch, not the Touch itself.
			EndTouchInfo end = new EndTouchInfo();
			end.touch = touch;
			go.SendMessage("FingerEnd", end);
		}
		else
			throw new ArgumentException("a finger does Begin, Move or End");
		Say("finger " + a_words[2] + " at " + touch.position + " on " + a_words[1]);
	}

	// A mouse click on an object's collider: OnMouseDown, a frame, OnMouseUp, as on a desktop.
	static void ClickOn(string[] a_words)
	{
		GameObject go = Find(a_words[1]);
		if (!go.collider)
			throw new ArgumentException(a_words[1] + " has no collider");
		go.SendMessage("OnMouseDown");
		// The frame between the two messages also gives contact pairs their OnTriggerStay and may
		// show the pad state to a new scene, as any Frames call does.
		Frames(1);
		go.SendMessage("OnMouseUp");
		Say("clicked on " + a_words[1]);
	}

	// EVENT is an XperiaEventHandler method ("Button" or "ArrowButton" may be left off): PhoneSlid true|false,
	// CrossButton [Pressed|Released], DPad X Y, LeftThumbstick X Y [Began|Moved|Ended].
	static void Xperia(string[] a_words)
	{
		// The first method, in GetMethods order, whose name equals EVENT, EVENT+"Button" or
		// EVENT+"ArrowButton" without regard to case; for example "cross" finds CrossButton.
		MethodInfo m = typeof(XperiaEventHandler).GetMethods().FirstOrDefault(x =>
			new string[] { "", "Button", "ArrowButton" }.Any(s => x.Name.Equals(a_words[1] + s, StringComparison.OrdinalIgnoreCase)));
		if (m == null)
			throw new ArgumentException("no Xperia event " + a_words[1]);
		List<object> args = new List<object>();
		int k = 2;
		// Words are consumed by parameter type. A Vector2 takes two words; a bool takes one and
		// defaults to true. Anything else is parsed as an enum, defaulting to Moved for TouchPhase
		// and Pressed otherwise. So "xperia LeftThumbstick 0.5 -1" raises LeftThumbstick((0.5,
		// -1), Moved).
		foreach (ParameterInfo p in m.GetParameters())
		{
			Type t = p.ParameterType;
			if (t == typeof(Vector2))
			{
				args.Add(new Vector2(F(a_words, k), F(a_words, k + 1)));
				k += 2;
			}
			else if (t == typeof(bool))
				args.Add(k < a_words.Length ? bool.Parse(a_words[k++]) : true);
			else
				args.Add(k < a_words.Length ? Enum.Parse(t, a_words[k++], true) : Enum.Parse(t, t == typeof(TouchPhase) ? "Moved" : "Pressed"));
		}
		XperiaInput.Raise<XperiaEventHandler>(h => m.Invoke(h, args.ToArray()));
		if (m.Name == "PhoneSlid")
			s_padOpen = (bool)args[0];
		Say("raised " + m.Name + "(" + string.Join(", ", args) + ")");
	}

	static void State(string[] a_words)
	{
		// The camera position is shown only when Camera.main exists.
		Say("scene " + Application.loadedLevelName + ", frame " + Time.frameCount + ", time scale " + Time.timeScale + (Camera.main ? ", camera at " + Camera.main.transform.position : ""));
		GameObject con = GameObject.FindWithTag("ConstantObj");
		if (con)
			Say("Z-Bucks " + con.GetComponent<ConstantObj>().GetZBucks());
		List<string> texts = new List<string>();
		List<string> images = new List<string>();
		List<string> lights = new List<string>();
		List<string> controls = new List<string>();
		foreach (GameObject go in Engine.SceneObjects)
		{
			// Lights are listed before the activity check, so inactive lights still appear, marked
			// off.
			if (go.GetComponent<Light>())
				lights.Add(go.name + (go.active ? " on" : " off"));
			// Inactive objects, and objects whose renderer is disabled, such as those made with
			// Scenes.Hidden, are left out of the texts, images and controls.
			if (!go.active || (go.renderer && !go.renderer.enabled))
				continue;
			if (go.renderer && go.renderer.sharedMaterial && go.renderer.sharedMaterial.mainTexture)
				images.Add(go.name + "=" + go.renderer.sharedMaterial.mainTexture.name);
			SpriteText text = go.GetComponent<SpriteText>();
			if (text && text.Text != "")
				texts.Add(go.name + "=\"" + text.Text + "\"");
			UIControl control = go.GetComponent<UIControl>();
			if (control && control.controlIsEnabled)
			{
				UIRadioBtn radio = control as UIRadioBtn;
				UIProgressBar bar = control as UIProgressBar;
				// A radio button shows [x] or [ ] and its text, a progress bar shows its width to
				// two decimals, and any other control shows only its name.
				controls.Add(go.name + (radio ? (radio.Value ? "[x]" : "[ ]") + radio.Text : bar ? "(" + bar.width.ToString("0.00") + ")" : ""));
			}
		}
		Say("texts: " + string.Join(", ", texts));
		Say("controls: " + string.Join(", ", controls));
		Say("images: " + string.Join(", ", images) + "; lights: " + string.Join(", ", lights));
		GameObject note = GameObject.FindWithTag("NotificationObj");
		// The notification appears only while its text renderer is enabled.
		if (note && note.GetComponent<NotificationObj>().m_text.renderer.enabled)
			Say("notification: " + note.GetComponent<NotificationObj>().m_text.GetComponent<SpriteText>().Text);
		GameObject player = GameObject.FindWithTag("Player");
		if (player)
		{
			Player p = player.GetComponent<Player>();
			string weapons = "";
			foreach (Transform t in player.transform)
			{
				Gun gun = t.GetComponent<Gun>();
				Drop drop = t.GetComponent<Drop>();
				if (gun || drop)
					weapons += (t.gameObject.active ? ", current " : ", secondary ") + t.name.Replace("(Clone)", "") + " " + (gun ? gun.GetClip() + "/" + gun.GetAmmo() : drop.GetAmmo() + " left");
			}
			Say("player: health " + p.GetHealth() + (p.GetIsDead() ? " (dead)" : "") + ", cash " + p.GetCash() + weapons + ", at " + player.transform.position);
		}
		GameObject scripts = GameObject.FindWithTag("Scripts");
		// Only the level scenes have a Scripts object with Gameplay. Scenes.Level also puts
		// Adverts on that object, which the advert line reads.
		if (scripts && scripts.GetComponent<Gameplay>())
		{
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			Say("wave " + scripts.GetComponent<Gameplay>().GetWave() + (scripts.GetComponent<Gameplay>().GetGameOver() ? " (game over)" : "") + ", enemies " + enemies.Length
				+ string.Concat(enemies.Select(e => ", " + e.name + " health " + e.GetComponent<AI>().m_health + " at " + e.transform.position)));
			Say("advert " + (scripts.GetComponent<Adverts>().IsAdvertShowing() ? "showing" : "hidden") + ", banner " + (AdBinding.bannerCreated || AdMobBinding.bannerCreated ? "created" : "none"));
		}
		Say("GUI: " + string.Join(" | ", Engine.GuiDrawn));
		Say("opened URLs: " + string.Join(", ", Application.OpenedUrls) + "; quit " + (Application.QuitRequested ? "requested" : "not requested") + "; review prompts " + EtceteraBinding.ReviewPrompts.Count
			+ "; Game Center shown " + GameCenterBinding.AchievementsShown + " times, achievements " + string.Join(" ", GameCenterBinding.Achievements.Keys));
		// Only the entries added since the last "state"; the count is then moved to the log's end.
		Say("log:" + string.Concat(Engine.Log.Skip(s_logShown).Select(l => "\n  " + l)));
		s_logShown = Engine.Log.Count;
	}

	// The active objects' names, a count for repeated ones.
	static void Objects(string[] a_words)
	{
		// Grouped by the full name, so clones keep "(Clone)" here; three zombies show as
		// "Zombie(Clone) x3".
		Say(string.Join(", ", Engine.SceneObjects.Where(o => o.active).GroupBy(o => o.name).Select(g => g.Key + (g.Count() > 1 ? " x" + g.Count() : ""))));
	}
}
