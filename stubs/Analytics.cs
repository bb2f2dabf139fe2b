// Stand-ins of the analytics plugins Adjust and GoogleAnalyticsV3: they send nothing and print what they would send.
using System;
using UnityEngine;

public static class Adjust
{
	/// <summary>
	/// Takes the event token string directly, while the Adjust Unity SDK takes an AdjustEvent built
	/// from the token.
	/// </summary>
	public static void trackEvent(string eventToken) => Console.WriteLine("adjust: event " + eventToken);
}

public class AppViewHitBuilder
{
	public string screenName { get; private set; }
	public AppViewHitBuilder SetScreenName(string screenName)
	{
		this.screenName = screenName;
		return this;
	}
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(AppViewHitBuilder builder) => Console.WriteLine("analytics: screen " + builder.screenName);
}
