// Stand-in for the AdX install/event tracking SDK (AdXTracking). Plain: nothing is sent anywhere.
public class AdXTracking
{
	public static void reportAppOpen(string clientId, string appleId)
	{
	}

	public static void SendAdXEvent(string clientId, string eventName, string data, string currency)
	{
	}
}
