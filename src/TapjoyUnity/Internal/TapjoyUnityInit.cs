/*
 * Component that installs the Android API binding as soon as it wakes.
 */
using UnityEngine;

namespace TapjoyUnity.Internal
{
	public sealed class TapjoyUnityInit : MonoBehaviour {
		void Awake () {
			ApiBindingAndroid.Install();
		}
	}

}
