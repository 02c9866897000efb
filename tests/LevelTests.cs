/*
 * Drives the game level end to end through TestHost. Each test starts the host with optional
 * options and loads a scene by a typed command. It then feeds touches, keys, pad events and frame
 * steps as text commands and reads the resulting scene state back through tags, names and
 * component getters. The static helpers look their objects up again on every read, so each value
 * matches the frame the host has reached and still holds after a "load" command swaps the scene.
 * Values carry across tests as worked numbers: the wallet starts at 15 Z-Bucks and the player at
 * 500 cash and 100 health.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The level's jobs, each run from the start with typed commands, then the rules they rest on.
public class LevelTests
{
	/// <summary>
	/// Found by tag on each read rather than held, so a test can keep using P after typing "load"
	/// for another scene.
	/// </summary>
	static Player P { get { return GameObject.FindWithTag("Player").GetComponent<Player>(); } }
	/// <summary>
	/// Instantiated copies carry a "(Clone)" suffix, so both spellings match. When nothing matches,
	/// the result is null, and tests use that null through Unity's bool conversion to mean "gone".
	/// An example is Assert.False(O("ThumbLeft")) on the PC platform.
	/// </summary>
	static GameObject O(string a_name) { return Engine.SceneObjects.FirstOrDefault(o => o.name == a_name || o.name == a_name + "(Clone)"); }
	static float ZBucks { get { return GameObject.FindWithTag("ConstantObj").GetComponent<ConstantObj>().GetZBucks(); } }
	/// <summary>
	/// Walks only the player's direct children and keeps those that carry a Gun; Where(g =&gt; g)
	/// drops the nulls through Unity's bool conversion. The count is therefore the number of guns
	/// held: two once a third weapon has replaced the secondary.
	/// </summary>
	static Gun[] Guns { get { return P.transform.Cast<Transform>().Select(t => t.GetComponent<Gun>()).Where(g => g).ToArray(); } }
	/// <summary>
	/// The first held gun whose GameObject is active; First throws when no gun is active.
	/// </summary>
	static Gun CurrentGun { get { return Guns.First(g => g.gameObject.active); } }
	/// <summary>
	/// An empty string stands for "nothing announced" whenever the announcement's renderer is off,
	/// so leaving a trigger is checked against "".
	/// </summary>
	static string Announcement { get { GameObject a = O("Announcement"); return a.renderer.enabled ? a.GetComponent<SpriteText>().Text : ""; } }
	/// <summary>
	/// Drawn, and also taking input when the object has a UIControl; an object without one is
	/// judged by its renderer alone.
	/// </summary>
	static bool Shown(string a_name) { GameObject go = O(a_name); return go.renderer.enabled && (!go.GetComponent<UIControl>() || go.GetComponent<UIControl>().controlIsEnabled); }
	/// <summary>
	/// Exact equality with pure opaque red, so any other tint, such as the one 30 frames after a
	/// refusal, reads as not red.
	/// </summary>
	static bool Red(string a_icon) { return O(a_icon).renderer.material.GetColor("_Color").Equals(new Color(1, 0, 0, 1)); }

	/// <summary>
	/// The options reach TestHost.Start before the scene loads, so a platform such as WindowsPlayer
	/// is already chosen when the level comes up.
	/// </summary>
	static void Level(string a_scene, params string[] a_options)
	{
		TestHost.Start(a_options);
		TestHost.Type("load " + a_scene);
	}

	// Runs frame by frame until a_done, at most a_max frames.
	static void Until(System.Func<bool> a_done, int a_max = 3000)
	{
		// The condition is checked before each frame, so one that is already true costs no frames.
		// After a_max frames the Assert fails instead of looping on.
		for (int i = 0; i < a_max && !a_done(); i++)
			TestHost.Type("frames 1");
		Assert.True(a_done());
	}

	[Fact]
	public void Spawn_HandsThePlayerOn_CameraFollowsAndShakesWhenHurt()
	{
		Level("Game");
		GameObject player = GameObject.FindWithTag("Player");
		// Both thumb sticks and Gameplay must refer to the very object tagged Player.
		Assert.Same(player, O("ThumbLeft").GetComponent<ThumbLeft>().m_player);
		Assert.Same(player, O("ThumbRight").GetComponent<ThumbRight>().m_player);
		Assert.Same(player, GameObject.FindWithTag("Scripts").GetComponent<Gameplay>().GetPlayer());
		Transform cam = P.m_camera.transform;
		Assert.Same(Camera.main.transform, cam);

		// A 100-unit upward drag held for 30 frames ends with z at 10 to one decimal, and the
		// camera trails exactly 20 behind on z.
		TestHost.Type("finger ThumbLeft Begin 100 100", "finger ThumbLeft Move 100 200", "frames 30", "finger ThumbLeft End 100 200");
		Assert.Equal(10f, player.transform.position.z, 1);
		Assert.Equal(player.transform.position.z - 20f, cam.position.z, 3);

		// The first enemy's hit shakes the camera sideways; once the hits stop it is centred again.
		Until(() => P.GetHealth() < 100f);
		// The shake offset is 0.5 to one side or the other, checked to three decimals.
		Assert.Equal(0.5f, Mathf.Abs(cam.position.x - player.transform.position.x), 3);
		Until(() => P.GetIsDead());
		// Fifteen frames after death are enough for the camera to settle back onto the player's x.
		TestHost.Type("frames 15");
		Assert.Equal(player.transform.position.x, cam.position.x, 3);
	}

	[Fact]
	public void PcControls_MoveAimFireReloadSwapPauseAndCheats()
	{
		Level("Game", "--platform", "WindowsPlayer");
		// On the PC platform the touch sticks are never created.
		Assert.False(O("ThumbLeft"));
		GameObject remote = new GameObject("RemotePlayer");	// a copy another machine owns reads no input
		remote.AddComponent<NetworkView>().isMine = false;
		remote.AddComponent<PCControls>();
		TestHost.Type("frames 1");
		// A PCControls on a copy that is not owned must get through its first frame without
		// logging an error.
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error"));
		// The Horizontal axis held at 1 for 30 frames moves the player to x 8, with the "right"
		// animation playing.
		TestHost.Type("mouse 480 600", "axis Horizontal 1", "frames 30", "axis Horizontal 0");
		Assert.Equal(8f, P.transform.position.x, 1);
		Assert.True(P.animation.IsPlaying("right"));
		// Moving the cursor alone turns the player toward +x and -z. With no movement input, the
		// animation returns to "idle".
		TestHost.Type("mouse 800 330", "frames 1");
		Assert.True(P.transform.forward.x > 0 && P.transform.forward.z < 0);
		Assert.True(P.animation.IsPlaying("idle"));

		// Ten frames of held fire leave 10 rounds in the clip. Button 1 then reloads over the 31
		// frames to 12 and leaves 58 in reserve, so the two spent rounds came out of the rest.
		TestHost.Type("button 0 down", "frames 10", "button 0 up", "frames 1");
		Assert.Equal(10f, CurrentGun.GetClip());
		TestHost.Type("button 1 down", "frames 1", "button 1 up", "frames 31");
		Assert.Equal(12f, CurrentGun.GetClip());
		Assert.Equal(58f, CurrentGun.GetAmmo());

		// With cheats on, number keys choose a gun by one-based key: "key 3" gives index 2. The q
		// key swaps the current gun with the secondary, so the pistol comes back and the carbine
		// becomes the secondary.
		TestHost.Cheats();
		TestHost.Type("key 3");
		Assert.Equal(2, P.GetCurrentGunIndex());
		TestHost.Type("key q");
		Assert.Equal(0, P.GetCurrentGunIndex());
		Assert.Equal(2, P.GetSecondaryGunIndex());
		// After n and g, health reads 95.5 and god mode is on.
		TestHost.Type("key n", "key g");
		Assert.Equal(95.5f, P.GetHealth());
		Assert.True(P.m_godMode);
		TestHost.Type("key escape");
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void TouchControls_LeftMoves_RightAimsAndFires_DropButtonDrops()
	{
		Level("Game");
		// Fifteen frames of a 100-unit sideways drag move the player 5. That is half of the spawn
		// test's 10 over 30 frames, so the speed per frame is the same.
		TestHost.Type("finger ThumbLeft Begin 100 100", "finger ThumbLeft Move 200 100", "frames 15", "finger ThumbLeft End 200 100");
		Assert.Equal(5f, P.transform.position.x, 1);
		// A downward drag on the right stick aims toward -z and fires while held.
		TestHost.Type("frames 10", "finger ThumbRight Begin 800 100", "finger ThumbRight Move 800 0", "frames 30", "finger ThumbRight End 800 0");
		Assert.Equal(-1f, P.transform.forward.z, 3);
		Assert.Equal(8f, CurrentGun.GetClip());	// a second at the pistol's 0.25 s

		Assert.False(Shown("DropButton"));
		P.SwitchWeapons(12);	// the proximity mine, as the gun box gives it at random
		TestHost.Type("frames 1");
		// The drop button appears only while the mine is the current weapon.
		Assert.True(Shown("DropButton"));
		TestHost.Type("tap DropButton", "frames 1");
		// The dropped mine is found as the DropItem whose phase is "armed", and it lies on the
		// player's x.
		GameObject mine = Engine.SceneObjects.First(o => o.GetComponent<DropItem>() && o.GetComponent<DropItem>().GetPhase() == "armed");
		Assert.Equal(P.transform.position.x, mine.transform.position.x, 3);
		TestHost.Type("tap DropButton", "frames 1", "tap DropButton", "frames 1");
		Assert.Equal(0, P.GetCurrentGunIndex());	// the last one switches back to the pistol
		Assert.False(Shown("DropButton"));
	}

	[Fact]
	public void XperiaPad_HidesSticks_SquareBuysThePromptsOffer_SticksMoveAndFire_StartPauses()
	{
		Level("Game");
		// The player stands at the shotgun wall before the pad slides open. The open pad hides
		// both sticks and the buy button, and the pad text takes over the offer.
		TestHost.Type("frames 30", "touch Player ShotgunWall", "xperia PhoneSlid true", "frames 1");
		Assert.False(Shown("ThumbLeft") || Shown("ThumbRight") || Shown("BuyButton"));
		Assert.Equal("Press SQUARE to Purchase", O("PadText").GetComponent<SpriteText>().Text);
		TestHost.Type("xperia PhoneSlid false", "frames 1");	// closed, the buy button offers it again
		Assert.True(Shown("ThumbLeft") && Shown("BuyButton") && !Shown("PadText"));
		TestHost.Type("xperia PhoneSlid true", "frames 1");
		// Square buys the locked shotgun for 2 Z-Bucks: 15 becomes 13, and gun index 1 becomes
		// current.
		TestHost.Type("xperia Square", "frames 1");
		Assert.Equal(1, P.GetCurrentGunIndex());
		Assert.Equal(13, ZBucks);

		// Left stick (1, 0) for 15 frames moves the player 5 on x, the same as the touch drag. The
		// right stick fires while it is held.
		TestHost.Type("xperia LeftThumbstick 1 0", "xperia RightThumbstick 0 1", "frames 15", "xperia LeftThumbstick 0 0 Ended", "xperia RightThumbstick 0 0 Ended");
		Assert.Equal(5f, P.transform.position.x, 1);
		Assert.Equal(5f, CurrentGun.GetClip());
		TestHost.Type("xperia Start", "frames 1");
		Assert.True(GameObject.FindWithTag("InGameMenu").GetComponent<InGameMenu>().IsPaused());
	}

	/// <summary>
	/// Each row gives the object to stand at, the start of its offer, and whether it is priced in
	/// Z-Bucks. That choice picks the button material and the icon that flashes. The last field
	/// says whether the starting wallet affords the object. The door's 750 is more than the 500
	/// cash, and the masher trap refuses while the power is off.
	/// </summary>
	[Theory]
	[InlineData("DoorLeft", "Open this door for $750", false, false)]
	[InlineData("ShotgunWall", "Shotgun Locked. Instant Purchase = 2 Z-Bucks", true, true)]
	[InlineData("GunBox", "Purchase Random Weapon for 1 Z-Buck", true, true)]
	[InlineData("VendingARMOUR", "Swap 3 Z-Bucks for armour", true, true)]
	[InlineData("MasherTrap/TrapSwitchA", "POWER OFF - Masher needs power", true, false)]
	[InlineData("Power", "Turn the power on for 1 Z-Bucks", true, true)]
	public void BuyPrompt_ShowsTheOffer_EBuysOrFlashesRed_LeavingHides(string a_object, string a_offer, bool a_zBucks, bool a_bought)
	{
		Level("Game");
		TestHost.Type("frames 1", "touch Player " + a_object, "frames 1");
		Assert.StartsWith(a_offer, Announcement);
		Assert.True(Shown("BuyButton"));
		Assert.Equal(a_zBucks ? "BuyWithZBucks" : "BuyWithCash", O("BuyButton").renderer.material.name);

		TestHost.Type("key e");
		// Exactly one of the two sounds plays: the purchase sound for a buy, the refusal sound
		// otherwise.
		Assert.Equal(a_bought, O("PurchasedSound").audio.isPlaying);
		Assert.Equal(!a_bought, O("RefusedSound").audio.isPlaying);
		Assert.Equal(!a_bought, Red(a_zBucks ? "ZBuckIcon" : "CashIcon"));
		// Thirty frames later neither icon is still red.
		TestHost.Type("frames 30");
		Assert.False(Red("ZBuckIcon") || Red("CashIcon"));

		TestHost.Type("part Player " + a_object, "frames 1");
		Assert.Equal("", Announcement);
		Assert.False(Shown("BuyButton"));
	}

	[Fact]
	public void WallGun_LockedForZBucks_RefillsWhileCurrent_UnlockedForCash()
	{
		Level("Game");
		TestHost.Type("frames 30", "touch Player ShotgunWall", "frames 1");
		Assert.Equal(new Color(1, 0, 0, 1), O("ShotgunOnWall").renderer.material.GetColor("_TintColor"));
		// The first purchase costs 2 Z-Bucks. The shotgun (index 1) becomes current and the pistol
		// (index 0) moves to secondary.
		TestHost.Type("key e");
		Assert.Equal(1, P.GetCurrentGunIndex());
		Assert.Equal(0, P.GetSecondaryGunIndex());
		Assert.Equal(13, ZBucks);
		TestHost.Type("key e");	// full: refused
		Assert.Equal(13, ZBucks);
		// One tap on the right stick fires a shot, so the ammo is no longer full. The wall then
		// refills it for 1 Z-Buck: 13 becomes 12.
		TestHost.Type("finger ThumbRight Begin 800 100", "frames 1", "finger ThumbRight End 800 100", "key e");
		Assert.Equal(12, ZBucks);
		Assert.True(P.IsAmmoFull());

		// Unlocked in the shop, it costs cash and the wall is green.
		TestHost.Type("load MainMenu1", "frames 10", "tap Instructions", "frames 10", "tap UpgradeBtn#3", "load Game", "touch Player ShotgunWall", "frames 1");
		Assert.Equal(new Color(0, 1, 0, 1), O("ShotgunOnWall").renderer.material.GetColor("_TintColor"));
		float zBucks = ZBucks;
		TestHost.Type("key e");
		Assert.Equal(1, P.GetCurrentGunIndex());
		Assert.Equal(0, P.GetCash());
		Assert.Equal(zBucks, ZBucks);
	}

	[Fact]
	public void Door_OpensWithEnoughCash_WallGoesAndCashIsSpent()
	{
		Level("Game");
		// The 750 door is refused with 500 cash, and the Wall stays.
		TestHost.Type("touch Player DoorLeft", "key e");
		Assert.Equal(500, P.GetCash());
		Assert.True(O("Wall"));
		// Three cash buys at 100 each take the cash from 500 to 800. The door's 750 then leaves
		// the 50 that is asserted.
		TestHost.Type("part Player DoorLeft", "touch Player VendingCASH", "key e", "key e", "key e", "part Player VendingCASH");
		TestHost.Type("touch Player DoorLeft", "key e", "frames 1");
		Assert.Equal(50, P.GetCash());
		Assert.False(O("Wall"));
		Assert.Equal("", Announcement);

		// A door of a single leaf opens the same way.
		GameObject door = new GameObject("SingleDoor");
		GameObject leaf = new GameObject("SingleLeaf");
		leaf.tag = "Door";
		leaf.AddComponent<Collider>().isTrigger = true;
		leaf.AddComponent<HingeJoint>();
		leaf.transform.parent = door.transform;
		Door single = door.AddComponent<Door>();
		single.m_cost = 50;
		single.m_collision = new GameObject[0];
		// The player leaves DoorLeft first, so "key e" applies to the single leaf. The 50 cash
		// becomes 0 and the door turns inactive.
		TestHost.Type("part Player DoorLeft", "frames 1", "touch Player SingleLeaf", "key e", "frames 1");
		Assert.Equal(0, P.GetCash());
		Assert.False(single.GetActive());
		Assert.Equal("", Announcement);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void GunBox_ZBucksBuyAnotherWeapon_FliesAwayAndReappearsWithItsLights_TutorialTakesCash()
	{
		Level("Game");
		Assert.Equal("BulbOn", O("Bulb1").renderer.material.name);
		// Each purchase costs 1 Z-Buck, so after buy i the wallet holds 15 - i: 14, then 13, then
		// 12. The new weapon differs from both guns held before it, and the old current gun
		// becomes the secondary.
		for (int i = 1; i <= 3; i++)
		{
			int current = P.GetCurrentGunIndex(), secondary = P.GetSecondaryGunIndex();
			GameObject box = O("GunBox");
			TestHost.Type("touch Player GunBox", "key e", "part Player GunBox");
			Assert.NotEqual(current, P.GetCurrentGunIndex());
			Assert.NotEqual(secondary, P.GetCurrentGunIndex());
			Assert.Equal(current, P.GetSecondaryGunIndex());
			Assert.Equal(15 - i, ZBucks);
			TestHost.Type("frames 90");
			// The box the test held has been destroyed after 90 frames, and Unity's bool
			// conversion reads it as false.
			Assert.False(box);
			// The new box stands at one of the places, whose bulb alone is lit.
			Vector3 at = O("GunBox").transform.position;
			foreach (string pos in new string[] { "GunBoxPos1", "GunBoxPos2" })
				Assert.Equal(O(pos).transform.position == at ? "BulbOn" : "BulbOff", O(pos).transform.GetChild(0).renderer.material.name);
		}

		// In the Tutorial the gun box charges cash instead. The Z-Bucks stay at the 12 left by the
		// loop, and the cash reads 300.
		TestHost.Type("load Tutorial", "touch Player GunBox", "key e");
		Assert.NotEqual(0, P.GetCurrentGunIndex());
		Assert.Equal(300, P.GetCash());
		Assert.Equal(12, ZBucks);
	}

	[Fact]
	public void VendingMachines_CashArmourQuickRepairAndSpeedForZBucks()
	{
		Level("Game");
		foreach (string kind in new string[] { "CASH", "ARMOUR", "QUICK_REPAIR", "SPEED" })
		{
			// Each machine's first child plays "open" when the player arrives and "close" when the
			// player leaves.
			TestHost.Type("touch Player Vending" + kind, "frames 1");
			Assert.True(O("Vending" + kind).transform.GetChild(0).animation.IsPlaying("open"));
			TestHost.Type("key e", "part Player Vending" + kind);
			Assert.True(O("Vending" + kind).transform.GetChild(0).animation.IsPlaying("close"));
		}
		// The wallet goes from 15 to 3 across the four buys. The cash machine adds 100 to the 500.
		Assert.Equal(3, ZBucks);
		Assert.Equal(600, P.GetCash());
		Assert.True(P.GetQuickFixOnceOff());
		Assert.Equal(15f, P.m_speedMax);
		P.TakeDamage(10f);	// an enemy's hit goes to the armour
		Assert.Equal(100f, P.GetHealth());
	}

	[Fact]
	public void Pause_EscapeShowsResume_TutorialScreenPausesUntilClosed()
	{
		Level("Game", "--platform", "WindowsPlayer");
		// While paused, the Horizontal axis held for 10 frames leaves the player at x 0, and a
		// drawn GUI label contains "Resume".
		TestHost.Type("key escape", "axis Horizontal 1", "frames 10");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, P.transform.position.x);
		Assert.Contains(Engine.GuiDrawn, l => l.Contains("Resume"));
		// A click at (480, 320) resumes: the time scale returns to 1 and the queued axis input
		// moves the player.
		TestHost.Type("click 480 320", "frames 10");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(P.transform.position.x > 0f);
		TestHost.Type("tap Pause", "frames 1");	// the touch HUD's pause button
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains(Engine.GuiDrawn, l => l.Contains("Resume"));
		TestHost.Type("click 480 320");

		// Entering a tutorial trigger pauses the game. The intro's four screens need four Next
		// taps to close, and then time runs again.
		TestHost.Type("load Tutorial", "touch Player Tutorial_intro", "frames 1");
		InGameMenu menu = GameObject.FindWithTag("InGameMenu").GetComponent<InGameMenu>();
		Assert.True(menu.IsPaused());
		Assert.Equal(0f, Time.timeScale);
		TestHost.Type("tap Next", "tap Next", "tap Next", "tap Next", "frames 1");
		Assert.False(menu.IsPaused());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void GameOver_TheMenuOffersMainMenuAlone_ItLeadsBackToTheMenu()
	{
		Level("Game");
		Assert.Equal("15", O("ZBucksTotal").GetComponent<SpriteText>().Text);	// the level's label from the start
		// The level's enemies kill the idle player within Until's default 3000 frames.
		Until(() => P.GetIsDead());
		TestHost.Type("frames 1");
		Assert.Contains(Engine.GuiDrawn, l => l.Contains("Main Menu"));
		Assert.DoesNotContain(Engine.GuiDrawn, l => l.Contains("Resume"));
		// The click at (480, 420) picks Main Menu. The 330 frames cover the way back to MainMenu1.
		TestHost.Type("click 480 420", "frames 330");
		Assert.Equal("MainMenu1", Application.loadedLevelName);
	}

	[Fact]
	public void Tutorial_TopicsOpenOnce_NextSteps_FinishAfter17Screens_MoveOnAfter300s()
	{
		Level("Tutorial", "--platform", "WindowsPlayer");
		TestHost.Cheats();
		TestHost.Type("key g", "frames 5");
		Vector3 scale = O("TutorialArrow").transform.localScale;
		TestHost.Type("frames 5");
		Assert.NotEqual(scale, O("TutorialArrow").transform.localScale);	// the indicator pulses

		string[] topics = { "intro", "weapon", "entry", "door", "shotgun", "random" };
		// Screens per topic, in the order the topics are entered. They add up to 4 + 4 + 3 + 3 + 2
		// + 1 = 17, the finish screen's number.
		int[] nexts = { 4, 4, 3, 3, 2, 1 };
		for (int t = 0; t < topics.Length; t++)
		{
			TestHost.Type("touch Player Tutorial_" + topics[t], "frames 1");
			Assert.True(O("TutorialImage").renderer.enabled);
			for (int i = 0; i < nexts[t]; i++)
				TestHost.Type("tap Next", "frames 1");
			// Once its screens are done, the topic's trigger is gone, and the host's reply to
			// touching it says no object has that name.
			Assert.Contains("no object named", TestHost.Type("touch Player Tutorial_" + topics[t]));
		}
		Assert.False(O("TutorialArrow"));
		Assert.Equal("TutorialImage17", O("TutorialImage").renderer.material.mainTexture.name);	// the finish screen
		GameObject.FindWithTag("Scripts").GetComponent<TutorialController>().TutorialStatus("intro");	// seen already: refused, the finish screen stays current
		TestHost.Type("clickon Clear", "frames 1");	// the clear button closes it as Next does
		Assert.False(O("TutorialImage").renderer.enabled);
		// From 8990 frames after the clear until 20 frames later, the screen switches to
		// TutorialImage23. At the 30 frames a second implied by the menu notice's 10 s in 300
		// frames, 300 s is 9000 frames, which lies between the two checks.
		TestHost.Type("frames 8990");
		Assert.False(O("TutorialImage").renderer.enabled);
		TestHost.Type("frames 20");
		Assert.Equal("TutorialImage23", O("TutorialImage").renderer.material.mainTexture.name);
		Assert.True(O("TutorialImage").renderer.enabled);
	}

	// ---- the rules the jobs rest on ----

	[Fact]
	public void WeaponSwitching_CurrentRefills_SecondarySwaps_OtherReplacesTheSecondary()
	{
		Level("Game", "--platform", "WindowsPlayer");
		TestHost.Cheats();
		TestHost.Type("key q");	// nothing to swap with
		Assert.Equal(0, P.GetCurrentGunIndex());
		Assert.Equal(-1, P.GetSecondaryGunIndex());
		// Keys 3 then 1 give the pistol as current and the carbine (index 2) as the secondary.
		TestHost.Type("key 3", "key 1");
		Assert.Equal(0, P.GetCurrentGunIndex());
		Assert.Equal(2, P.GetSecondaryGunIndex());
		// A third weapon replaces the secondary, not the current gun: the Uzi becomes current, the
		// pistol becomes secondary, and the carbine is no longer held.
		TestHost.Type("key 4");
		Assert.Equal(3, P.GetCurrentGunIndex());
		Assert.Equal(0, P.GetSecondaryGunIndex());
		Assert.Equal(2, Guns.Length);	// the carbine is gone
		Assert.Equal("Uzi 32/160", O("WeaponStats").GetComponent<SpriteText>().Text);
	}

	[Fact]
	public void Ammo_AShotEndsFull_ReloadTakesFromTheRest_EmptySecondaryComesBackFull()
	{
		Level("Game", "--platform", "WindowsPlayer");
		Assert.True(P.IsAmmoFull());
		TestHost.Cheats();
		TestHost.Type("button 0 down", "frames 1", "button 0 up", "frames 1");
		Assert.False(P.IsAmmoFull());
		TestHost.Type("key 1");	// the current one again: refilled
		Assert.True(P.IsAmmoFull());

		TestHost.Type("key 0", "button 0 down");	// the broomstick: 1 a clip, 5 in all
		Until(() => CurrentGun.GetAmmo() == 0f);
		TestHost.Type("button 0 up", "frames 40");
		Assert.Equal(0f, CurrentGun.GetClip());
		// Keys 1 to 9 choose indices 0 to 8 and key 0 chooses 9. After switching away, the emptied
		// broomstick is the secondary with no ammo. Choosing it again brings it back full.
		TestHost.Type("key 1");
		Assert.True(P.IsOutOfAmmoSecondaryGun());
		TestHost.Type("key 0");
		Assert.Equal(9, P.GetCurrentGunIndex());
		Assert.True(P.IsAmmoFull());

		// The wall of an empty secondary sells it ammo, at the ammo price it offers.
		TestHost.Type("key g", "key 2", "button 0 down");
		Until(() => CurrentGun.GetAmmo() == 0f);
		TestHost.Type("button 0 up", "key q", "touch Player ShotgunWall", "frames 1");
		Assert.StartsWith("Shotgun Locked. Instant Purchase = 1 Z-Bucks", Announcement);
		TestHost.Type("key e");
		Assert.Equal(14f, ZBucks);
		Assert.Equal(1, P.GetCurrentGunIndex());
		Assert.True(P.IsAmmoFull());
	}

	[Fact]
	public void TargetLock_AnEnemyGoneBehindAWallIsNoLongerTheTarget()
	{
		Level("Game", "--platform", "WindowsPlayer");
		// After 70 frames the zombie enters the player's TargetLock trigger, so it becomes the
		// locked target.
		TestHost.Type("frames 70", "touch Player/TargetLock Zombie", "frames 1");
		AI zombie = GameObject.FindWithTag("Enemy").GetComponent<AI>();
		zombie.transform.position = new Vector3(-20, 0, 10);	// the wall at (-10, 0, 5) stands between
		TestHost.Type("frames 1", "button 0 down", "frames 1", "button 0 up", "frames 30");
		// After the shot, the zombie's health still reads 10.
		Assert.Equal(10f, zombie.m_health);
	}

	/// <summary>
	/// The rows give armour bought, god mode on, the hits in order, and the health expected from
	/// 100. Without armour, 30 leaves 70. Armour takes all of a 30 hit. With hits of 60 and 10, the
	/// armour takes 50 of the 60, 10 gets through, and the second hit takes another 10, leaving 80.
	/// </summary>
	[Theory]
	[InlineData(false, false, "30", 70f)]
	[InlineData(true, false, "30", 100f)]
	[InlineData(true, false, "60 10", 80f)]	// the armour takes 50, then it is gone
	[InlineData(false, true, "30", 100f)]
	public void Damage_ArmourFirstWhileItLasts_GodModeTakesNone(bool a_armour, bool a_godMode, string a_hits, float a_health)
	{
		Level("Game", "--platform", "WindowsPlayer");
		if (a_armour)
			TestHost.Type("touch Player VendingARMOUR", "key e");
		if (a_godMode)
		{
			TestHost.Cheats();
			TestHost.Type("key g");
		}
		foreach (string hit in a_hits.Split(' '))
			P.TakeDamage(float.Parse(hit));
		Assert.Equal(a_health, P.GetHealth());
	}

	[Theory]
	[InlineData("DoorLeft", false, "CashIcon")]
	[InlineData("ShotgunWall", true, "ZBuckIcon")]
	[InlineData("GunBox", true, "ZBuckIcon")]
	[InlineData("VendingCASH", true, "ZBuckIcon")]
	[InlineData("Power", true, "ZBuckIcon")]
	public void Refusals_TooLittleCashOrZBucks_SpendNothing(string a_object, bool a_spendZBucks, string a_icon)
	{
		Level("Game");
		if (a_spendZBucks)
			TestHost.Type("touch Player VendingSPEED", "key e", "key e", "key e", "key e", "key e", "part Player VendingSPEED");
		float zBucks = ZBucks;
		int gun = P.GetCurrentGunIndex();
		TestHost.Type("touch Player " + a_object, "key e");
		Assert.Equal(zBucks, ZBucks);
		Assert.Equal(500, P.GetCash());
		Assert.Equal(gun, P.GetCurrentGunIndex());
		// A refusal spends nothing and keeps the current gun, but the matching icon turns red and
		// the refusal sound plays.
		Assert.True(Red(a_icon));
		Assert.True(O("RefusedSound").audio.isPlaying);
	}
}
