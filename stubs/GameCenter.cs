// Stands in for the Game Center service that GameCenterController uses: it keeps the achievement
// reports (highest percent per id, as Game Center does) and counts how often the achievements screen
// was asked for.
using System;
using System.Collections.Generic;

public static class GameCenterBinding
{
	public static readonly Dictionary<string, float> Achievements = new Dictionary<string, float>();
	public static int AchievementsShown;

	public static void showAchievements()
	{
		AchievementsShown++;
	}

	public static void reportAchievement(string a_id, float a_percent)
	{
		float old;
		Achievements[a_id] = Achievements.TryGetValue(a_id, out old) ? Math.Max(old, a_percent) : a_percent;
	}

	internal static void Clear()
	{
		Achievements.Clear();
		AchievementsShown = 0;
	}
}
