using System.Linq;
using UnityEngine;
using Xunit;

// The build runs every scene on the stand-ins, and the host starts the game.
public class StartTests
{
	[Fact]
	public void EveryScene_LoadsAndRunsWithoutScriptErrors()
	{
		TestHost.Start();
		foreach (string scene in new string[] { "MainMenu1", "Loading", "LoadingTutorial", "LoadingToMainMenu", "NagScene", "Game", "Tutorial" })
		{
			TestHost.Type("load " + scene, "frames 30");
			Assert.Equal(scene, Application.loadedLevelName);
		}
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void PlayThenLevel1_ReachesGameThroughLoading_AndTheNextRunReadsThePrefs()
	{
		string started = TestHost.Start();
		Assert.Contains("started in MainMenu1", started);
		string typed = TestHost.Type("tap Play", "frames 30", "tap Level1", "frames 400");
		Assert.Contains("scene is now Loading", typed);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.True(GameObject.FindWithTag("Player"));

		TestHost.Restart();
		Assert.Equal("MainMenu1", Application.loadedLevelName);
		// The first run stored the install keys; the second run finds them and is no new install.
		Assert.False(GameObject.FindWithTag("InAppPurchases").GetComponent<InAppPurchases>().IsNewInstall());
	}
}
