// Stand-in for the UniRate app-rating prompt. Plain: there is no store page to rate on this machine, so it never
// asks; it keeps the settings and the event count the game gives it. A prompt shown anyway is declined at once.
using System;

public class UniRate
{
	public enum Error
	{
	}

	public static UniRate Instance { get; } = new UniRate();

	public int daysUntilPrompt;
	public int eventsUntilPrompt;
	public bool promptAtLaunch;
	public int usesUntilPrompt;
	public int eventCount;
	public string applicationName;
	public string applicationVersion;
	public string applicationBundleID;

	public event Action<Error> OnUniRateFaild;
	public event Action OnUserAttemptToRate;
	public event Action OnUserDeclinedToRate;
	public event Action OnUserWantReminderToRate;

	public void LogEvent(bool canPromptForRating)
	{
		eventCount++;
	}

	public bool ShouldPromptForRating()
	{
		return false;
	}

	public void ShowPrompt()
	{
		if (OnUserDeclinedToRate != null)
		{
			OnUserDeclinedToRate();
		}
	}
}
