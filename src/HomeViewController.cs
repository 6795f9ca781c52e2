/*
 * Drives the home screen: on start it deletes saved screenshot files, starts the home music and,
 * only when returning from the in-game scene, loads and shows an interstitial ad in a coroutine.
 * Update runs every frame to enable or gray out the reward-ad and play buttons and to refresh the
 * life count and recovery timer. The play button stays disabled until the coroutine sets
 * isCompleteIS, so the interstitial step finishes or times out before a game can start. Music is
 * stopped when a rewarded ad starts and restarted when it ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Panel
{
	public class HomeViewController : RewardViewBase
	{

		public override ViewType ViewType { get { return ViewType.Home; } }
		public override string SID { get { return "YOUR_AMOAD_REWARD_SID"; } }

		/// <summary>
		/// Static, so a value set before this view loads is still there when Start runs; Start
		/// reads it and resets it, so the final tutorial popup appears once each time it is set.
		/// </summary>
		public static bool IsShowLastTutorial = false;

		[SerializeField]
		private Button adButton;
		[SerializeField]
		private Button playButton;
		[SerializeField]
		private TimeNumberController timeNumber;
		[SerializeField]
		private HeartController heart;

		/// <summary>
		/// Set to true on every exit path of LoadInterstitialAD; until then play stays blocked even
		/// when lives remain.
		/// </summary>
		private bool isCompleteIS;

		protected override void Start()
		{
			base.Start ();
			// ss.png is the file MapDetailController writes before tweeting, so leftover share
			// images are removed each time this view starts.
			DeleteScreenShot ("ss.png");
			DeleteScreenShot ("ssgame.png");

			StartCoroutine (LoadInterstitialAD ());

			SingletonBase<SoundManager>.Instance.Load ("BGM_Home");
			SingletonBase<SoundManager>.Instance.Load ("se_sentaku");
			SingletonBase<SoundManager>.Instance.PlayBGM ("BGM_Home");

			if (IsShowLastTutorial)
			{
				// チュートリアル４表示
				var prefab = Resources.Load ("Prefabs/Popup/Tutorial4");
				Instantiate (prefab, Vector3.zero, Quaternion.identity);

				IsShowLastTutorial = false;
			}


		}

		void Update()
		{
			if (CanShowRewardAD ())
			{
				adButton.enabled = true;
				adButton.image.color = Color.white;
			}
			else
			{
				adButton.enabled = false;
				adButton.image.color = Color.gray;
			}

			// Both conditions are needed: with 2 lives but the interstitial still loading, the
			// button stays gray. A disabled Button component ignores clicks, which is what blocks
			// play.
			if (SingletonBase<AppManager>.Instance.GetLife () > 0 && isCompleteIS)
			{
				playButton.enabled = true;
				playButton.image.color = Color.white;
			}
			else 
			{
				playButton.enabled = false;
				playButton.image.color = Color.gray;
			}


			// 残り時間
			timeNumber.Set (SingletonBase<AppManager>.Instance.GetRecoverySecond ());
			heart.Set (SingletonBase<AppManager>.Instance.GetLife ());
		}

		protected override void OnDestroy()
		{
			base.OnDestroy ();
			DestroyAAIS ();

			// Any SingletonException from reaching the sound manager is ignored, so teardown
			// continues.
			try
			{
				SingletonBase<SoundManager>.Instance.StopBGM ();
				SingletonBase<SoundManager>.Instance.ReleaseAll ();
			}
			catch (SingletonException)
			{
			}
		}


		protected override void AddReward()
		{
			// A watched rewarded ad is worth one recovered life.
			SingletonBase<AppManager>.Instance.RecoveryLife (1);
		}

		protected override void OnEndRewardAD()
		{
			// Restarts the music that OnClickAdButton stopped when the ad began.
			SingletonBase<SoundManager>.Instance.PlayBGM ("BGM_Home");
		}

		private IEnumerator LoadInterstitialAD()
		{

			// インゲームから戻った場合のみ表示する
			if (SingletonBase<AppManager>.Instance.GetAgoScene () != SceneType.InGame)
			{
				this.isCompleteIS = true;
				yield break;
			}


			AMoAdUnityPlugin.RegisterInterstitialAd ("YOUR_AMOAD_INTERSTITIAL_SID", 30000);
			AMoAdUnityPlugin.LoadInterstitialAd ("YOUR_AMOAD_INTERSTITIAL_SID");

			AMoAdUnityPlugin.SetInterstitialDialogShown ("YOUR_AMOAD_INTERSTITIAL_SID", false);
			AMoAdUnityPlugin.SetInterstitialDisplayClickable ("YOUR_AMOAD_INTERSTITIAL_SID", true);

			var start = System.DateTime.Now;

			// Checks once per frame. The timeout compares whole seconds, so 15.9 s truncates to 15
			// and keeps waiting; the coroutine gives up at 16 s and enables play without showing
			// the ad.
			while (!AMoAdUnityPlugin.IsLoadedInterstitialAd ("YOUR_AMOAD_INTERSTITIAL_SID"))
			{
				var current = System.DateTime.Now;
				var span = current - start;

				if ((int)span.TotalSeconds > 15)
				{
					this.isCompleteIS = true;
					yield break;
				}
				yield return null;

			}

			AMoAdUnityPlugin.ShowInterstitialAd ("YOUR_AMOAD_INTERSTITIAL_SID");
			this.isCompleteIS = true;
		}

		private void DestroyAAIS()
		{
			// Cleanup runs only when an ad finished loading; otherwise nothing is closed, disposed
			// or unregistered.
			if (AMoAdUnityPlugin.IsLoadedInterstitialAd ("YOUR_AMOAD_INTERSTITIAL_SID"))
			{
				AMoAdUnityPlugin.CloseInterstitialAd ("YOUR_AMOAD_INTERSTITIAL_SID");
				AMoAdUnityPlugin.Dispose ("YOUR_AMOAD_INTERSTITIAL_SID");
				AMoAdUnityPlugin.Unregister ("YOUR_AMOAD_INTERSTITIAL_SID");
			}
		}


		/// <summary>
		/// プレイボタンクリック
		/// </summary>
		public void OnClickPlay()
		{
			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);
			// A life is spent before the view changes; Update enables this button only while life
			// is above zero.
			SingletonBase<AppManager>.Instance.ConsumeLife (1);
			ChangeView (ViewType.InGame);	
		}


		/// <summary>
		/// マップボタンクリック
		/// </summary>
		public void OnClickMap()
		{
			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);
			ChangeView (ViewType.Map);
		}


		/// <summary>
		/// 設定ボタンクリック
		/// </summary>
		public void OpenSettingPopup()
		{
			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);

			var prefab = Resources.Load ("Prefabs/Popup/Setting");
			Instantiate (prefab, Vector3.zero, Quaternion.identity);
		}


		/// <summary>
		/// 広告ボタンクリック
		/// </summary>
		public void OnClickAdButton()
		{
			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);

			if (PlayRewardAD ()) 
			{
				// Music stops only when PlayRewardAD reports the ad started; OnEndRewardAD resumes
				// it.
				SingletonBase<SoundManager>.Instance.StopBGM ();
			}
		}

		private void DeleteScreenShot(string name)
		{
			try 
			{
				// Missing files are skipped and any exception is swallowed, so Start is never
				// interrupted.
				string savePath = Application.persistentDataPath + "/" + name;

				if (System.IO.File.Exists (savePath)) 
				{
					System.IO.FileInfo file = new System.IO.FileInfo (savePath);
					file.Delete ();
				}
			}
			catch (System.Exception)
			{
			}
		}

	}
}
