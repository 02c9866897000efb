/*
 * Plays the Game scene end to end: each test starts a fresh install through TestHost, drives it
 * with typed host commands (load, frames, touch/part, tap, finger, key, button) and reads the
 * outcome back from scene objects. The properties and helpers keep no state; each access looks its
 * object up again by tag or name, so it follows whatever run TestHost last started. Time passes
 * only through typed "frames" commands, and at the pace these tests assume 30 frames make one
 * second (315 frames are 10.5 s). Frames polls one frame at a time, and KillWave, BuyTrap,
 * HoldingMines and BreakTheEntry build the common setups. The death test points the default HTTP
 * proxy at a loopback listener so that the statistics post can be read.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Enemies and waves, adverts, power and traps, drop weapons, power-ups, entry repair,
// lighting and effects, played through the host's typed commands.
public class WorldTests
{
	/// <summary>
	/// Looked up on every read rather than cached, because a test may call TestHost.Start again and
	/// build a new scene.
	/// </summary>
	static Gameplay Game { get { return GameObject.FindWithTag("Scripts").GetComponent<Gameplay>(); } }
	static Player Me { get { return GameObject.FindWithTag("Player").GetComponent<Player>(); } }
	static float ZBucks { get { return GameObject.FindWithTag("ConstantObj").GetComponent<ConstantObj>().GetZBucks(); } }

	// Scene objects by name, clones answering to their prefab's name.
	static GameObject[] All(string a_name)
	{
		// Instantiated copies carry the "(Clone)" suffix, so All("BloodDecal") counts both placed
		// objects and spawned copies, though no other suffix.
		return Engine.SceneObjects.Where(o => o.name == a_name || o.name == a_name + "(Clone)").ToArray();
	}

	static AI[] Enemies()
	{
		return GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<AI>()).ToArray();
	}

	static void Frames(int a_count, Func<bool> a_until)
	{
		// The condition is checked before each frame, so an already true condition costs no frame;
		// otherwise it stops on the first frame it holds, or after a_count frames.
		for (int i = 0; i < a_count && !a_until(); i++)
			TestHost.Type("frames 1");
	}

	// The right stick fires the pistol at each enemy in turn until the first wave's six are dead ($10 each).
	static void KillWave()
	{
		// The wave's six kills at $10 each raise cash by 60 above this baseline, which ends the
		// loop.
		int cash = Me.GetCash();
		// Holding the right stick keeps the pistol firing for the whole loop.
		TestHost.Type("finger ThumbRight Begin 800 100");
		// Each frame touches the lock zone with "Zombie" again so that the next living enemy is
		// targeted; 2400 frames (80 s) bounds a run that never kills them all.
		for (int i = 0; i < 2400 && Me.GetCash() < cash + 60; i++)
			TestHost.Type("touch Player/TargetLock Zombie", "frames 1");
		TestHost.Type("finger ThumbRight End 800 100");
	}

	[Fact]
	public void Waves_TheTriggerWakesASpawnPoint_KillsPayAndLeaveDecals_TheNextWaveIsLarger()
	{
		TestHost.Start();
		TestHost.Type("load Game", "frames 70");
		Assert.False(Engine.FindAny("SpawnPoint2").active);
		// Single also proves that only one enemy exists before the trigger wakes the second spawn
		// point.
		Assert.Equal(0f, Assert.Single(Enemies()).transform.position.x);		// from SpawnPoint1
		TestHost.Type("touch Player SpawnTrigger");
		Assert.True(Engine.FindAny("SpawnPoint2").active);

		KillWave();
		Assert.Equal(1, Game.GetWave());
		// 560 is 500 plus the six $10 kills; the trap test reaches 520 from the same 500 with two
		// kills.
		Assert.Equal(560, Me.GetCash());
		Assert.Equal(6, All("BloodDecal").Length);
		// Up to 700 frames (about 23 s) for the intermission to end.
		Frames(700, () => Game.GetWave() == 2);
		Assert.Equal(2, Game.GetWave());
		Assert.False(GameObject.FindWithTag("Scripts").GetComponent<Adverts>().IsAdvertShowing() || AdBinding.bannerCreated);	// the intermission's advert is gone
		Assert.False(GameObject.FindWithTag("AdvertText").renderer.enabled);
		// 600 more frames clear the wave's decals, and the second wave has 9 enemies against the
		// first's 6.
		TestHost.Type("frames 600");
		Assert.Empty(All("BloodDecal"));
		Assert.Equal(9, Enemies().Length);
	}

	[Fact]
	public void Intermission_ShowsTheBannerHouseAdvertAndCountdown_UntilTheNextWaveStarts()
	{
		TestHost.Start();
		TestHost.Type("load Game");
		GameObject text = GameObject.FindWithTag("AdvertText");
		Assert.False(text.renderer.enabled);
		KillWave();
		Adverts adverts = GameObject.FindWithTag("Scripts").GetComponent<Adverts>();
		// At most two frames for the advert to show after the last kill, so the countdown below is
		// checked at a known frame.
		Frames(2, () => adverts.IsAdvertShowing());
		TestHost.Type("frames 31");
		Assert.True(adverts.IsAdvertShowing());
		Assert.True(AdBinding.bannerCreated);
		Assert.True(text.renderer.enabled);
		// 33 frames at most into the intermission, the countdown reads 19.
		Assert.EndsWith("Next wave starting in: 19", text.GetComponent<SpriteText>().Text);
		Assert.Contains(Engine.GuiDrawn, l => l.Contains("PhoneAdvert"));
		Assert.StartsWith("UpsellAd", Engine.FindAny("AdvertUpsell").renderer.material.mainTexture.name);

		// Its remove-adverts button leads to the menu's shop.
		TestHost.Type("tap AdvertPurchase");
		// x = 20 is where the camera stands at the menu's shop; the wait ends once both the scene
		// and the camera have arrived.
		Frames(600, () => Application.loadedLevelName == "MainMenu1" && Camera.main.transform.position.x == 20f);
		Assert.Equal("MainMenu1", Application.loadedLevelName);
		Assert.Equal(20f, Camera.main.transform.position.x);
		Assert.True(Engine.FindAny("UpgradesList").GetComponent<UIControl>().controlIsEnabled);
	}

	[Fact]
	public void WithRemoveAdvertsBought_NoAdvertShowsBetweenWaves()
	{
		TestHost.Start();
		// With paying turned on, PurchaseBtn completes the buy, and the tap sequence buys the
		// first listed item.
		StoreKitBinding.TestSetPaying(true);
		TestHost.Type("frames 10", "tap No", "tap Instructions", "frames 30", "tap BuyZBucks", "frames 30", "tap PurchaseBtn", "frames 10", "load Game");
		Assert.True(GameObject.FindWithTag("ConstantObj").GetComponent<ConstantObj>().m_itemsPurchases[0].GetComponent<ItemObj>().m_isPurchased);	// Remove Adverts
		KillWave();
		Assert.Empty(Enemies());
		// Checked every 30 frames for at most 750 frames, or until the second wave starts.
		for (int i = 0; i < 25 && Game.GetWave() == 1; i++)
		{
			TestHost.Type("frames 30");
			Assert.False(GameObject.FindWithTag("Scripts").GetComponent<Adverts>().IsAdvertShowing());
			Assert.False(AdBinding.bannerCreated);
			Assert.DoesNotContain(new string[] { "AdvertBackground", "AdvertText", "AdvertUpsell", "AdvertPurchase" }, n => Engine.FindAny(n).renderer.enabled);
		}
		Assert.Equal(2, Game.GetWave());
	}

	[Fact]
	public void Power_BoughtWithZBucks_PowersTheTrapSwitchesAndFlickers_ThenABoughtMasherHitsWhatStandsInside()
	{
		TestHost.Start();
		TestHost.Type("load Game", "touch Player MasherTrap/TrapSwitchA", "tap BuyButton", "part Player MasherTrap/TrapSwitchA");
		Trap masher = Engine.FindAny("MasherTrap").GetComponent<Trap>();
		// Without power the switch refuses the purchase and no ZBucks are spent, so the balance
		// stays 15.
		Assert.False(masher.m_trapActive);		// no power: refused
		Assert.Equal(15f, ZBucks);

		TestHost.Type("touch Player Power", "tap BuyButton", "part Player Power");
		// Power costs one ZBuck: 15 → 14.
		Assert.Equal(14f, ZBucks);
		GameObject lamp = Engine.FindAny("CeilingLamp");
		bool wentOff = false;
		for (int i = 0; i < 60; i++)
		{
			TestHost.Type("frames 1");
			wentOff |= !lamp.active;
		}
		Assert.True(wentOff);
		Assert.True(lamp.active);				// the brief flicker is over

		TestHost.Type("touch Player MasherTrap/TrapSwitchA", "tap BuyButton", "part Player MasherTrap/TrapSwitchA");
		// The masher costs three: 14 → 11.
		Assert.Equal(11f, ZBucks);
		Assert.True(masher.m_trapActive);
		TestHost.Type("frames 70", "touch MasherTrap Zombie", "touch MasherTrap Zombie#2", "frames 1");
		// Each of the two inside takes 16 / 2 = 8, so 10 − 8 leaves 2.
		Assert.Equal(new float[] { 2, 2 }, Enemies().Select(e => e.m_health));	// 16 shared by the two inside
		TestHost.Type("frames 30");
		// Within 30 frames both die and pay $10 each: 500 + 20 = 520.
		Assert.Equal(520, Me.GetCash());
		Assert.All(Enemies(), e => Assert.Equal(10f, e.m_health));
	}

	static void BuyTrap(string a_trap)
	{
		// Buys power first, since a trap switch refuses without it; needs a loaded Game scene and
		// at least four ZBucks.
		TestHost.Type("touch Player Power", "tap BuyButton", "part Player Power");
		TestHost.Type("touch Player " + a_trap + "/TrapSwitchA", "tap BuyButton", "part Player " + a_trap + "/TrapSwitchA");
		Assert.True(Engine.FindAny(a_trap).GetComponent<Trap>().m_trapActive);
	}

	[Fact]
	public void TrapDamage_EnemiesShareIt_ThePlayerTakesHisFull10_TheTurretShootsOnlyTheFirstEnemy()
	{
		TestHost.Start();
		TestHost.Type("load Game", "touch MasherTrap Player");
		BuyTrap("MasherTrap");
		// The trap only hits what enters while it is on, so this entry before activation never
		// counts.
		TestHost.Type("part MasherTrap Player");	// in it before it was on, then out: never hit
		TestHost.Type("frames 70", "touch MasherTrap Player", "touch MasherTrap Zombie", "frames 1");
		// The player shares the 16 as one of two inside, so the zombie takes 8 while the player
		// still loses a full 10 (100 → 90).
		Assert.Equal(2f, Enemies()[0].m_health);		// 16 shared with the player
		Assert.Equal(90f, Me.GetHealth());

		// A second fresh install inside the same test, with new PlayerPrefs and scene.
		TestHost.Start();
		TestHost.Type("load Game");
		BuyTrap("TurretTrap");
		TestHost.Type("frames 130", "touch TurretTrap Zombie", "touch TurretTrap Zombie#2");
		AI first = Enemies()[0], second = Enemies()[1];
		TestHost.Type("frames 60");
		// Destroyed objects compare equal to null, so this shows the first enemy was killed while
		// the second kept its full 10.
		Assert.True(first == null);
		Assert.Equal(10f, second.m_health);
	}

	[Fact]
	public void ABoughtTrap_HitsAfterAFullSecond_ThenEverySecond_StopsAfter20s_AndItsSparksExpire()
	{
		TestHost.Start();
		TestHost.Type("load Game");
		BuyTrap("ShockTrap");
		AudioSource sound = Engine.FindAny("ElectricSound").audio;
		Assert.True(sound.isPlaying);
		// 28 frames are under a second, so no hit yet.
		TestHost.Type("touch ShockTrap Player", "frames 28");
		Assert.Equal(100f, Me.GetHealth());
		// 32 frames have passed the one-second mark: first hit, 100 → 90.
		TestHost.Type("frames 4");
		Assert.Equal(90f, Me.GetHealth());
		// 66 frames in, the second hit has landed: 80.
		TestHost.Type("frames 34", "part ShockTrap Player");
		Assert.Equal(80f, Me.GetHealth());
		Assert.Single(All("Sparking"));
		Assert.NotNull(sound.lastOneShot);		// MultiAudio's crackle

		// 28 + 4 + 34 + 540 = 606 frames, just past the 600 frames of the 20 s run, so the trap,
		// its switch and its sound are all off.
		TestHost.Type("frames 540");
		Assert.False(Engine.FindAny("ShockTrap").GetComponent<Trap>().m_trapActive);
		Assert.False(Engine.FindAny("ShockTrap").transform.Find("TrapSwitchA").GetComponent<TrapSwitch>().IsActivated());
		Assert.False(sound.isPlaying);
		Assert.Single(All("Sparking"));			// left to expire
		// The spark effect outlives the trap by under 70 frames.
		TestHost.Type("frames 70");
		Assert.Empty(All("Sparking"));
	}

	static void Fire()
	{
		// One frame held and one released make a single shot, however long the weapon's repeat.
		TestHost.Type("button 0 down", "frames 1", "button 0 up", "frames 1");
	}

	// A level on the desktop, the proximity mines in hand (a debug key).
	static void HoldingMines()
	{
		// The desktop platform enables PCControls; Cheats must run after the scene loads because
		// it looks the player up.
		TestHost.Start("--platform", "WindowsPlayer");
		TestHost.Type("load Game");
		TestHost.Cheats();
		TestHost.Type("key ]", "frames 1");
	}

	[Fact]
	public void AProximityMine_PlacedAtHisFeet_GoesOffWhenAnEnemyEntersIt_SharingItsDamage()
	{
		HoldingMines();
		Fire();
		GameObject mine = All("Mine")[0];
		// Dropped at his feet: the player stands at the origin, one unit up.
		Assert.Equal(new Vector3(0, 1, 0), mine.transform.position);
		Assert.Equal("armed", mine.GetComponent<DropItem>().GetPhase());
		// One mine placed of three leaves 2.
		Assert.Equal(2f, All("ProximityMine")[0].GetComponent<Drop>().GetAmmo());

		// 130 frames let the mine arm; touching its blast zone only records who is inside and sets
		// nothing off.
		TestHost.Type("frames 130", "touch Mine/MineBlast Zombie", "touch Mine/MineBlast Zombie#2", "frames 1");
		Assert.True(mine);
		// Touching the mine's own collider detonates it, and two frames later it is gone.
		TestHost.Type("touch Mine Zombie", "frames 2");
		Assert.False(mine);
		// 40 / 2 = 20 for each, above their 10 health.
		Assert.Empty(Enemies());				// 40 shared by two
		Assert.Equal(520, Me.GetCash());
	}

	[Fact]
	public void TwoMinesOnOneSpot_TheSecondSharesItsBlastOnlyAmongTheLivingInside()
	{
		HoldingMines();
		Fire();
		TestHost.Type("frames 20");
		Fire();
		TestHost.Type("frames 300");
		for (int i = 1; i <= 4; i++)
			TestHost.Type("touch Mine#1/MineBlast Zombie#" + i, "touch Mine#2/MineBlast Zombie#" + i);
		TestHost.Type("touch Mine#2/MineBlast Zombie#5");
		AI last = Enemies()[4];
		// The first mine's 40 / 4 = 10 each exactly kills all four.
		TestHost.Type("touch Mine#1 Zombie", "frames 2");	// 40 shared by four kills them
		Assert.Single(Enemies());
		// The second mine's list still holds five, but only the living one shares the blast and
		// takes all 40.
		TestHost.Type("touch Mine Zombie", "frames 2");		// 40 on the one left alive
		Assert.True(last == null);
	}

	[Fact]
	public void DoubleAmmoChemicalBombs_GoOffAfterTheFuse_ThreeCaughtUnlockTheAchievement_TheLastSwitchesBack()
	{
		TestHost.Start("--platform", "WindowsPlayer");
		// 20 points granted before the menu pays for UpgradeBtn#1, which doubles the bombs' ammo
		// to 6.
		TapJoyBinding.TestGrantTapPoints(20);
		TestHost.Type("frames 460", "tap Instructions", "frames 30", "tap UpgradeBtn#1", "load Game");
		TestHost.Cheats();
		TestHost.Type("key [", "frames 1");
		Drop bombs = All("ChemicalBomb")[0].GetComponent<Drop>();
		Assert.Equal(6f, bombs.GetAmmo());

		// Waited out before throwing so the wave's enemies are present to be caught.
		TestHost.Type("frames 190");
		Fire();
		GameObject bomb = All("Bomb")[0];
		TestHost.Type("touch Bomb/BombBlast Zombie", "touch Bomb/BombBlast Zombie#2", "touch Bomb/BombBlast Zombie#3");
		AI[] caught = Enemies();
		Assert.Equal(3, caught.Length);
		TestHost.Type("frames 80");
		// The fuse runs between 80 and 90 frames after the throw.
		Assert.True(bomb);
		TestHost.Type("frames 10");
		Assert.False(bomb);
		Assert.All(caught, e => Assert.True(e == null));
		Assert.Contains("1143352", GameCenterBinding.Achievements.Keys);

		// Five more throws plus the first use all 6; the last one returns him to gun 0 with 13 as
		// the secondary.
		for (int i = 0; i < 5; i++)
			Fire();
		Assert.Equal(0, Me.GetCurrentGunIndex());
		Assert.Equal(13, Me.GetSecondaryGunIndex());
	}

	static ObjectDropController Drops { get { return GameObject.FindWithTag("ObjectDropController").GetComponent<ObjectDropController>(); } }

	static GameObject[] PowerUps()
	{
		// Only objects carrying ObjectDropType count as pickups, so other objects with these names
		// are left out.
		return All("BulletTime").Concat(All("MaxAmmo")).Concat(All("InstantKill")).Where(o => o.GetComponent<ObjectDropType>()).ToArray();
	}

	[Fact]
	public void ADeadEnemyDropsAPowerUpAtTheSetChance_Unpicked_ItFlashesAndGoesAfter12s()
	{
		TestHost.Start();
		TestHost.Type("load Game");
		// 100 makes every death drop a power-up.
		Drops.m_dropPercentage = 100;
		TestHost.Type("frames 70", "finger ThumbRight Begin 800 100", "touch Player/TargetLock Zombie");
		AI zombie = Enemies()[0];
		Vector3 where = Vector3.zero;
		// The position is recorded while the zombie lives, so it ends as its last place, where the
		// pickup should appear.
		Frames(90, () => { if (zombie) where = zombie.transform.position; return !zombie; });
		TestHost.Type("finger ThumbRight End 800 100");
		GameObject pickup = Assert.Single(PowerUps());
		Assert.Equal(where, pickup.transform.position);

		TestHost.Type("frames 315");				// 10.5 s: flashing
		Color tint = pickup.renderer.material.GetColor("_TintColor");
		// Flashing shows as a full red channel with alpha below one.
		Assert.True(tint.r == 1 && tint.a < 1);
		TestHost.Type("frames 50");
		// 365 frames is about 12.2 s, past the 12 s lifetime.
		Assert.False(pickup);
	}

	[Fact]
	public void PowerUps_NeverTwoOfAKind_NoneBelowTheChance_AndEachAppliesItsEffectWhenTouched()
	{
		TestHost.Start();
		TestHost.Type("load Game", "frames 1");
		// A percentage of −1 is below any roll, so 50 calls drop nothing.
		Drops.m_dropPercentage = -1;
		for (int i = 0; i < 50; i++)
			Drops.DropObject(new Vector3(i, 0, 0));
		Assert.Empty(PowerUps());
		Drops.m_dropPercentage = 100;
		for (int i = 0; i < 50; i++)
			Drops.DropObject(new Vector3(i, 0, 0));
		// 50 calls at 100 still give exactly one of each kind, ids 1, 2 and 3.
		Assert.Equal(new int[] { 1, 2, 3 }, PowerUps().Select(p => p.GetComponent<ObjectDropType>().m_dropObjectID).OrderBy(n => n));

		// bullet time, touched in the frame it dropped: time at 0.4 for its 5 s (12.5 s of play), with its icon
		TestHost.Type("touch Player BulletTime", "frames 1");
		Assert.Equal(0.4f, Time.timeScale);
		Assert.True(Engine.FindAny("BulletTimeIcon").renderer.enabled);
		// 5 s at scale 0.4 take 12.5 s, 375 frames; 380 are past it.
		TestHost.Type("frames 380");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Engine.FindAny("BulletTimeIcon").renderer.enabled);

		// max ammo: the pistol is full again
		TestHost.Type("finger ThumbRight Begin 800 100", "frames 30", "finger ThumbRight End 800 100");
		Assert.False(Me.IsAmmoFull());
		TestHost.Type("touch Player MaxAmmo", "frames 1");
		Assert.True(Me.IsAmmoFull());

		// instant kill: one pistol shot (2) kills for 10 s
		TestHost.Type("touch Player InstantKill", "frames 1");
		Assert.True(Drops.GetInstantKillActive());
		Assert.True(Engine.FindAny("InstantKillIcon").renderer.enabled);
		Assert.Empty(PowerUps());
		TestHost.Type("frames 60", "touch Player/TargetLock Zombie");
		AI zombie = Enemies()[0];
		TestHost.Type("finger ThumbRight Begin 800 100", "frames 1", "finger ThumbRight End 800 100", "frames 30");
		Assert.True(zombie == null);
		TestHost.Type("frames 240", "touch Player/TargetLock Zombie", "finger ThumbRight Begin 800 100", "frames 1", "finger ThumbRight End 800 100", "frames 30");
		Assert.False(Drops.GetInstantKillActive());
		// Instant kill has run out (over 300 frames since pickup), so one pistol shot takes its
		// normal 2: 10 → 8.
		Assert.Equal(8f, Enemies()[0].m_health);
	}

	static EntryPoint Entry { get { return Engine.FindAny("EntryPoint").GetComponent<EntryPoint>(); } }
	static GameObject Bar { get { return Engine.FindAny("DoorRepair"); } }

	// God mode (the desktop cheat key) keeps him alive while the enemies break the way in.
	static void BreakTheEntry()
	{
		TestHost.Start("--platform", "WindowsPlayer");
		TestHost.Type("load Game");
		TestHost.Cheats();
		// God mode keeps him alive for up to 900 frames while the enemies break the entry.
		TestHost.Type("key g");
		Frames(900, () => Entry.IsBroken());
		Assert.True(Entry.IsBroken());
	}

	[Fact]
	public void StandingAtABrokenEntry_ShowsTheRepairBar_GrowingUntilItIsWhole_ThenHides()
	{
		BreakTheEntry();
		TestHost.Type("touch Player EntryPoint", "frames 30");
		Assert.True(Bar.renderer.enabled);
		// Width grows 0.5 per second of standing: 0.5 after 30 frames, 2.5 after 150.
		Assert.Equal(0.5f, Bar.GetComponent<UIProgressBar>().width, 1);
		TestHost.Type("frames 120");
		Assert.Equal(2.5f, Bar.GetComponent<UIProgressBar>().width, 1);
		TestHost.Type("frames 88");
		// Still broken at 238 frames, whole by 243: the repair takes about eight seconds.
		Assert.True(Entry.IsBroken());
		TestHost.Type("frames 5");
		Assert.False(Entry.IsBroken());
		Assert.False(Bar.renderer.enabled);
	}

	[Fact]
	public void Repair_LeavingKeepsTheProgress_TheQuickFixCompletesAtOnce_HisDeathHidesTheBar()
	{
		BreakTheEntry();
		TestHost.Type("touch Player EntryPoint", "frames 60", "part Player EntryPoint");
		Assert.False(Bar.renderer.enabled);
		// Leaving keeps the 60 frames of progress rather than resetting it.
		Assert.Equal(2f, Entry.GetFixTime(), 1);
		TestHost.Type("touch Player VendingQUICK_REPAIR", "tap BuyButton", "part Player VendingQUICK_REPAIR", "frames 30");
		// The quick repair does nothing until he stands at the entry, then completes it in one
		// frame.
		Assert.Equal(2f, Entry.GetFixTime(), 1);
		TestHost.Type("touch Player EntryPoint", "frames 1");
		Assert.False(Entry.IsBroken());
		// 15 − 3 = 12 ZBucks.
		Assert.Equal(12f, ZBucks);

		BreakTheEntry();
		// Without moving him, 450 frames bring the enemies to him before he starts the repair.
		TestHost.Type("frames 450", "touch Player EntryPoint", "frames 30");	// the enemies reach him
		Assert.True(Bar.renderer.enabled);
		// Pressing g again turns god mode off, so the enemies can kill him.
		TestHost.Type("key g");
		Frames(150, () => Me.GetIsDead());
		Assert.True(Me.GetIsDead());
		TestHost.Type("frames 1");
		Assert.False(Bar.renderer.enabled);
	}

	[Fact]
	public void AFlickerZone_FlickersTheLightsAndSparks_UntilHeLeaves_ThenTheyStayOn()
	{
		TestHost.Start();
		// Standing in the zone when the power comes on starts its flicker as well as the power's
		// own.
		TestHost.Type("load Game", "frames 1", "touch Player LightZone", "touch Player Power", "tap BuyButton", "frames 60");
		GameObject lamp = Engine.FindAny("CeilingLamp");
		bool wentOff = false, lampSparked = false, zoneSparked = false;
		for (int i = 0; i < 60; i++)		// the power's brief flicker is over, the zone's goes on
		{
			TestHost.Type("frames 1");
			wentOff |= !lamp.active;
			// Each flag only needs to be seen once in the 60 frames, since a flicker is on and off
			// by turns.
			lampSparked |= All("Sparks")[0].GetComponent<PFXPool>().IsActive();
			zoneSparked |= Engine.FindAny("LightSparks").GetComponent<PFXPool>().IsActive();
		}
		Assert.True(wentOff && lampSparked && zoneSparked);
		TestHost.Type("part Player LightZone");
		// After he leaves, the lamp must stay on in every frame checked.
		for (int i = 0; i < 30; i++)
		{
			TestHost.Type("frames 1");
			Assert.True(lamp.active);
		}
	}

	[Fact]
	public void Effects_PoolParked_MemoryLoadFreed_WebOnlyRemoved_PropAtHeight1_StatusZone_HitsShowAndShrink()
	{
		TestHost.Start();
		TestHost.Type("load Game", "frames 2");
		GameObject[] dust = All("Dust");
		Assert.Equal(20, dust.Length);
		// The pooled dust waits below the level at y = −100 with emission off until it is used.
		Assert.All(dust, d => Assert.True(d.transform.position.y == -100 && !d.particleEmitter.emit));
		Assert.Empty(All("BloodDecal"));
		// Destroyed components compare equal to null, so the component on the LIMController object
		// has been removed.
		Assert.True(Engine.FindAny("LIMController").GetComponent<LIMController>() == null);
		Assert.True(Engine.FindAny("WebOnlySign") == null);
		GameObject barrel = Engine.FindAny("Barrel");
		Assert.Equal(1f, barrel.transform.position.y);
		TestHost.Type("part StatusZone Barrel");
		// Leaving the status zone deactivates the barrel, and entering it again brings it back.
		Assert.False(barrel.active);
		TestHost.Type("touch StatusZone Barrel");
		Assert.True(barrel.active);

		TestHost.Type("frames 70", "touch Player/TargetLock Zombie", "finger ThumbRight Begin 800 100", "frames 1");
		AI zombie = Enemies()[0];
		Assert.Single(All("Bullet"));
		// A single bullet is in flight and the zombie still has 10: damage lands only when the
		// shot arrives.
		Assert.Equal(10f, zombie.m_health);		// the hit is queued until the shot arrives
		Frames(60, () => All("BloodHit").Length > 0);
		TestHost.Type("finger ThumbRight End 800 100");
		GameObject hit = All("BloodHit")[0];
		// The blood effect is parented to the enemy it hit so it follows it.
		Assert.Equal(zombie.transform, hit.transform.parent);
		TestHost.Type("frames 2");
		Assert.True(hit.transform.localScale.x < 1);
		TestHost.Type("frames 4");
		// About six frames after appearing, the shrinking effect is destroyed.
		Assert.False(hit);
	}

	// The post goes through the machine's HTTP proxy: here a listener on this machine, never the named host.
	[Fact]
	public async Task ThePlayersDeath_EndsTheGame_AndPostsTheWaveReachedToTheStatisticsUrl()
	{
		// Port 0 lets the system choose a free port, read back from LocalEndpoint.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// Accepting on a worker thread keeps the game's frames running while the request is
		// awaited.
		Task<string> received = Task.Run(() => ReadRequest(listener));
		IWebProxy oldProxy = HttpClient.DefaultProxy;
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		try
		{
			TestHost.Start();
			TestHost.Type("load Game");
			// Up to 20 × 300 frames (200 s) for the undefended player to die.
			for (int i = 0; i < 20 && !Game.GetGameOver(); i++)
				TestHost.Type("frames 300");
			Assert.True(Me.GetIsDead());
			Assert.True(Game.GetGameOver());
			// WhenAny returns the received task only if the post arrived within 10 seconds.
			Assert.Same(received, await Task.WhenAny(received, Task.Delay(10000)));
			string post = await received;
			Assert.Matches("^POST http://[^/]+/insert-record-player-direction.php ", post);
			Assert.Contains("value0=1&", post);
			Assert.Contains("description=died", post);
		}
		finally
		{
			// Restored in finally, because the default proxy is process-wide and would reach later
			// tests.
			HttpClient.DefaultProxy = oldProxy;
			listener.Stop();
		}
	}

	// One request, answered 200; returns its head and body.
	static string ReadRequest(TcpListener a_listener)
	{
		using (TcpClient client = a_listener.AcceptTcpClient())
		{
			NetworkStream stream = client.GetStream();
			byte[] buffer = new byte[65536];
			string request = "";
			while (true)
			{
				// A read returning 0 means the client closed the connection, which also ends the
				// loop.
				int n = stream.Read(buffer, 0, buffer.Length);
				request += Encoding.ASCII.GetString(buffer, 0, n);
				int head = request.IndexOf("\r\n\r\n");
				System.Text.RegularExpressions.Match length = System.Text.RegularExpressions.Regex.Match(request, "Content-Length: (\\d+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				// Stops once the bytes after the blank line reach Content-Length; a request
				// without that header is read until the client closes.
				if (n == 0 || (head >= 0 && length.Success && request.Length - head - 4 >= int.Parse(length.Groups[1].Value)))
					break;
			}
			// Connection: close and an empty body let the client finish at once.
			byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
			stream.Write(reply, 0, reply.Length);
			return request;
		}
	}
}
