// Stands in for the Etcetera plugin's rate-this-app prompt: askForReview records each request.
using System.Collections.Generic;

public static class EtceteraBinding
{
	// One line per request: title, then message, then URL.
	public static readonly List<string> ReviewPrompts = new List<string>();

	public static void askForReview(int a_launchesUntilPrompt, int a_hoursUntilPrompt, string a_title, string a_message, string a_url)
	{
		ReviewPrompts.Add(a_title + " | " + a_message + " | " + a_url);
	}
}
