using System;
using UnityEngine;
using TapjoyUnity.Internal;

namespace TapjoyUnity
{
	/// <summary>
	/// This is a (optional) sample script for the spawn of an TapjoyRuntimeCallbacks instance.
	/// It is an example script that manipulates the Callbacks - such as supplying the Callbacks with the game's Fyber user ID.
	/// Tapjoy uses this UserId for content moderation to thwart click spamming, for content auditing, and for reporting.
	/// </summary>
	public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks {
		
		/// <summary>
		/// This is the method TapjoyUnity calls to provide the Fyber UserId
		/// at the level of the Runtime Callbacks instance, override this method and supply the Fyber UserId.
		/// </summary>
		/// <returns>The fyber user identifier.</returns>
		public override String GetFyberUserId()
		{
			// An empty ID means no Fyber user ID is supplied.
			return string.Empty;
		}

	}

}
