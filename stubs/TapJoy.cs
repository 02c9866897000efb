// Stands in for the TapJoy offer-wall service that TapJoyController uses: a balance of earned points
// that is 0 unless a test grants some (TestGrantTapPoints); the game spends what it claims.
public static class TapJoyBinding
{
	static int s_points;

	public static int GetTapPoints()
	{
		return s_points;
	}

	public static void SpendTapPoints(int a_points)
	{
		s_points -= a_points;
	}

	// Test hook: the player earned points on the offer wall.
	public static void TestGrantTapPoints(int a_points)
	{
		s_points += a_points;
	}

	internal static void Clear()
	{
		s_points = 0;
	}
}
