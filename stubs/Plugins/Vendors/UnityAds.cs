// Stand-in for the Unity Ads (Applifier) video ads SDK. Plain: ads are not supported on this machine, so no
// campaign is ever available, no video is shown and the delegates the game sets are never called.
using System;

public class UnityAds
{
	public static UnityAds SharedInstance { get; } = new UnityAds();

	public string gameIdForAndroid = string.Empty;

	public static bool isSupported()
	{
		return false;
	}

	public static void setCampaignsAvailableDelegate(Action action)
	{
	}

	public static void setCampaignsFetchFailedDelegate(Action action)
	{
	}

	public static void setVideoCompletedDelegate(Action<string, bool> action)
	{
	}

	public static void setHideDelegate(Action action)
	{
	}

	public static bool canShow()
	{
		return false;
	}

	public static bool canShowAds()
	{
		return false;
	}

	public static void show(string zoneId)
	{
	}
}
