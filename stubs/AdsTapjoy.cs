// Stand-in for the Tapjoy Unity kit (rewarded video ads), written from its callers in src/:
// TJPlacement and its static events (src/RewardViewBase.cs), TapjoyRuntimeCallbacks
// (src/TapjoyUnity/TapjoyCallbacksSample.cs), ApiBindingAndroid.Install
// (src/TapjoyUnity/Internal/TapjoyUnityInit.cs).
// A request answers at once: success with content, or a failure when PANEL_TAPJOY_FAIL is set.
// A shown ad plays to its end over the next frames: show, video start, video complete, dismiss.
using System;
using UnityEngine;

namespace TapjoyUnity
{
	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess, OnContentReady, OnContentShow, OnContentDismiss, OnVideoStart, OnVideoComplete;
#pragma warning disable CS0067 // OnVideoError: the stand-in's videos do not fail
		public static event Action<TJPlacement, string> OnRequestFailure, OnVideoError;
#pragma warning restore CS0067

		readonly string name;
		bool content;

		TJPlacement(string name) { this.name = name; }

		public static TJPlacement CreatePlacement(string name)
		{
			Console.WriteLine("Tapjoy CreatePlacement " + name);
			return new TJPlacement(name);
		}

		public string GetName() { return name; }

		public bool IsContentAvailable() { return content; }

		public void RequestContent()
		{
			if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PANEL_TAPJOY_FAIL")))
			{
				content = false;
				Console.WriteLine("Tapjoy RequestContent " + name + " failed");
				OnRequestFailure?.Invoke(this, "No content available (PANEL_TAPJOY_FAIL)");
				return;
			}
			content = true;
			Console.WriteLine("Tapjoy RequestContent " + name + " loaded");
			OnRequestSuccess?.Invoke(this);
			OnContentReady?.Invoke(this);
		}

		public void ShowContent()
		{
			Console.WriteLine("Tapjoy ShowContent " + name);
			content = false;
			AdsLater.Run(
				() => Raise("ContentShow", OnContentShow),
				() => Raise("VideoStart", OnVideoStart),
				() => Raise("VideoComplete", OnVideoComplete),
				() => Raise("ContentDismiss", OnContentDismiss));
		}

		void Raise(string what, Action<TJPlacement> ev)
		{
			Console.WriteLine("Tapjoy " + what + " " + name);
			ev?.Invoke(this);
		}
	}
}

namespace TapjoyUnity.Internal
{
	public class TapjoyRuntimeCallbacks : MonoBehaviour
	{
		public virtual string GetFyberUserId() { return string.Empty; }
	}

	public static class ApiBindingAndroid
	{
		// Install asks the scene's TapjoyRuntimeCallbacks for the user ID, as the kit does.
		public static void Install()
		{
			Console.WriteLine("Tapjoy Install user ID \"" + UnityEngine.Object.FindObjectOfType<TapjoyRuntimeCallbacks>()?.GetFyberUserId() + "\"");
		}
	}
}
