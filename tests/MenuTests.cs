/*
 * Drives the main menu through TestHost in the same way as the level tests: start or restart the
 * host, type taps, pad events and frame steps, then read the camera's x, control states, the
 * wallet, owned items and the notice. Start begins as a fresh install, while Restart keeps the
 * PlayerPrefs file, which is what lets a purchase survive a run. EditPref alters that file between
 * runs to stand for a hand edit. The nag campaign is fed from temporary files whose file URLs
 * travel in the --nag option, including a PNG built in code at a chosen size. The billing,
 * achievement and ad bindings record what the menu asked of them, and the tests assert on those
 * records.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// Each main menu job run from the start through typed commands, then the rules they rest on.
public class MenuTests
{
	/// <summary>
	/// The notice shown on the run after a tampered wallet has been reset.
	/// </summary>
	const string BadCopy = "Unauthorised copy was detected resulting in a clean install.";
	/// <summary>
	/// The notice both for answering Yes to the restore prompt and for the Restore button.
	/// </summary>
	const string Retrieving = "Retrieving previous purchases - Authorisation may be needed";
	/// <summary>
	/// The advice given when a device rated low chooses a higher setting.
	/// </summary>
	const string UseLow = "Graphics Recommendation: Set 'LOW' for this device";

	[Fact]
	public void Job01_Navigation_SlidesAndShowsThatSection()
	{
		TestHost.Start();
		// Each section slides the camera 20 along x: Play and the other sections sit at 20, the
		// Z-Bucks shop at 40, and the front page at 0.
		Type("frames 10", "tap Play", "frames 40");
		Assert.Equal(20, CameraX());
		Assert.True(Shown("Level1") && Shown("More") && !Shown("Twitter") && !Shown("Restore"));
		Type("tap Back", "frames 40", "tap Options", "frames 40");
		Assert.True(Shown("GraphicsLow") && Shown("Twitter") && !Shown("Level1"));
		float shownZ = Find("Twitter").transform.position.z;
		Type("tap Back", "frames 40", "tap Credits", "frames 40");
		Assert.True(Find("CreditsText").renderer.enabled && !Shown("Twitter"));
		Assert.True(Find("CreditsText").transform.position.z < shownZ);	// in front of the page, by its MenuPosition
		Type("tap Back", "frames 40", "tap Instructions", "frames 40", "tap BuyZBucks", "frames 40");
		Assert.Equal(40, CameraX());
		Assert.True(Shown("UpgradesList") && Shown("PurchasesList") && Shown("Restore"));
		Type("tap BackMore", "frames 40", "tap Back", "frames 40");
		Assert.Equal(0, CameraX());
		// A finger pressed and lifted on the button works as a tap does, and a mouse click does
		// too.
		Type("finger PlayButton Begin 480 320", "finger PlayButton End 480 320", "frames 40");
		Assert.Equal(20, CameraX());
		Type("tap Back", "frames 40", "clickon PlayButton", "frames 40");	// the mouse
		Assert.Equal(20, CameraX());
	}

	[Fact]
	public void Job02_LevelStart_ThroughTheLoadingScreens()
	{
		TestHost.Start();
		// Ninety frames into loading, the progress bar's width lies between 2.5 and 3.5, and the
		// two upsell slots show different adverts.
		Type("frames 10", "tap Play", "frames 30", "tap Level1", "frames 90");
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.InRange(Find("ProgressBar").GetComponent<UIProgressBar>().width, 2.5f, 3.5f);
		Texture upsell1 = Find("Upsell1").renderer.sharedMaterial.mainTexture;
		Assert.StartsWith("UpsellAd", upsell1.name);
		Assert.NotEqual(upsell1, Find("Upsell2").renderer.sharedMaterial.mainTexture);
		Type("frames 240");
		Assert.Equal("Game", Application.loadedLevelName);
		// The tutorial goes through its own loading scene.
		TestHost.Restart();
		Type("frames 10", "tap Play", "frames 30", "tap Tutorial", "frames 60");
		Assert.Equal("LoadingTutorial", Application.loadedLevelName);
		Type("frames 60");
		Assert.Equal("Tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void Job03_Wallet_KeptUnderTheHash_AHandEditResetsIt()
	{
		TestHost.Start();
		Type("frames 10");
		Assert.Equal(15, ZBucks());
		Type("tap Instructions", "frames 10", "tap UpgradeBtn#3");	// the Shotgun, 10
		TestHost.Restart();
		Type("frames 10");
		// The Shotgun's 10 is taken from 15, and the 5 that is left is still there after a
		// restart.
		Assert.Equal(5, ZBucks());
		Assert.False(Application.QuitRequested);
		// Setting the stored zBucks to "100" breaks the stored hash. The next run asks to quit,
		// puts the wallet back to 15 and forgets the Shotgun. The run after that shows BadCopy.
		EditPref("zBucks", v => "100");
		TestHost.Restart();
		Type("frames 10");
		Assert.True(Application.QuitRequested);
		Assert.Equal(15, ZBucks());
		Assert.False(Owned("Shotgun"));
		TestHost.Restart();
		Type("frames 10");
		Assert.Equal(BadCopy, Notice());
	}

	[Fact]
	public void Job04_UpgradesShop_BuysKeepsAndRefuses()
	{
		TestHost.Start();
		Type("frames 10", "tap Instructions", "frames 10", "tap UpgradeBtn#3");	// the Shotgun, 10
		Assert.Equal(5, ZBucks());
		Assert.Equal("5", Find("ZBucksTotal").GetComponent<SpriteText>().Text);
		Assert.True(Owned("Shotgun"));
		// Refused because the 5 in the wallet is less than the 30 price, so nothing changes.
		Type("tap UpgradeBtn#1");	// Double Ammo, 30
		Assert.Equal("You don't have enough Z-BUCKs for this upgrade", Notice());
		Assert.Equal(5, ZBucks());
		Assert.False(Owned("Double Ammo"));
		TestHost.Restart();
		Type("frames 10");
		Assert.False(Application.QuitRequested);
		Assert.True(Owned("Shotgun"));
		// After the restart, the bought row's button still shows the "Purchased" material.
		Assert.Equal("Purchased", Row("UpgradesList", 2).m_btnUpgrade.renderer.sharedMaterial.name);
	}

	[Fact]
	public void Job05_InAppPurchase_PaidRemovesTheAdverts()
	{
		TestHost.Start();
		// With paying switched on, billing answers a purchase as paid. PurchaseRequests lists each
		// code the menu sent, and here it must be exactly the Remove Adverts code.
		StoreKitBinding.TestSetPaying(true);
		Type("frames 10", "tap Instructions", "frames 10", "tap BuyZBucks", "frames 40", "tap PurchaseBtn");
		Assert.Equal(new[] { Find("Remove Adverts").GetComponent<ItemObj>().m_purchaseCode }, StoreKitBinding.PurchaseRequests);
		Assert.True(Owned("Remove Adverts"));
		TestHost.Restart();
		// The 400 frames carry the player through loading into Game. With the adverts removed, no
		// advert part is drawn and no banner is made.
		Type("frames 10", "tap Play", "frames 30", "tap Level1", "frames 400");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.False(Application.QuitRequested);
		Assert.False(Find("AdvertBackground").renderer.enabled || Find("AdvertText").renderer.enabled || Find("AdvertUpsell").renderer.enabled);
		Assert.False(AdBinding.bannerCreated);
	}

	[Fact]
	public void Job06_RestorePrompt_NoHides_YesAndRestoreRestore()
	{
		TestHost.Start();
		// A fresh install shows the restore prompt. Tapping No hides it without any notice.
		Assert.True(Shown("Yes") && Shown("No") && Find("RestoreText").renderer.enabled);
		Type("frames 10", "tap No");
		Assert.False(Shown("Yes") || Shown("No") || Find("RestoreText").renderer.enabled);
		Assert.Null(Notice());
		TestHost.Start();
		StoreKitBinding.TestSetPaying(true);
		Type("frames 40", "tap Yes");
		Assert.False(Shown("Yes") || Find("RestoreText").renderer.enabled);
		Assert.Equal(Retrieving, Notice());
		Assert.False(Owned("Remove Adverts"));	// billing had nothing to give back
		Type("frames 200", "tap Instructions", "frames 10", "tap Restore");
		Assert.Equal(Retrieving, Notice());
		TestHost.Restart();	// no new install: no prompt
		Assert.False(Shown("Yes") || Find("RestoreText").renderer.enabled);
	}

	[Fact]
	public void Job07_GraphicsOptions_SavedAndAdvised()
	{
		TestHost.Start();	// an iPhone 4, rated low
		Type("frames 10", "tap Options", "frames 10", "tap GraphicsMedium");
		Assert.Equal(UseLow, Notice());
		TestHost.Restart();
		Type("frames 10", "tap Options", "frames 10");
		// After a restart, the Medium choice is still selected, even though the menu advised
		// against it.
		Assert.Equal(new[] { false, true, false }, new[] { "GraphicsLow", "GraphicsMedium", "GraphicsHigh" }.Select(n => Find(n).GetComponent<UIRadioBtn>().Value));
	}

	[Fact]
	public void Job08_LeaderboardsAndGameCenter()
	{
		// Offline, Leaderboards gives a notice and leaves the camera at 0. The achievements button
		// gives a notice and shows nothing.
		TestHost.Start("--offline");
		Type("frames 10", "tap Leaderboards", "frames 40");
		Assert.Equal("Online Leader Boards requires an internet connection", Notice());
		Assert.Equal(0, CameraX());
		Type("tap GameCenter");
		Assert.Equal("Game Center requires an internet connection", Notice());
		Assert.Equal(0, GameCenterBinding.AchievementsShown);
		TestHost.Restart();
		Type("frames 10", "tap Leaderboards", "frames 40");
		Assert.Equal(20, CameraX());
		Assert.True(Find("LeaderboardsPage").renderer.enabled && Shown("HighScores"));
		// Online, the scroll list is empty, and the achievements button shows its screen once.
		Assert.Equal(0, Find("HighScores").GetComponent<UIScrollList>().Count);	// OpenFeintController gives no scores
		Type("tap GameCenter");
		Assert.Equal(1, GameCenterBinding.AchievementsShown);
	}

	[Fact]
	public void Job09_Achievement_PaysOnceAndReports()
	{
		// A chemical bomb that kills three zombies unlocks an achievement.
		TestHost.Start("--platform", "WindowsPlayer");
		// The 530 frames reach the level through loading. Cheats with g give god mode, and "["
		// picks the bomb. The blast trigger then takes three zombies, followed by 91 frames.
		Type("frames 10", "tap Play", "frames 30", "tap Level1", "frames 530");
		TestHost.Cheats();
		Type("key g");
		string[] blast = { "key [", "button 0 down", "frames 2", "button 0 up", "frames 1",
			"touch Bomb#1/BombBlast Zombie#1", "touch Bomb#1/BombBlast Zombie#2", "touch Bomb#1/BombBlast Zombie#3", "frames 91" };
		Type(blast);
		// The achievement pays 2 Z-Bucks: 15 becomes 17. The total label shows 17, pulses with the
		// plus shown, and is scaled away from 1.
		Assert.Equal(new[] { "1143352" }, GameCenterBinding.Achievements.Keys);
		Assert.Equal(17, ZBucks());
		GameObject total = GameObject.FindWithTag("Z-BucksTotal");
		Assert.Equal("17", total.GetComponent<SpriteText>().Text);
		Assert.True(total.GetComponent<Pulse>().m_plusEnabled);
		Assert.NotEqual(1, total.transform.localScale.x);
		float cash = GameObject.FindWithTag("Player").GetComponent<Player>().GetCash();
		Type("frames 120");
		Type(blast);
		// The second blast pays 10 cash for each of its three kills, 30 in all, but adds no
		// achievement and no Z-Bucks.
		Assert.Equal(cash + 30, GameObject.FindWithTag("Player").GetComponent<Player>().GetCash());	// three more killed
		Assert.Single(GameCenterBinding.Achievements);
		Assert.Equal(17, ZBucks());
	}

	[Fact]
	public void Job10_NagScreen_NewCampaignShowsOnce()
	{
		// The tokens alternate key and value: campaign id 7, shown, the image and the app link.
		string[] nag = Nag("nagid^7^nagshow^true^nagimageios^{img}^nagappios^http://app/get");
		TestHost.Start(nag);
		Assert.True(Until(() => Application.loadedLevelName == "NagScene"));
		Type("frames 1");
		// The first GUI call of the nag screen draws its image.
		Assert.StartsWith("DrawTexture", Engine.GuiDrawn[0]);
		Type("click 850 580");	// Get App, bottom right on 960x640
		Assert.Equal(new[] { "http://app/get" }, Application.OpenedUrls);
		Type("click 700 590");	// Close, left of it
		Assert.Equal("MainMenu1", Application.loadedLevelName);
		// The same campaign id on the next run does not show again.
		TestHost.Restart(nag);
		Assert.False(Until(() => Application.loadedLevelName == "NagScene"));
	}

	[Fact]
	public void Job11_Notice_StaysFadesAndKeepsALockedText()
	{
		TestHost.Start();
		Type("frames 10");
		EditPref("zBucks", v => "100");
		TestHost.Restart();
		Type("frames 10");
		TestHost.Restart("--offline");	// the unauthorised-copy notice, locked for its 10 s
		Type("frames 10", "tap Leaderboards");
		Assert.Equal(BadCopy, Notice());
		// With the 10 s lock at 30 frames a second, the notice ends within 300 frames: still shown
		// at frame 290 and gone by 310 after the restart. The background then fades over another
		// 30 frames.
		Type("frames 280");	// the Leaderboards notice's 5 s did not shorten it
		Assert.Equal(BadCopy, Notice());
		Type("frames 20");
		Assert.Null(Notice());
		Assert.True(Find("NotificationBackground").renderer.enabled);	// fading
		Type("frames 30");
		Assert.False(Find("NotificationBackground").renderer.enabled);
		Type("tap Leaderboards");
		Assert.Equal("Online Leader Boards requires an internet connection", Notice());
	}

	[Fact]
	public void Job12_Links_Review_AndTapJoyEvery15s()
	{
		TestHost.Start();
		// Starting the host brings exactly one review prompt.
		Assert.Single(EtceteraBinding.ReviewPrompts);
		// The four link buttons open their URLs in the order they were tapped.
		Type("frames 10", "tap Options", "frames 10", "tap Twitter", "tap Facebook", "tap YouTube", "tap Register");
		Assert.Equal(new[] { "http://twitter.com/examplestudio", "http://www.facebook.com/ExampleGame", "http://www.youtube.com/examplestudio", "http://www.game.example" }, Application.OpenedUrls);
		// Five points are waiting, and claims come every 15 s, which is 450 frames. At 10 + 400 =
		// 410 frames nothing has been claimed. After 40 more frames the 5 points arrive and the
		// wallet goes from 15 to 20. The next 450 frames find nothing new.
		TapJoyBinding.TestGrantTapPoints(5);
		Type("frames 400");	// the last claim was at start
		Assert.Equal(15, ZBucks());
		Type("frames 40");
		Assert.Equal(20, ZBucks());
		Type("frames 450");
		Assert.Equal(20, ZBucks());
	}

	[Fact]
	public void Job13_XperiaPad_ChoosesAndTaps_ShopRowsFollow()
	{
		TestHost.Start();
		// While the pad is closed, Down and Cross do nothing, and the camera stays at 0.
		Type("frames 10", "xperia Down", "xperia Cross", "frames 40");
		Assert.Equal(0, CameraX());
		// Once the pad slides open, Down and Cross pick Instructions, and the camera moves to 20.
		Type("xperia PhoneSlid true", "xperia Down", "xperia Cross", "frames 40");	// Instructions
		Assert.Equal(20, CameraX());
		Assert.True(Shown("UpgradesList"));
		// The shop's buttons, then its rows without the empty one: up from the first wraps to the Shotgun.
		Type("xperia Up", "xperia Cross");
		Assert.True(Owned("Shotgun"));
		Assert.Equal(5, ZBucks());
		// The pad stays open in the level: Cross chooses Level1, Square buys the unlocked shotgun for cash.
		Type("tap Back", "frames 40", "tap Play", "frames 30", "xperia Cross", "frames 420", "touch Player ShotgunWall", "xperia Square", "frames 1");
		Assert.Equal(1, GameObject.FindWithTag("Player").GetComponent<Player>().GetCurrentGunIndex());
		Assert.False(Find("ThumbLeft").renderer.enabled);
	}

	[Fact]
	public void Job14_Ambience_AndAndroidBackKey()
	{
		TestHost.Start("--platform", "Android");
		Light lamp = Find("MenuLamp").GetComponent<Light>();
		Transform walker = Find("Walker").transform;
		// Lamp intensity and the walker's x are sampled over 150 frames, one sample per frame.
		float[] intensities = new float[150];
		float minX = 0, maxX = 0;
		for (int i = 0; i < 150; i++)
		{
			Type("frames 1");
			intensities[i] = lamp.intensity;
			minX = Math.Min(minX, walker.position.x);
			maxX = Math.Max(maxX, walker.position.x);
		}
		// The lamp must reach both of its levels, 0.4 and 0.1, within those frames.
		Assert.Contains(0.4f, intensities);
		Assert.Contains(0.1f, intensities);
		Assert.InRange(minX, -9, -8);	// turned near the first node at -10
		Assert.InRange(maxX, 8, 9);		// and near the second at 10
		// In the level, holding escape leads to LoadingToMainMenu. Releasing it and waiting 330
		// frames returns to MainMenu1. Holding escape on the menu asks to quit.
		Type("tap Play", "frames 30", "tap Level1", "frames 400", "hold escape", "frames 1");
		Assert.Equal("LoadingToMainMenu", Application.loadedLevelName);
		Type("release escape", "frames 330");
		Assert.Equal("MainMenu1", Application.loadedLevelName);
		Assert.False(Application.QuitRequested);
		Type("frames 15", "hold escape", "frames 1");
		Assert.True(Application.QuitRequested);
	}

	// The stored hash covers the owned items and the random number (the Z-Bucks: Job03), not the random
	// digits the encoding pads it with.
	[Theory]
	[InlineData("unlockShotgun", "0", true)]
	[InlineData("randomBoxX2", "1", true)]
	[InlineData("fpsr", "1", true)]
	[InlineData("fps", "hash", true)]
	[InlineData("fps", null, true)]
	[InlineData("fps", "pad", false)]
	public void WalletHash_CoveredEditsReset_PaddingDoesNot(string a_key, string a_edit, bool a_resets)
	{
		TestHost.Start();
		Type("frames 10", "tap Instructions", "frames 10", "tap UpgradeBtn#3");	// the Shotgun: 5 left
		// "pad" flips the eighth character between 0 and 1, so "abcdefg0hi" becomes "abcdefg1hi".
		// "hash" swaps a leading 'a' for 'b' and anything else for 'a'. Any other edit is the new
		// value itself, and null drops the key.
		EditPref(a_key, v => a_edit == "pad" ? v.Substring(0, 7) + (v[7] == '0' ? '1' : '0') + v.Substring(8)
			: a_edit == "hash" ? (v[0] == 'a' ? 'b' : 'a') + v.Substring(1) : a_edit);
		TestHost.Restart();
		Type("frames 10");
		Assert.Equal(a_resets, Application.QuitRequested);
		// A reset run has 15 Z-Bucks and no Shotgun. A run that was not reset keeps 5 and the
		// Shotgun. No edit leaves Lucky Box owned.
		Assert.Equal(a_resets ? 15 : 5, ZBucks());
		Assert.Equal(!a_resets, Owned("Shotgun"));
		Assert.False(Owned("Lucky Box"));
	}

	// An item named "empty" gets the empty row: no name or cost, and a button that stays hidden when the shop shows.
	[Theory]
	[InlineData("UpgradesList", 3)]
	[InlineData("PurchasesList", 1)]
	public void ListBuilders_EmptyRows(string a_list, int a_empty)
	{
		TestHost.Start();
		Type("frames 10", "tap Instructions", "frames 10", "tap BuyZBucks", "frames 40");
		// The index into the list comes from the data. The empty row is an EmptyRow clone with
		// blank name and cost texts.
		ListItemUpgrade empty = Row(a_list, a_empty);
		Assert.Equal("EmptyRow(Clone)", empty.name);
		Assert.Equal("", empty.m_name.GetComponent<SpriteText>().Text + empty.m_cost.GetComponent<SpriteText>().Text);
		Assert.False(Shown(empty.m_btnUpgrade));
		ListItemUpgrade full = Row(a_list, 0);
		Assert.NotEqual("", full.m_cost.GetComponent<SpriteText>().Text);
		Assert.True(Shown(full.m_btnUpgrade));
	}

	// Billing answers unpaid: each tap says why nothing was bought or restored, and nothing is granted.
	[Theory]
	[InlineData(false, "PurchaseBtn", "An internet connect is required for In-App Purchases")]
	[InlineData(true, "PurchaseBtn", "In-App Billing is not supported on your device")]
	[InlineData(false, "Restore", "An internet connect is required to restore In-App Purchases")]
	[InlineData(true, "Restore", "Transaction restore failed")]
	public void Billing_Unpaid_SaysWhy(bool a_online, string a_tap, string a_notice)
	{
		// Offline runs get the connection notices. Online runs get billing's unpaid answers.
		TestHost.Start(a_online ? new string[0] : new[] { "--offline" });
		Type("frames 10", "tap Instructions", "frames 10", "tap BuyZBucks", "frames 40", "tap " + a_tap);
		Assert.Equal(a_notice, Notice());
		Assert.False(Owned("Remove Adverts"));
		Assert.Equal(15, ZBucks());
	}

	// The device's rating gives the first selection and decides whether High is advised against.
	[Theory]
	[InlineData("iPhone4", "960x640", "IPhonePlayer", "iPhone3,1", "low")]
	[InlineData("iPad2Gen", "1024x768", "IPhonePlayer", "iPad2,1", "high")]
	[InlineData("Unknown", "960x640", "Android", "Sony Ericsson R800i", "high")]
	[InlineData("Unknown", "960x640", "Android", "Samsung GT-I9000", "low")]
	public void GraphicsRating_FirstChoiceAndAdvice(string a_generation, string a_screen, string a_platform, string a_device, string a_rating)
	{
		// The device generation, screen, platform and model are passed as options, so the rating
		// is worked out at start.
		TestHost.Start("--generation", a_generation, "--screen", a_screen, "--platform", a_platform, "--device", a_device);
		Type("frames 10", "tap Options", "frames 10");
		// A low device starts on Low, anything else on High, and only a low device is advised
		// against High.
		Assert.True(Find(a_rating == "low" ? "GraphicsLow" : "GraphicsHigh").GetComponent<UIRadioBtn>().Value);
		Type("tap GraphicsHigh");
		Assert.Equal(a_rating == "low" ? UseLow : null, Notice());
	}

	// Tokens alternate key and value; only known keys count, and the iPhone needs its own image and link.
	[Theory]
	[InlineData("junk^nagappios^http://app^nagimageios^{img}^nagshow^TRUE^nagid^2", true)]
	[InlineData("nagid^3^nagshow^false^nagimageios^{img}^nagappios^http://app", false)]
	[InlineData("nagid^4^nagshow^true^nagimageios^{img}", false)]
	[InlineData("nagid^5^nagshow^true^nagimageandroid^{img}^nagappandroid^http://app^nagimageother^{img}^nagappother^http://app", false)]
	[InlineData("nagid^nagshow^true^nagimageios^{img}^nagappios^http://app", false)]	// a key after a key is its value
	[InlineData("<html>nagshow^true^nagimageios^{img}^nagappios^http://app", false)]	// an error page
	[InlineData("nagid^6^nagshow^yes^nagimageios^{img}^nagappios^http://app", false)]	// not a bool
	public void NagData_Keys(string a_data, bool a_shows)
	{
		TestHost.Start(Nag(a_data));
		Assert.Equal(a_shows, Until(() => Application.loadedLevelName == "NagScene"));
	}

	[Theory]
	[InlineData(1024, 600)]
	[InlineData(800, 720)]
	public void NagScreen_OnlyA1024x720ImageShows(int a_width, int a_height)
	{
		// The image is otherwise valid but has the wrong size, so the campaign must not show.
		TestHost.Start(Nag("nagid^8^nagshow^true^nagimageios^{img}^nagappios^http://app", a_width, a_height));
		Assert.False(Until(() => Application.loadedLevelName == "NagScene"));
	}

	[Fact]
	public void NagData_NewerVersionToldFiveTimes()
	{
		// A doa-version of 1.2 is newer than the app and is read even though the campaign is not
		// shown.
		string[] newer = Nag("nagshow^false^doa-version^1.2");
		TestHost.Start(newer);
		for (int run = 1; run <= 6; run++)
		{
			if (run > 1)
				TestHost.Restart(newer);
			// Each run adds one to versionReminderCount. The notice appears on runs 1 to 5 and not
			// on run 6.
			Assert.True(Until(() => PlayerPrefs.GetFloat("versionReminderCount") == run));
			Assert.Equal(run <= 5 ? "A newer version of " + OpenFeintController.m_appName + " is now available!" : null, Notice());
		}
		// A version of 1.1 sets the count back to 0, so the next newer version is announced again.
		TestHost.Restart(Nag("nagshow^false^doa-version^1.1"));
		Assert.True(Until(() => PlayerPrefs.GetFloat("versionReminderCount") == 0));
		TestHost.Restart(newer);
		Assert.True(Until(() => Notice() != null));
	}

	// Types host commands as a player would.
	static string Type(params string[] a_lines) => TestHost.Type(a_lines);

	/// <summary>
	/// FindAny is used so that hidden objects are found as well.
	/// </summary>
	static GameObject Find(string a_name) => Engine.FindAny(a_name);

	// Drawn (when it has a renderer) and taking taps.
	static bool Shown(string a_name) => Shown(Find(a_name));

	/// <summary>
	/// A missing renderer counts as drawn. A UIControl is required, because its controlIsEnabled is
	/// always read.
	/// </summary>
	static bool Shown(GameObject a_go) => (!a_go.renderer || a_go.renderer.enabled) && a_go.GetComponent<UIControl>().controlIsEnabled;

	static float CameraX() => Camera.main.transform.position.x;

	static float ZBucks() => GameObject.FindWithTag("ConstantObj").GetComponent<ConstantObj>().GetZBucks();

	/// <summary>
	/// The named item object's purchased flag.
	/// </summary>
	static bool Owned(string a_item) => Find(a_item).GetComponent<ItemObj>().m_isPurchased;

	/// <summary>
	/// The index counts from 0 in the list's own order.
	/// </summary>
	static ListItemUpgrade Row(string a_list, int a_index) => Find(a_list).GetComponent<UIScrollList>().GetItem(a_index).GetComponent<ListItemUpgrade>();

	// The notice's text while it shows, else null.
	static string Notice()
	{
		NotificationObj note = GameObject.FindWithTag("NotificationObj").GetComponent<NotificationObj>();
		// Returns null whenever the text renderer is off, including while the background is still
		// fading.
		return note.m_text.renderer.enabled ? note.m_text.GetComponent<SpriteText>().Text : null;
	}

	// Hand-edits the PlayerPrefs file between runs: a key's new value, or null to drop it.
	static void EditPref(string a_key, Func<string, string> a_edit)
	{
		// Each line holds tab-separated fields: key, a second field kept as it is, and the value.
		string[] lines = File.ReadAllLines(TestHost.PrefsFile);
		for (int i = 0; i < lines.Length; i++)
		{
			string[] parts = lines[i].Split('\t');
			if (parts[0] == a_key)
			{
				string value = a_edit(parts[2]);
				// A dropped key leaves an empty line in place, so the other lines keep their
				// positions.
				lines[i] = value == null ? "" : parts[0] + "\t" + parts[1] + "\t" + value;
			}
		}
		File.WriteAllLines(TestHost.PrefsFile, lines);
	}

	// Runs frames while a fetch goes on in the background, until a_done or about two seconds pass.
	static bool Until(Func<bool> a_done)
	{
		// At most 100 tries of one frame and 20 ms sleep, so a background fetch gets real time to
		// finish. The result is returned, not asserted, so tests can also assert that something
		// never happens.
		for (int i = 0; i < 100 && !a_done(); i++)
		{
			Type("frames 1");
			Thread.Sleep(20);
		}
		return a_done();
	}

	// The --nag option for campaign data in a temp file, {img} naming a blank PNG of the given size.
	static string[] Nag(string a_data, int a_width = 1024, int a_height = 720)
	{
		// The image is written first so that its file URL can replace {img} in the data.
		string image = TempUrl(Png(a_width, a_height), ".png");
		return new[] { "--nag", TempUrl(Encoding.UTF8.GetBytes(a_data.Replace("{img}", image)), ".txt") };
	}

	static string TempUrl(byte[] a_data, string a_extension)
	{
		// A fresh Guid keeps files from different calls apart. The path comes back as a file URI,
		// the form the --nag option and {img} expect.
		string path = Path.Combine(Path.GetTempPath(), "menu-test-" + Guid.NewGuid().ToString("N") + a_extension);
		File.WriteAllBytes(path, a_data);
		return new Uri(path).AbsoluteUri;
	}

	static byte[] Png(int a_width, int a_height)
	{
		MemoryStream pixels = new MemoryStream();
		// Each row is one filter byte plus three bytes per pixel, all zero. A 1024 by 720 image
		// therefore compresses 3073 × 720 = 2,212,560 bytes. The using block ends the zlib stream,
		// so its output is complete before ToArray reads it.
		using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest))
			z.Write(new byte[(a_width * 3 + 1) * a_height]);
		// Width and height go big-endian, followed by the five fixed header bytes.
		byte[] header = BigEndian((uint)a_width).Concat(BigEndian((uint)a_height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray();
		// The format's fixed signature comes first, then the header, pixel and end chunks in that
		// order.
		return new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }.Concat(Chunk("IHDR", header)).Concat(Chunk("IDAT", pixels.ToArray())).Concat(Chunk("IEND", new byte[0])).ToArray();
	}

	static byte[] Chunk(string a_type, byte[] a_data)
	{
		byte[] body = Encoding.ASCII.GetBytes(a_type).Concat(a_data).ToArray();
		// A bitwise CRC-32 over the chunk type and data. It starts at all ones and is inverted at
		// the end, as the format's chunks require. The length field counts the data only.
		uint crc = 0xffffffff;
		foreach (byte b in body)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++)
				crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xedb88320 : crc >> 1;
		}
		return BigEndian((uint)a_data.Length).Concat(body).Concat(BigEndian(~crc)).ToArray();
	}

	/// <summary>
	/// On a little-endian host, reversing BitConverter's bytes gives big-endian order: 1024 becomes
	/// 00 00 04 00.
	/// </summary>
	static byte[] BigEndian(uint a_value) => BitConverter.GetBytes(a_value).Reverse().ToArray();
}
