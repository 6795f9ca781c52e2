// Stand-in for the AMoAd Unity plugin (inline banners and interstitial ads), written from its
// callers: src/ViewBase.cs (banners) and src/HomeViewController.cs (interstitial). Each call prints
// a line; an interstitial load loads at once and stays loaded until Dispose.
using System;
using System.Collections.Generic;

public static class AMoAdUnityPlugin
{
	public enum HorizontalAlign { Center }
	public enum VerticalAlign { Bottom }
	public enum AdjustMode { Responsive }
	public enum RotateTransition { None }
	public enum ClickTransition { None }
	public enum AndroidRotateTransition { None }
	public enum AndroidClickTransition { None }

	static readonly HashSet<string> loaded = new HashSet<string>();

	static void Print(string call, string sid) { Console.WriteLine("AMoAd " + call + " " + sid); }

	/// <summary>
	/// Every argument but sid is ignored in this stub, and each enum above has only one member; the
	/// AMoAd plugin places and sizes the banner by these arguments and offers more alignments.
	/// </summary>
	public static void Register(string sid, HorizontalAlign horizontal, VerticalAlign vertical, AdjustMode adjust,
		RotateTransition rotate, ClickTransition click, string image, int width, int height,
		AndroidRotateTransition androidRotate, AndroidClickTransition androidClick, int timeoutMillis)
	{ Print("Register", sid); }

	public static void Show(string sid) { Print("Show", sid); }
	public static void Hide(string sid) { Print("Hide", sid); }
	public static void Unregister(string sid) { Print("Unregister", sid); }

	public static void RegisterInterstitialAd(string sid, int timeoutMillis) { Print("RegisterInterstitialAd", sid); }
	public static void LoadInterstitialAd(string sid) { loaded.Add(sid); Print("LoadInterstitialAd", sid); }
	public static void SetInterstitialDialogShown(string sid, bool shown) { Print("SetInterstitialDialogShown " + shown, sid); }
	public static void SetInterstitialDisplayClickable(string sid, bool clickable) { Print("SetInterstitialDisplayClickable " + clickable, sid); }
	public static bool IsLoadedInterstitialAd(string sid) { return loaded.Contains(sid); }
	public static void ShowInterstitialAd(string sid) { Print("ShowInterstitialAd", sid); }
	public static void CloseInterstitialAd(string sid) { Print("CloseInterstitialAd", sid); }
	public static void Dispose(string sid) { loaded.Remove(sid); Print("Dispose", sid); }
}
