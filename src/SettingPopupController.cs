/*
 * Settings popup that switches background music and sound effects on and off through the sound
 * manager and opens the credits page or the tutorial popup. Awake shows each setting's current
 * state with the on or off sprite and hides the panel. Start scales the panel in over 0.25 s, and
 * OnClickOK shrinks it before Close destroys it. After each change the icon is set from the
 * manager's flag again, so it always shows the manager's state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Panel
{
	public class SettingPopupController : MonoBehaviour
	{
		[SerializeField]
		private Button bgmButton;
		[SerializeField]
		private Button seButton;
		[SerializeField]
		private Sprite onSprite;
		[SerializeField]
		private Sprite offSprite;

		[SerializeField]
		private GameObject background;

		private void Awake()
		{
			bgmButton.image.sprite = GetSprite (SingletonBase<SoundManager>.Instance.IsBGM);
			seButton.image.sprite = GetSprite (SingletonBase<SoundManager>.Instance.IsSE);

			background.transform.localScale = Vector3.zero;
		}

		void Start()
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

		public void OnClickBGM()
		{
			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);

			// Music is stopped while the flag is still on, and started only after the flag is
			// turned back on. Turning it on always starts the home track, whichever view is open.
			if (SingletonBase<SoundManager>.Instance.IsBGM)
			{
				SingletonBase<SoundManager>.Instance.StopBGM ();
				SingletonBase<SoundManager>.Instance.ChangeBGMFlag ();
			}
			else
			{
				SingletonBase<SoundManager>.Instance.ChangeBGMFlag ();
				SingletonBase<SoundManager>.Instance.PlayBGM ("BGM_Home");

			}

			bgmButton.image.sprite = GetSprite (SingletonBase<SoundManager>.Instance.IsBGM);

		}
		public void OnClickSE()
		{
			// In both branches the click sound plays while IsSE is true: before switching off, and
			// after switching on.
			if (SingletonBase<SoundManager>.Instance.IsSE)
			{
				SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);
				SingletonBase<SoundManager>.Instance.ChangeSEFlag ();
			}
			else
			{
				SingletonBase<SoundManager>.Instance.ChangeSEFlag ();
				SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);
			}
			seButton.image.sprite = GetSprite (SingletonBase<SoundManager>.Instance.IsSE);
		}

		public void OnClickCredit()
		{
			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);

			Application.OpenURL (AppSetting.LicenseURL);
		}

		public void OnClickTutorial()
		{
			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);

			// Opens the tutorial on top of this popup, which stays open underneath.
			var prefab = Resources.Load ("Prefabs/Popup/Tutorial1_4");
			Instantiate (prefab, Vector3.zero, Quaternion.identity);
		}

		public void OnClickOK()
		{
			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);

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

		private Sprite GetSprite(bool isOn)
		{
			if (isOn)
			{
				return this.onSprite;
			}
			else
			{
				return this.offSprite;
			}
		}
	}
}
