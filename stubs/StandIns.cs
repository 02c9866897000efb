// Resets the state the library stand-ins keep between runs (billing, ads, review prompts, Game Center,
// TapJoy, gamepad handlers), for tests; the engine's own Engine.Reset does not touch them.
public static class StandIns
{
	public static void Reset()
	{
		StoreKitBinding.Clear();
		AdBinding.bannerCreated = false;
		AdMobBinding.bannerCreated = false;
		EtceteraBinding.ReviewPrompts.Clear();
		GameCenterBinding.Clear();
		TapJoyBinding.Clear();
		XperiaInput.Clear();
	}
}
