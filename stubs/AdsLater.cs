// Helper of the ad stand-ins (AdsTapjoy.cs, AdsAppLovin.cs), not a stand-in itself: the real kits
// answer a shown ad from the device on later frames, so the steps run here one frame apart, on an
// object kept across scene loads. (Callers stop the BGM right after a show and restart it when the
// ad ends, so the end must not come within the show call.)
using System;
using System.Collections;
using UnityEngine;

internal sealed class AdsLater : MonoBehaviour
{
	static AdsLater runner;

	internal static void Run(params Action[] steps)
	{
		if (runner == null)
		{
			var go = new GameObject("[Ads]");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<AdsLater>();
		}
		runner.StartCoroutine(Steps(steps));
	}

	static IEnumerator Steps(Action[] steps)
	{
		foreach (var step in steps) { yield return null; step(); }
	}
}
