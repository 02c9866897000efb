// The host's scenes: a builder for each scene the game loads by name. A builder makes the objects
// with the tags, names and components the scripts look up or reference, sets their fields as the
// game ships them and makes the prefabs the scripts Instantiate. Missing art is a blank
// placeholder of the right size. Positions only matter where a script measures a distance.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Register has to run before any of these names is loaded; Program.Start calls it before it loads
/// Persistent.
/// </summary>
public static class Scenes
{
	// The campaign data NagScreen fetches (the host's --nag option; empty fetches nothing).
	public static string NagDataUrl = string.Empty;

	/// <summary>
	/// Scene names map to builders. Each iPad name shares the builder of the matching non-iPad
	/// loading scene.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Persistent", Persistent);				// the first scene, loaded once at the start
		Engine.RegisterScene("MainMenu1", MainMenu1);
		Engine.RegisterScene("Loading", Loading);
		Engine.RegisterScene("LoadingTutorial", LoadingTutorial);
		Engine.RegisterScene("LoadingiPad", Loading);					// what a first iPad loads
		Engine.RegisterScene("LoadingTutorialiPad", LoadingTutorial);
		Engine.RegisterScene("LoadingToMainMenu", LoadingToMainMenu);
		Engine.RegisterScene("Game", Game);
		Engine.RegisterScene("Tutorial", Tutorial);
		Engine.RegisterScene("NagScene", NagScene);
	}

	// ---- helpers ----

	static Vector3 V(float a_x, float a_y, float a_z) { return new Vector3(a_x, a_y, a_z); }

	// A scene object, or a prefab's part when a_parent belongs to a prefab.
	static GameObject Make(string a_name, string a_tag = null, GameObject a_parent = null, Vector3 a_pos = default(Vector3))
	{
		GameObject go = new GameObject(a_name);
		if (a_tag != null)
			go.tag = a_tag;
		// The parent is set before the position, so a_pos is a world position whatever the parent.
		if (a_parent != null)
			go.transform.parent = a_parent.transform;
		go.transform.position = a_pos;
		return go;
	}

	static GameObject Prefab(string a_name, string a_tag = null)
	{
		// Made through Engine.NewPrefab, not new GameObject. Parts are then attached with Make's
		// a_parent, and scripts are given the prefab to Instantiate.
		GameObject go = Engine.NewPrefab(a_name);
		if (a_tag != null)
			go.tag = a_tag;
		return go;
	}

	static T Add<T>(GameObject a_go, Action<T> a_init = null) where T : Component
	{
		// The component is returned, so a caller can set a single field inline, as in
		// Add<AI>(zombie).m_decal = decal.
		T c = a_go.AddComponent<T>();
		if (a_init != null)
			a_init(c);
		return c;
	}

	// Something drawn: a renderer with its own blank material.
	static GameObject Sprite(GameObject a_go)
	{
		// Each call makes a new material named after the object, so no two sprites share one.
		Add<Renderer>(a_go).material = Mat(a_go.name);
		return a_go;
	}

	static GameObject Sprite(string a_name, string a_tag = null, GameObject a_parent = null, Vector3 a_pos = default(Vector3))
	{
		return Sprite(Make(a_name, a_tag, a_parent, a_pos));
	}

	static GameObject Text(string a_name, string a_text, string a_tag = null, GameObject a_parent = null)
	{
		GameObject go = Sprite(a_name, a_tag, a_parent);
		Add<SpriteText>(go).Text = a_text;
		return go;
	}

	static GameObject Button(string a_name, string a_tag = null, GameObject a_parent = null)
	{
		GameObject go = Sprite(a_name, a_tag, a_parent);
		Add<UIButton>(go);
		return go;
	}

	// A button with its label as first child.
	static GameObject LabelButton(string a_name, string a_label, GameObject a_parent = null)
	{
		GameObject go = Button(a_name, null, a_parent);
		// The label is a child named NAME+"Label", so it can be reached as "Yes/YesLabel".
		Text(a_name + "Label", a_label, null, go);
		return go;
	}

	static GameObject Trigger(string a_name, string a_tag = null, GameObject a_parent = null, Vector3 a_pos = default(Vector3))
	{
		GameObject go = Make(a_name, a_tag, a_parent, a_pos);
		// A trigger collider, which the host's "touch", "part" and "clickon" commands require.
		Add<Collider>(go).isTrigger = true;
		return go;
	}

	static GameObject Sound(string a_name, GameObject a_parent = null)
	{
		GameObject go = Make(a_name, null, a_parent);
		Add<AudioSource>(go);
		return go;
	}

	static GameObject Animated(string a_name, GameObject a_parent, Vector3 a_pos = default(Vector3))
	{
		GameObject go = Make(a_name, null, a_parent, a_pos);
		Add<Animation>(go);
		return go;
	}

	static GameObject Particles(GameObject a_go)
	{
		Add<ParticleEmitter>(a_go);
		return a_go;
	}

	static Texture2D Tex(string a_name, int a_width, int a_height)
	{
		Texture2D t = new Texture2D(a_width, a_height);
		t.name = a_name;
		return t;
	}

	static Material Mat(string a_name)
	{
		Material m = new Material();
		m.name = a_name;
		return m;
	}

	// Off screen at start: shown when its menu section is.
	static GameObject Hidden(GameObject a_go)
	{
		// State skips disabled renderers and disabled controls, and a Tap on the control reports
		// it hidden or disabled. The object is returned so the call can wrap a builder inline.
		if (a_go.renderer)
			a_go.renderer.enabled = false;
		if (a_go.GetComponent<UIControl>())
			a_go.GetComponent<UIControl>().controlIsEnabled = false;
		return a_go;
	}

	// ---- kept across loads ----

	// ConstantObj, InAppPurchases, OpenFeintDOA, GameCenterController and NagScreen keep themselves
	// (DontDestroyOnLoad in Awake), so only the first scene makes them.
	public static void Persistent()
	{
		// Loading Persistent again finds the kept ConstantObj and builds nothing, so the kept
		// objects are never duplicated.
		if (GameObject.FindWithTag("ConstantObj"))
			return;
		GameObject con = Make("ConstantObj", "ConstantObj");
		Add<ConstantObj>(con, c =>
		{
			// Each list ends with an "empty" entry. Item names it EmptyItem, gives it an empty
			// code, and m_mustHash is then false.
			c.m_items = new GameObject[] {
				Item(con, "Double Ammo", Code<Drop>("m_doubleAmmoItemID"), 30, "Double ammo for every weapon"),
				Item(con, "Lucky Box", "randomBoxX2", 20, "The gun box stays for more buys before it flies away"),
				Item(con, "Shotgun", "unlockShotgun", 10, "Unlocks the wall shotgun for cash"),
				Item(con, "empty", "", 0, "") };
			c.m_itemsPurchases = new GameObject[] {
				Item(con, "Remove Adverts", Code<Adverts>("m_advertItemID"), 0.99f, "No adverts between waves"),
				Item(con, "empty", "", 0, "") };
		});
		Add<InAppPurchases>(Make("InAppPurchases", "InAppPurchases"), c =>
		{
			c.m_testMode = false;
			c.m_tmpPhoneAdvert = Tex("PhoneAdvert", 320, 50);
			c.m_tmpPhoneAdvertPC = Tex("PhoneAdvertPC", 320, 50);
			c.m_tmpTabletAdvert = Tex("TabletAdvert", 468, 60);
			c.m_tmpTabletAdvertPC = Tex("TabletAdvertPC", 468, 60);
		});
		Add<OpenFeintDOA>(Make("OpenFeint", "OpenfeintObj")).m_gameCenterLogo = Mat("GameCenterLogo");
		Add<GameCenterController>(Make("GameCenterController", "GameCenterObj"));
		// The URL is read when the scene is built. Start parses --nag before it registers the
		// scenes and loads Persistent, so the option applies.
		Add<NagScreen>(Make("NagScreen", "NagScreen")).m_nagDataURL = NagDataUrl;
	}

	// The store code a script checks for its item, read from the script so that the two agree.
	static string Code<T>(string a_field)
	{
		// The script is constructed, with a non-public constructor allowed, and its private
		// instance field is read. A misspelt field name makes GetField return null, and the call
		// then throws.
		return (string)typeof(T).GetField(a_field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Activator.CreateInstance(typeof(T), true));
	}

	// A shop item, kept with ConstantObj.
	static GameObject Item(GameObject a_con, string a_name, string a_code, float a_cost, string a_description)
	{
		// The shop's "empty" placeholder gets the object name EmptyItem, but its ItemObj keeps
		// m_name "empty".
		GameObject go = Make(a_name == "empty" ? "EmptyItem" : a_name, null, a_con);
		Add<ItemObj>(go, c =>
		{
			c.m_name = a_name;
			c.m_purchaseCode = a_code;
			c.m_cost = a_cost;
			c.m_description = a_description;
			c.m_icon = Mat(a_name + "Icon");
			// Only items with a store code set m_mustHash.
			c.m_mustHash = a_code != "";
		});
		return go;
	}

	static void Notification()
	{
		// Tagged NotificationObj, which State finds by tag to print the text while it shows.
		// MainMenu1 and Level each make one.
		GameObject note = Make("Notification", "NotificationObj");
		Add<NotificationObj>(note, c =>
		{
			c.m_background = Sprite("NotificationBackground", null, note);
			c.m_text = Text("NotificationText", "", null, note);
		});
	}

	// ---- MainMenu1 ----

	public static void MainMenu1()
	{
		Notification();

		GameObject cam = Make("MainCamera", "MainCamera", null, V(0, 0, -10));
		Add<Camera>(cam);
		MainMenuCamera menu = Add<MainMenuCamera>(cam);
		// The three camera positions are 20 apart along x: the main page, the pages to its right
		// and the far right.
		menu.m_leftPos = V(0, 0, -10);
		menu.m_rightPos = V(20, 0, -10);
		menu.m_farRightPos = V(40, 0, -10);

		// main page
		menu.m_mainPlay = Button("Play");
		menu.m_mainInstructions = Button("Instructions");
		menu.m_mainOptions = Button("Options");
		menu.m_mainCredits = Button("Credits");
		menu.m_leaderboardsBtn = Button("Leaderboards");
		menu.m_openFeintBtn = Button("GameCenter");
		// Tagged Z-Bucks Total; it starts showing 15.
		GameObject total = Text("ZBucksTotal", "15", "Z-BucksTotal");
		Add<Pulse>(total);
		menu.m_zBucksTotal = total;

		// the pages to the right: back to the main page, and on to the far right
		menu.m_btnLeft1 = Button("Back");
		// The remaining pages start hidden, apart from Back and BuyZBucks.
		menu.m_btnRight1 = Hidden(Button("More"));
		menu.m_btnLeft2 = Hidden(Button("BackMore"));
		menu.m_buyZBucks = Button("BuyZBucks");
		menu.m_btnLevel1 = Hidden(Button("Level1"));
		menu.m_btnLevel3 = Hidden(Button("Tutorial"));
		menu.m_restoreTransactions = Hidden(Button("Restore"));
		menu.m_credits = Hidden(Text("CreditsText", "Credits"));
		Add<MenuPosition>(menu.m_credits);	// drawn in front of the page behind it
		menu.m_twitter = Hidden(Button("Twitter"));
		menu.m_facebook = Hidden(Button("Facebook"));
		menu.m_youtube = Hidden(Button("YouTube"));
		menu.m_register = Hidden(Button("Register"));

		// the shop lists, filled from ConstantObj
		GameObject emptyRow = Row("EmptyRow", "EmptyBtn");
		Material bought = Mat("Purchased");
		GameObject upgrades = Make("UpgradesList");
		Add<UIScrollList>(upgrades);
		Add<ListUpgrades>(upgrades, c => { c.m_listItem = Row("UpgradeRow", "UpgradeBtn"); c.m_listItemEmpty = emptyRow; c.m_clearHackMaterial = bought; });
		menu.m_gunsContainer = upgrades;
		GameObject purchases = Make("PurchasesList");
		Add<UIScrollList>(purchases);
		Add<ListPurchases>(purchases, c => { c.m_listItem = Row("PurchaseRow", "PurchaseBtn"); c.m_listItemEmpty = emptyRow; c.m_clearHackMaterial = bought; });
		menu.m_purchasesContainer = purchases;

		// graphics options
		GameObject options = Make("OptionsPage");
		Add<OptionsController>(options, c =>
		{
			c.m_btnGraphicsLow = Radio("GraphicsLow", options);
			c.m_btnGraphicsMedium = Radio("GraphicsMedium", options);
			c.m_btnGraphicsHigh = Radio("GraphicsHigh", options);
			c.m_graphicsNotSupported = Text("GraphicsNotSupported", "Not supported on this device", null, options);
		});
		menu.m_optionsContainer = options;

		// leaderboards
		GameObject boards = Hidden(Sprite("LeaderboardsPage"));
		GameObject scores = Make("HighScores", null, boards);
		Hidden(Add<UIScrollList>(scores).gameObject);
		// A prefab that ListHighScores is given as its row; the HighScores list starts hidden
		// inside the hidden page.
		GameObject scoreRow = Prefab("ScoreRow");
		Sprite(scoreRow);
		Add<SpriteText>(scoreRow);
		Add<ListHighScores>(scores).m_listItem = scoreRow;
		menu.m_leaderboardsContainer = boards;
		menu.m_highScoresList = scores;

		// the restore prompt of a new install
		GameObject restore = Make("RestorePrompt");
		Add<RestorePurchases>(restore, c =>
		{
			c.m_btnYes = LabelButton("Yes", "Yes", restore);
			c.m_btnNo = LabelButton("No", "No", restore);
			c.m_background = Sprite("RestoreBackground", null, restore);
			c.m_text = Text("RestoreText", "Restore your earlier purchases?", null, restore);
		});

		// the pad's buttons for each menu, by MainMenuCamera's menu number
		Add<XperiaControlsMenu>(Make("XperiaControlsMenu", "XperiaController"), c =>
		{
			// The arrays copy the references that are set above at this point, so each button has
			// to be assigned to menu before this builder runs.
			c.m_mainBtns = new GameObject[] { menu.m_mainPlay, menu.m_mainInstructions, menu.m_mainOptions, menu.m_mainCredits, menu.m_leaderboardsBtn, menu.m_openFeintBtn };
			c.m_playBtns = new GameObject[] { menu.m_btnLevel1, menu.m_btnLevel3, menu.m_btnRight1, menu.m_btnLeft1 };
			c.m_playMoreBtns = new GameObject[] { menu.m_btnLeft2 };
			c.m_leaderboardsBtns = new GameObject[] { menu.m_btnLeft1 };
			// The radio buttons are read back from the OptionsController added earlier, so that
			// component must be built first.
			c.m_optionsBtns = new GameObject[] { options.GetComponent<OptionsController>().m_btnGraphicsLow, options.GetComponent<OptionsController>().m_btnGraphicsMedium, options.GetComponent<OptionsController>().m_btnGraphicsHigh, menu.m_twitter, menu.m_facebook, menu.m_youtube, menu.m_register, menu.m_btnLeft1 };
			c.m_creditsBtns = new GameObject[] { menu.m_btnLeft1 };
			c.m_zBucksBtns = new GameObject[] { menu.m_buyZBucks, menu.m_restoreTransactions, menu.m_btnLeft1 };
			c.m_purchasesBtns = new GameObject[] { menu.m_btnLeft2 };
		});
		Add<TapJoyController>(Make("TapJoy", "TapJoyController"));

		// the title's own play arrow, and the ambience
		GameObject arrow = Make("PlayButton");
		// The collider lets "clickon PlayButton" reach it.
		Add<Collider>(arrow);
		Add<PlayButton>(arrow);
		GameObject light = Sprite("MenuLight");
		// The Light is on a child, so State lists MenuLamp among the lights.
		Add<Light>(Make("MenuLamp", null, light));
		Add<MenuLight>(light);
		// The walker starts between its two nodes, which lie 10 units to either side at the same
		// depth.
		Add<MenuPath>(Animated("Walker", null, V(0, 0, 5)), c => c.m_pathNodes = new GameObject[] { Make("PathNode1", null, null, V(-10, 0, 5)), Make("PathNode2", null, null, V(10, 0, 5)) });
	}

	// A shop list row: name, cost, icon, description and its buy button.
	static GameObject Row(string a_name, string a_btn)
	{
		// A prefab: the list scripts copy it once per shop item, with named Text and Sprite
		// children for each field.
		GameObject row = Prefab(a_name);
		Add<ListItemUpgrade>(row, c =>
		{
			c.m_name = Text("Name", "", null, row);
			c.m_cost = Text("Cost", "", null, row);
			c.m_icon = Sprite("Icon", null, row);
			c.m_description = Text("Description", "", null, row);
			c.m_btnUpgrade = Button(a_btn, null, row);
			// The row's buy button carries both a UIButton and a ListItemUpgradeBtn.
			Add<ListItemUpgradeBtn>(c.m_btnUpgrade);
		});
		return row;
	}

	static GameObject Radio(string a_name, GameObject a_parent)
	{
		GameObject go = Sprite(a_name, null, a_parent);
		Add<UIRadioBtn>(go);
		return go;
	}

	// ---- loading screens ----

	public static void Loading()
	{
		// Loading, and LoadingiPad through Register, lead to Game; LoadingToMainMenu leads back to
		// MainMenu1.
		LoadingScreen("Game");
	}

	public static void LoadingToMainMenu()
	{
		LoadingScreen("MainMenu1");
	}

	public static void LoadingTutorial()
	{
		GameObject cam = LoadingCamera();
		// This builder differs from the others only in using the LoadingTutorial component, aimed
		// at the Tutorial scene.
		Add<LoadingTutorial>(cam, c => { c.m_progressBar = ProgressBar(); c.m_levelName = "Tutorial"; });
	}

	static void LoadingScreen(string a_level)
	{
		GameObject cam = LoadingCamera();
		Add<Loading>(cam, c => { c.m_progressBar = ProgressBar(); c.m_levelName = a_level; });
	}

	// The camera, with the two upsell images it fills.
	static GameObject LoadingCamera()
	{
		// Tagged MainCamera, as the menu and level cameras are.
		GameObject cam = Make("LoadingCamera", "MainCamera");
		Add<Camera>(cam);
		Add<AdvertsUpsellLoading>(cam, c =>
		{
			c.m_advertUpsellObj1 = Sprite("Upsell1");
			c.m_advertUpsellObj2 = Sprite("Upsell2");
			c.m_advertUpsellAds = UpsellAds();
		});
		return cam;
	}

	static Texture2D[] UpsellAds()
	{
		// A new array of three blank 512x256 textures on each call, so the loading screens and
		// Adverts never share textures.
		return new Texture2D[] { Tex("UpsellAd1", 512, 256), Tex("UpsellAd2", 512, 256), Tex("UpsellAd3", 512, 256) };
	}

	static GameObject ProgressBar()
	{
		GameObject go = Make("ProgressBar");
		Add<UIProgressBar>(go);
		return go;
	}

	// ---- NagScene ----

	public static void NagScene()
	{
		// The scene holds only a camera and the NagScene script.
		Add<Camera>(Make("NagCamera", "MainCamera"));
		Add<NagScene>(Make("NagScene"));
	}

	// ---- the levels ----

	public static void Game()
	{
		Level();
	}

	// The level with the tutorial's screens and topic zones.
	public static void Tutorial()
	{
		// The shared level is built first, so Scripts already exists when TutorialController is
		// added to it.
		GameObject scripts = Level();
		GameObject next = LabelButton("Next", "Next");
		GameObject clear = Sprite("Clear");	// released, it closes the screen as Next does
		Add<Collider>(clear);
		Add<TutorialButtonClear>(clear);
		// Blank 512x512 textures named TutorialImage0 to TutorialImage27.
		Texture2D[] images = new Texture2D[28];
		for (int i = 0; i < images.Length; i++)
			images[i] = Tex("TutorialImage" + i, 512, 512);
		Add<TutorialController>(scripts, c =>
		{
			c.m_background = Sprite("TutorialBackground");
			c.m_text = Text("TutorialText", "");
			c.m_next = next;
			c.m_tutorialContinueBtn = clear;
			c.m_tutorialImageTextures = images;
		});
		Sprite("TutorialImage", "TutorialImage");
		GameObject arrow = Make("TutorialArrow", null, null, V(10, 1, 0));
		Add<TutorialIndicator>(arrow);
		string[] topics = { "intro", "weapon", "entry", "door", "shotgun", "random" };
		// The topic zones stand 5 units apart along x, from 0 to 25, at z = -5. Each is aimed at
		// the Player and named Tutorial_TOPIC.
		for (int i = 0; i < topics.Length; i++)
		{
			string topic = topics[i];
			Add<TutorialCollider>(Trigger("Tutorial_" + topic, null, null, V(i * 5, 0, -5)), c =>
			{
				c.m_target = "Player";
				c.m_status = topic;
				// Only the weapon zone lists the tutorial arrow in m_killObjectsOnDestroy; every
				// other zone gets an empty array.
				c.m_killObjectsOnDestroy = topic == "weapon" ? new GameObject[] { arrow } : new GameObject[0];
			});
		}
	}

	// Game's objects; returns the Scripts object.
	static GameObject Level()
	{
		Notification();

		// the prefabs
		GameObject bullet = Prefab("Bullet");
		Add<Bullet>(bullet);
		GameObject decal = Prefab("BloodDecal");
		// The decal prefab sits 0.05 above the ground plane.
		decal.transform.position = V(0, 0.05f, 0);
		Sprite(decal);
		Add<Decal>(decal);
		GameObject blood = Prefab("BloodHit");
		Particles(blood);
		Add<PFXObjectOneShot>(blood);
		// Tagged Enemy, which State uses to count the enemies and read each one's AI health.
		GameObject zombie = Prefab("Zombie", "Enemy");
		Add<Collider>(zombie);
		Add<AI>(zombie).m_decal = decal;
		Add<PFXCollider>(zombie, c => { c.m_pfxSpawnObject = blood; c.m_spawnEveryHit = true; c.m_attachToParent = true; });

		// Scripts
		GameObject scripts = Make("Scripts", "Scripts");
		Add<GameSettings>(scripts);
		Gameplay gameplay = Add<Gameplay>(scripts);
		// Gameplay gets the zombie prefab as its enemy; spawn points and entry points are filled
		// in further down.
		gameplay.m_enemy = zombie;
		Add<BuyBtn>(scripts, c =>
		{
			c.m_buyWithZBucks = Mat("BuyWithZBucks");
			c.m_buyWithCash = Mat("BuyWithCash");
			c.m_audioPurchased = Sound("PurchasedSound");
			c.m_audioNotEnoughCash = Sound("RefusedSound");
		});
		Add<Adverts>(scripts).m_advertUpsellAds = UpsellAds();
		Add<Lighting>(scripts);
		InGameMenu inGameMenu = Add<InGameMenu>(Make("InGameMenu", "InGameMenu"));

		// the HUD
		GameObject cam = Make("MainCamera", "MainCamera", null, V(0, 20, -20));
		Add<Camera>(cam);
		GameObject cameraDust = Prefab("CameraDust");
		Particles(cameraDust);
		Add<PlayerCamera>(cam).m_pfxDust = cameraDust;
		Add<ThumbLeft>(Sprite("ThumbLeft", "ThumbLeft", null, V(-4, 10, -16)));
		Add<ThumbRight>(Sprite("ThumbRight", "ThumbRight", null, V(4, 10, -16)));
		Button("BuyButton", "InputBtn");
		// Only TAP pointer events pause; the delegate keeps the InGameMenu made above.
		Button("Pause").GetComponent<UIButton>().AddInputDelegate((ref POINTER_INFO a_ptr) => { if (a_ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) inGameMenu.PauseGame(); });
		Add<DropBtn>(Button("DropButton", "DropBtn"));
		// The shadow text is a child of the Announcement text.
		Text("AnnouncementShadow", "", null, Text("Announcement", "", "Announcement"));
		Text("CashTotal", "", "CashTotal");
		Text("WeaponStats", "", "WeaponStats");
		Add<Pulse>(Text("ZBucksTotal", "", "Z-BucksTotal"));
		Sprite("CashIcon", "CashIcon");
		Sprite("ZBuckIcon", "ZBuckIcon");
		Add<XperiaControls>(Make("XperiaControls", "XperiaController"));
		GameObject pad = Make("XperiaPlayPad", "XperiaPlayPad");
		Add<XperiaPlayPad>(pad, c =>
		{
			c.m_text = Text("PadText", "", null, pad);
			c.m_icon = Sprite("PadIcon", null, pad);
			c.m_icons = new Texture2D[] { Tex("PS_But_Square_Off", 64, 64) };
		});
		// the intermission advert, hidden until Adverts.ShowBanner (a buyer's Adverts.Start never hides it)
		Hidden(Sprite("AdvertBackground", "AdvertBackground"));
		Hidden(Text("AdvertText", "Remove the adverts in the main menu.", "AdvertText"));
		Button("AdvertPurchase", "AdvertPurchaseBtn");
		// The upsell sprite shows the first of Adverts' own upsell textures, so Adverts must be
		// added to Scripts before this line runs.
		Hidden(Sprite("AdvertUpsell", "AdvertUpsell")).renderer.material.mainTexture = scripts.GetComponent<Adverts>().m_advertUpsellAds[0];

		// power-ups
		Add<ObjectDropController>(Make("ObjectDropController", "ObjectDropController"), c =>
		{
			// The three drop objects carry IDs 1, 2 and 3.
			c.m_dropObjects = new GameObject[] { PowerUp("BulletTime", 1), PowerUp("MaxAmmo", 2), PowerUp("InstantKill", 3) };
			c.m_iconBulletTime = Sprite("BulletTimeIcon", null, null, V(-1, 0, 0));
			c.m_iconInstantKill = Sprite("InstantKillIcon", null, null, V(1, 0, 0));
		});

		// the player, spawned by Instantiate
		GameObject player = Prefab("Player", "Player");
		Add<Collider>(player);
		Add<Animation>(player);
		Add<NetworkView>(player);
		// The player is a prefab. Its weapons come from Weapons, and its TargetLock trigger is
		// attached as a child.
		Add<Player>(player).m_guns = Weapons(bullet);
		Add<PCControls>(player);
		Add<PlayerTargetLock>(Trigger("TargetLock", null, player)).m_parent = player;
		// The Instantiate script on PlayerSpawn is given the player prefab as its craft.
		Add<Instantiate>(Make("PlayerSpawn")).craft = player;

		// the way in, the enemies' spawn points and the trigger that wakes the second
		GameObject repair = Sprite("DoorRepair");
		Add<UIProgressBar>(repair);
		Add<DoorRepair>(repair);
		GameObject entry = Trigger("EntryPoint", null, null, V(0, 0, 20));
		Add<EntryPoint>(entry).m_doorRepair = repair;
		gameplay.m_entryPoints = new GameObject[] { entry };
		GameObject spawn1 = Make("SpawnPoint1", null, null, V(0, 0, 40));
		GameObject spawn2 = Make("SpawnPoint2", null, null, V(20, 0, 40));
		Add<TriggerDestEnemySpawnTrigger>(spawn1);
		Add<TriggerDestEnemySpawnTrigger>(spawn2);
		// The second spawn point starts inactive and is listed in the SpawnTrigger's
		// m_gameObjectTriggers.
		spawn2.active = false;
		gameplay.m_spawnPoints = new GameObject[] { spawn1, spawn2 };
		Add<TriggerSourceEnemySpawnTrigger>(Trigger("SpawnTrigger", null, null, V(20, 0, 10))).m_gameObjectTriggers = new GameObject[] { spawn2 };

		// a door with the wall it frees
		GameObject wall = Make("Wall", null, null, V(-10, 0, 5));
		wall.layer = 9;
		Add<Collider>(wall);
		Add<Wall>(wall);
		GameObject door = Make("Door", null, null, V(-10, 0, 0));
		// The door costs 750, and the wall is its only m_collision object.
		Add<Door>(door, c => { c.m_cost = 750; c.m_collision = new GameObject[] { wall }; });
		foreach (string leaf in new string[] { "DoorLeft", "DoorRight" })
			Add<HingeJoint>(Trigger(leaf, "Door", door));

		// a wall gun, locked until bought in the shop
		GameObject gun = Trigger("ShotgunWall", "BuyGun", null, V(-10, 0, -10));
		Add<BuyGun>(gun, c =>
		{
			c.m_cost = 500;
			c.m_costZBucks = 2;
			c.m_costForAmmo = 250;
			c.m_costForAmmoZBucks = 1;
			// 1 is Shotgun's index in the array that Weapons returns.
			c.m_weaponNum = 1;
			c.m_nameOfObject = "Shotgun";
			// The same code as the shop's Shotgun item in Persistent.
			c.m_purchaseCode = "unlockShotgun";
		});
		Add<GunWall>(Sprite("ShotgunOnWall", null, gun));

		// a wall gun sold for cash
		GameObject carbine = Trigger("CarbineWall", "BuyGun", null, V(-5, 0, -10));
		Add<BuyGun>(carbine, c =>
		{
			c.m_cost = 400;
			c.m_costForAmmo = 200;
			// 2 is Carbine's index in Weapons. No purchase code or Z-Bucks price is set for this
			// gun.
			c.m_weaponNum = 2;
			c.m_nameOfObject = "Carbine";
		});
		Add<GunWall>(Sprite("CarbineOnWall", null, carbine));

		// the gun box and the places it moves between, with their lights
		GameObject box = Prefab("GunBox", "GunBox");
		Add<Collider>(box).isTrigger = true;
		Add<Animation>(box);
		GameObject flyAway = Prefab("GunBoxSmoke");
		Particles(flyAway);
		// The box costs 1, and its question mark is a child of the box prefab.
		Add<GunBox>(box, c => { c.m_cost = 1; c.m_questionMark = Make("QuestionMark", null, box); c.m_pfxFlyAway = flyAway; });
		GameObject boxes = Make("GunBoxController", "GunBoxController");
		GunBoxController boxController = Add<GunBoxController>(boxes);
		boxController.m_gunBox = box;
		for (int i = 1; i <= 2; i++)
		{
			// Two positions at z = -10 and -20; the first is also set as the box's very first
			// spawn position.
			GameObject pos = Make("GunBoxPos" + i, null, null, V(10, 0, -10 * i));
			// Each bulb gets its own pair of on and off materials.
			Material on = Mat("BulbOn"), off = Mat("BulbOff");
			GameObject bulb = Sprite("Bulb" + i, null, pos);
			Add<LightBulb>(bulb, c => { c.m_materialOn = on; c.m_materialOff = off; c.m_lightObject = new GameObject[] { bulb }; });
			Add<GunBoxRandomPos>(pos).m_lightBlubs = new GameObject[] { bulb };
			if (i == 1)
				boxController.m_veryFirstSpawnPos = pos;
		}

		// a vending machine of each kind
		foreach (VENDING_MACHINE_STATE kind in Enum.GetValues(typeof(VENDING_MACHINE_STATE)))
		{
			// One machine for each VENDING_MACHINE_STATE value, spaced 4 units along z by its
			// numeric value.
			GameObject machine = Trigger("Vending" + kind, "VendingMachine", null, V(15, 0, (int)kind * 4));
			// Any kind other than CASH, ARMOUR or SPEED gets the repair description.
			string what = kind == VENDING_MACHINE_STATE.CASH ? "$100 cash" : kind == VENDING_MACHINE_STATE.ARMOUR ? "armour" : kind == VENDING_MACHINE_STATE.SPEED ? "a speed boost" : "a quick repair";
			Add<VendingMachine>(machine, c =>
			{
				c.m_type = kind;
				c.m_vendingMachineObj = Animated("VendingBody", machine);
				c.m_descriptionPart1 = "Swap";
				c.m_descriptionPart2 = "Z-Bucks for " + what;
			});
		}

		// the power switch and a trap of each kind
		GameObject power = Trigger("Power", "Power", null, V(-15, 0, 0));
		Animated("ElectricBox", power);
		Add<Power>(power, c => { c.m_descriptionPart1 = "Turn the power on for"; c.m_descriptionPart2 = "Z-Bucks"; });
		Trap(TRAP_TYPE.MASHER, "MasherTrap", "Masher", V(-20, 0, 10));
		Trap(TRAP_TYPE.FLAME_A, "FlameTrap", "Flame Trap", V(-20, 0, 20));
		Trap(TRAP_TYPE.ELECTRICITY_A, "ShockTrap", "Electric Trap", V(-20, 0, 30));
		// Only the turret branch of Trap makes a direct child named Turret, so this lookup works
		// only for TURRET_A. The turret fires the same bullet prefab as the guns.
		Trap(TRAP_TYPE.TURRET_A, "TurretTrap", "Turret", V(-20, 0, 40)).transform.Find("Turret").GetComponent<Turret>().m_projectile = bullet;

		// a flicker zone, its light and sparks
		Add<LightFlickerObject>(Trigger("LightZone", null, null, V(0, 0, 10)));
		GameObject sparks = Prefab("Sparks");
		Particles(sparks);
		Add<PFXPool>(sparks);
		GameObject lamp = Make("CeilingLight", null, null, V(0, 5, 10));
		// The CeilingLamp child carries the Light that LightObject is given, along with the sparks
		// prefab.
		Add<LightObject>(lamp, c => { c.m_light = Make("CeilingLamp", null, lamp); Add<Light>(c.m_light); c.m_pfxSparks = sparks; });
		GameObject lampSparks = Particles(Make("LightSparks", null, null, V(0, 5, 12)));
		Add<PFXPool>(lampSparks);
		Add<LightPFXObject>(lampSparks);

		// effects and props
		GameObject dust = Prefab("Dust");
		Particles(dust);
		Add<PFXPool>(dust);
		Add<PFXController>(Make("PFXController")).m_pfxObject = dust;
		// LIMController is given the decal and dust prefabs.
		Add<LIMController>(Make("LIMController")).m_ObjectsToLoadInMemory = new GameObject[] { decal, dust };
		Add<ObjectStatus>(Trigger("StatusZone", null, null, V(5, 0, 5)));
		GameObject barrel = Make("Barrel", null, null, V(5, 3, 5));
		Add<Collider>(barrel);
		Add<Prop>(barrel);
		// m_notForWeb is set to false here.
		Add<VersionController>(Make("WebOnlySign")).m_notForWeb = false;
		return scripts;
	}

	// A power-up a dead enemy may drop.
	static GameObject PowerUp(string a_name, int a_id)
	{
		GameObject go = Prefab(a_name);
		Sprite(go);
		Add<Collider>(go).isTrigger = true;
		// The ID matches the order in ObjectDropController's m_dropObjects.
		Add<ObjectDropType>(go).m_dropObjectID = a_id;
		return go;
	}

	// The player's weapons by number: guns firing bullets, then the two Drop weapons.
	static GameObject[] Weapons(GameObject a_bullet)
	{
		string[] names = { "Pistol", "Shotgun", "Carbine", "Uzi", "Magnum", "AssaultRifle", "SniperRifle", "Minigun", "Typhoon", "Broomstick", "Crossbow", "Flamethrower" };
		// clips, damage and delays run parallel to names and must each be at least as long, or
		// indexing throws. For example, Pistol has a 12-round clip, 2 damage and a 0.25 delay.
		float[] clips = { 12, 6, 20, 32, 6, 30, 5, 100, 40, 1, 1, 50 };
		float[] damage = { 2, 6, 3, 1.5f, 8, 3, 15, 2, 3, 20, 12, 1 };
		float[] delays = { 0.25f, 0.8f, 0.2f, 0.08f, 0.6f, 0.12f, 1.2f, 0.05f, 0.1f, 1.0f, 1.0f, 0.05f };
		string doubleAmmo = Code<Drop>("m_doubleAmmoItemID");
		// 14 slots: 12 guns at indices 0 to 11, then the mine at 12 and the bomb at 13. Adding a
		// gun means growing this array and moving those two indices.
		GameObject[] guns = new GameObject[14];
		for (int i = 0; i < names.Length; i++)
		{
			int n = i;
			guns[i] = Prefab(names[i]);
			Add<Gun>(guns[i], c =>
			{
				c.m_clipSize = clips[n];
				// Starting ammo is five clips; the Pistol gets 12 × 5 = 60.
				c.m_ammo = clips[n] * 5;
				c.m_damage = damage[n];
				c.m_fireDelay = delays[n];
				c.m_projectile = a_bullet;
				// Every gun gets the code read from Drop, the same one the shop's Double Ammo item
				// uses.
				c.m_doubleAmmoItemID = doubleAmmo;
			});
		}
		guns[12] = DropWeapon("ProximityMine", "Mine");
		guns[13] = DropWeapon("ChemicalBomb", "Bomb");
		return guns;
	}

	// A Drop weapon and the item it places, with the blast that damages the enemies around it.
	static GameObject DropWeapon(string a_name, string a_item)
	{
		GameObject item = Prefab(a_item);
		Add<Collider>(item).isTrigger = true;
		Add<DropItem>(item);
		// A trigger child of the placed item, with KillRadius dealing 40 damage.
		Add<KillRadius>(Trigger(a_item + "Blast", null, item)).m_damage = 40;
		GameObject weapon = Prefab(a_name);
		// Each Drop weapon starts with 3 items and a 0.5 delay.
		Add<Drop>(weapon, c => { c.m_ammo = 3; c.m_fireDelay = 0.5f; c.m_dropItem = item; });
		return weapon;
	}

	// A trap with its switch and the parts its kind needs.
	static GameObject Trap(TRAP_TYPE a_type, string a_name, string a_label, Vector3 a_pos)
	{
		GameObject trap = Trigger(a_name, null, null, a_pos);
		// The switch stands 3 units toward -z from the trap, is tagged TrapSwitch and shows
		// a_label as its object name.
		Add<TrapSwitch>(Trigger("TrapSwitchA", "TrapSwitch", trap, a_pos + V(0, 0, -3)), c => c.m_objectName = a_label);
		Trap t = Add<Trap>(trap);
		t.m_type = a_type;
		if (a_type == TRAP_TYPE.MASHER)
		{
			Animated("MasherA", trap, a_pos + V(-2, 0, 0));
			Animated("MasherB", trap, a_pos + V(2, 0, 0));
		}
		else if (a_type == TRAP_TYPE.FLAME_A)
		{
			Make("flameGout", null, trap, a_pos);
			t.m_pfxObj = Timed("Flames");
		}
		else if (a_type == TRAP_TYPE.ELECTRICITY_A)
		{
			Make("ElectricTrap", null, trap, a_pos);
			t.m_pfxObj = Timed("Sparking");
			t.m_audioActive = Sound("ElectricSound", trap);
			Add<MultiAudio>(t.m_audioActive).m_sounds = new AudioClip[] { new AudioClip() };
		}
		else
		{
			GameObject turret = Animated("Turret", trap, a_pos);
			Add<Turret>(turret, c =>
			{
				// The muzzles sit 0.5 to each side of the turret and 1 above it.
				c.m_fireFromPosLeft = Make("MuzzleLeft", null, turret, a_pos + V(-0.5f, 1, 0));
				c.m_fireFromPosRight = Make("MuzzleRight", null, turret, a_pos + V(0.5f, 1, 0));
			});
		}
		return trap;
	}

	// An effect left to expire once its trap stops.
	static GameObject Timed(string a_name)
	{
		// A particle prefab with PFXTimed, kept in the trap's m_pfxObj.
		GameObject go = Prefab(a_name);
		Particles(go);
		Add<PFXTimed>(go);
		return go;
	}
}
