using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the stand-ins keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game for a test as `dotnet run --project example` does, with a PlayerPrefs file of the
/// test's own, and types the host's commands; what they print is returned.
/// </summary>
public static class TestHost
{
	public static string PrefsFile;

	// A new install: fresh engine, stand-ins and PlayerPrefs, default settings, then the host's options.
	public static string Start(params string[] a_options)
	{
		PrefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
		return Restart(a_options);
	}

	// The next run of the same install: everything is new but the PlayerPrefs file.
	public static string Restart(params string[] a_options)
	{
		Engine.Reset();
		StandIns.Reset();
		Application.platform = RuntimePlatform.IPhonePlayer;
		Screen.width = 960;
		Screen.height = 640;
		SystemInfo.deviceModel = "iPhone3,1";
		iPhoneSettings.generation = iPhoneGeneration.iPhone4;
		string[] options = new string[a_options.Length + 2];
		options[0] = "--prefs";
		options[1] = PrefsFile;
		a_options.CopyTo(options, 2);
		return Capture(() => Assert.True(Program.Start(options)));
	}

	// The desktop debug keys, off as the game ships: a test that presses them turns them on first.
	public static void Cheats()
	{
		GameObject.FindWithTag("Player").GetComponent<PCControls>().m_cheatAllWeapons = true;
	}

	// Types each command as a player would and returns what the host printed.
	public static string Type(params string[] a_lines)
	{
		return Capture(() => { foreach (string line in a_lines) Program.Command(line); });
	}

	static string Capture(Action a_action)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			a_action();
		}
		finally
		{
			Console.SetOut(old);
		}
		return output.ToString();
	}
}
