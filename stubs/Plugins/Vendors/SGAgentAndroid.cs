// Stand-in for the SGAgent analytics SDK's Android binding (SGAgentAndroid). Plain: nothing is sent anywhere.
using System.Collections.Generic;

public class SGAgentAndroid
{
	public static void init(string token, string groupId)
	{
	}

	public static void startSession()
	{
	}

	public static void endSession()
	{
	}

	public static void logEvent(string eventName, Dictionary<string, string> values)
	{
	}
}
