// Stand-in for the AppLovin Unity plugin (rewarded video ads), written from its caller
// src/RewardViewBase.cs. It answers the listener object, found by name, with
// SendMessage("onAppLovinEventReceived", event): LOADEDREWARDED at once after a load,
// HIDDENREWARDED on the next frame after a show (the ad played to its end).
using System;
using UnityEngine;

public static class AppLovin
{
	static string listener;

	public static void SetSdkKey(string key) { Console.WriteLine("AppLovin SetSdkKey " + key); }
	public static void InitializeSdk() { Console.WriteLine("AppLovin InitializeSdk"); }
	public static void SetUnityAdListener(string objectName) { listener = objectName; Console.WriteLine("AppLovin SetUnityAdListener " + objectName); }

	public static void LoadRewardedInterstitial()
	{
		Console.WriteLine("AppLovin LoadRewardedInterstitial");
		Send("LOADEDREWARDED");
	}

	public static void ShowRewardedInterstitial()
	{
		Console.WriteLine("AppLovin ShowRewardedInterstitial");
		AdsLater.Run(() => Send("HIDDENREWARDED"));
	}

	static void Send(string ev)
	{
		var target = listener == null ? null : GameObject.Find(listener);
		Console.WriteLine("AppLovin " + ev + " -> " + (target == null ? "(no listener)" : listener));
		if (target != null) target.SendMessage("onAppLovinEventReceived", ev);
	}
}
