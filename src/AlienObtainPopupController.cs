/*
 * Shows obtained aliens one at a time as a popup that scales in. On OK the popup scales out, and
 * Close removes the shown entry from the shared list and spawns a fresh popup from the prefab for
 * the next entry, until the list is empty. The share button appears only when sharing is
 * available, and this is checked again when the app resumes. Tapping it writes the alien's texture
 * to a PNG file and passes that file to the tweet call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

namespace Panel
{
	public class AlienObtainPopupController : MonoBehaviour
	{
		List<AlienObtainData> obtainAlien = null;

		[SerializeField]
		Text alienName;

		[SerializeField]
		Image alienImage;

		[SerializeField]
		GameObject background;

		[SerializeField]
		GameObject twitterButton;

		/// <summary>
		/// The list must be non-empty; its first entry is the one displayed, and the same list
		/// object is kept for Close to consume.
		/// </summary>
		public void Initialize( List<AlienObtainData> obtainAlien )
		{
			var data = PanelUtility.GetAlienMData( obtainAlien[ 0 ].type );
			alienName.text = data.name;
			alienImage.sprite = obtainAlien [ 0 ].sprite;

			twitterButton.SetActive( SingletonBase<SocialManager>.Instance.CanShare() );

			this.obtainAlien = obtainAlien;

			background.transform.localScale = Vector3.zero;

			iTween.ScaleTo(
				background,
				iTween.Hash(
					"x", 1, 
					"y", 1,
					"z", 1,
					"time", 0.25f
				)
			);
		}

		public void OnClickOKButton()
		{
			SingletonBase<SoundManager>.Instance.PlaySE( "se_sentaku", 1f );

			iTween.ScaleTo(
				background,
				iTween.Hash(
					"x", 0, 
					"y", 0,
					"z", 0,
					"time", 0.25f,
					"oncomplete", "Close",
					"oncompletetarget", gameObject
				)
			);
		}

		void Close()
		{
			obtainAlien.RemoveAt( 0 );
			if ( obtainAlien.Count > 0 ) {
				var prefab = Resources.Load( "Prefabs/Popup/AlienObtain" );
				var obj = Instantiate( prefab, Vector3.zero, Quaternion.identity ) as GameObject;
				var controller = obj.GetComponent<AlienObtainPopupController>();
				controller.Initialize( obtainAlien );
			}

			Destroy( gameObject );
		}

		public void OnClickTweet()
		{
			var path = Application.persistentDataPath + "/ss.png";
			try {
				// If encoding or writing fails, the message is logged and no tweet is sent.
				byte[] bytes = alienImage.sprite.texture.EncodeToPNG();
				File.WriteAllBytes( path, bytes );
			} catch ( Exception e ) {
				Debug.Log( e.Message );
				return;
			}

			SingletonBase<SoundManager>.Instance.PlaySE( "se_sentaku", 1f );

			SingletonBase<SocialManager>.Instance.Tweet(
				AppSetting.AlienTweet,
				path,
				false
			);
		}

		void OnApplicationPause( bool pauseStatus )
		{
			if( pauseStatus == false ) {
				twitterButton.SetActive( SingletonBase<SocialManager>.Instance.CanShare() );
			}
		}
	}
}
