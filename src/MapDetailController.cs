/*
 * Popup that shows one alien's picture, name and description and can share the picture. Its
 * background scales from zero to full size over 0.25 s on opening, and back to zero on close,
 * after which the tween's completion callback destroys it. The creator must call Initialize to
 * fill in the content; MapCellController does this right after instantiating it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Panel
{
	public class MapDetailController : MonoBehaviour
	{
		[SerializeField]
		private Image arien;
		[SerializeField]
		private GameObject question;

		[SerializeField]
		private Text description;
		[SerializeField]
		private Text alienName;
		[SerializeField]
		private GameObject twitterButton;

		[SerializeField]
		private GameObject background;

		private void Awake()
		{
			iTween.Init (background);
			// Starting at zero scale lets Start grow the panel in; otherwise it would appear at
			// full size at once.
			background.transform.localScale = Vector3.zero;
		}

		private void Start()
		{
			iTween.ScaleTo (
				background, iTween.Hash (
					"x", 1, 
					"y", 1, 
					"z", 1, 
					"time", 0.25f
				)
			);
		}

		// 初期化
		public void Initialize(Sprite sprite, string name, string description, bool isShow)
		{
			arien.sprite = sprite;
			alienName.text = name;
			// Blank lines pad the description above and below.
			this.description.text = "\n" + description + "\n";

			// Sharing is offered only for collected aliens, and only when the social manager
			// allows it.
			bool enable = SingletonBase<SocialManager>.Instance.CanShare() && isShow;
			twitterButton.SetActive (enable);

			if (isShow)
			{
				arien.color = Color.white;
				question.SetActive (false);
			}
			else
			{
				arien.color = Color.black;
				question.SetActive (true);
			}

		}

		public void OnClickClose()
		{
			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);

			// oncomplete calls the private Close on this object once the shrink ends, so the popup
			// stays until the animation finishes.
			iTween.ScaleTo (
				background, iTween.Hash (
					"x", 0, 
					"y", 0, 
					"z", 0, 
					"time", 0.25f,
					"oncomplete", "Close",
					"oncompletetarget", gameObject
				)
			);
		}

		private void Close()
		{
			Destroy (this.gameObject);
		}


		public void OnClickTweet()
		{
			string path = Application.persistentDataPath + "/ss.png";

			try
			{	
				// Any failure while encoding the sprite's texture or writing ss.png is logged and
				// the tweet is skipped, with no click sound. HomeViewController deletes this file
				// the next time it starts.
				byte[] bytes = arien.sprite.texture.EncodeToPNG ();
				System.IO.File.WriteAllBytes (path, bytes);
			}
			catch (System.Exception e)
			{
				Debug.Log (e.Message);
				return;
			}

			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);

			SingletonBase<SocialManager>.Instance.Tweet (
				AppSetting.AlienTweet,
				path,
				false
			);
		}
	}
}
