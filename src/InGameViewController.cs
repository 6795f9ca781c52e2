/*
 * Runs the in-game view. On start it preloads the game's sounds, starts the in-game music and
 * hides the result popup; on destroy it stops the music and releases all sounds. The result
 * buttons go home, share a screenshot, or retry. Retry spends one life, or when none remain it
 * plays a rewarded ad whose reward, through AddReward, opens the retry view. While a screenshot is
 * pending, isTweet makes all three buttons do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Panel
{
	public class InGameViewController : RewardViewBase
	{	
		[SerializeField]
		GameObject resultPopup;

		bool isTweet = false;

		public override ViewType ViewType { get { return ViewType.InGame; } }

		public override string SID { get { return "YOUR_NEND_GAME_REWARD_SPOT_ID"; } }

		protected override void Start()
		{
			base.Start();

			SingletonBase<SoundManager>.Instance.Load( "BGM_inGame" );

			SingletonBase<SoundManager>.Instance.Load( "se_countdown" );
			SingletonBase<SoundManager>.Instance.Load( "se_kaiten" );
			SingletonBase<SoundManager>.Instance.Load( "se_voice_5s" );
			SingletonBase<SoundManager>.Instance.Load( "se_rensa_a" );
			SingletonBase<SoundManager>.Instance.Load( "se_rensa_b" );
			SingletonBase<SoundManager>.Instance.Load( "se_rensa_c" );
			SingletonBase<SoundManager>.Instance.Load( "se_rensa_d" );
			SingletonBase<SoundManager>.Instance.Load( "se_rensa_e" );
			SingletonBase<SoundManager>.Instance.Load( "se_rensa_f" );
			SingletonBase<SoundManager>.Instance.Load( "se_rensa_g" );
			SingletonBase<SoundManager>.Instance.Load( "se_rensa_h" );
			SingletonBase<SoundManager>.Instance.Load( "se_tunagarichu" );
			SingletonBase<SoundManager>.Instance.Load( "se_sentaku" );
			SingletonBase<SoundManager>.Instance.Load( "se_syoumetu" );
			SingletonBase<SoundManager>.Instance.Load( "se_voice_syuryo" );
			SingletonBase<SoundManager>.Instance.Load( "se_uchujin_get" );
			SingletonBase<SoundManager>.Instance.Load( "se_uchujin_spawn" );
			SingletonBase<SoundManager>.Instance.Load( "result_se_koumoku" );
			SingletonBase<SoundManager>.Instance.Load( "result_jingle" );

			SingletonBase<SoundManager>.Instance.PlayBGM( "BGM_inGame" );

			resultPopup.SetActive( false );
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// A SingletonException from either call is swallowed, so destruction does not fail on
			// it.
			try {
				SingletonBase<SoundManager>.Instance.StopBGM();
				SingletonBase<SoundManager>.Instance.ReleaseAll();
			} catch( SingletonException ) {}
		}

		protected override void AddReward()
		{
			ChangeView( ViewType.Retry );
		}

		/// <summary>
		/// Restarts the in-game music after the rewarded ad, because retry stops the music when the
		/// ad starts.
		/// </summary>
		protected override void OnEndRewardAD()
		{
			SingletonBase<SoundManager>.Instance.PlayBGM( "BGM_inGame" );
		}

		public void OnClickOKButton()
		{
			if( isTweet == true ) {
				return;
			}
			SingletonBase<SoundManager>.Instance.PlaySE( "se_sentaku", 1f );
			ChangeView( ViewType.Home );
		}

		public void OnClickTwitterButton()
		{
			if( isTweet == true ) {
				return;
			}
			SingletonBase<SoundManager>.Instance.PlaySE( "se_sentaku", 1f );
			StartCoroutine( TweetIE() );
		}

		IEnumerator TweetIE()
		{
			isTweet = true;
			// The old file is deleted first, so the loop below waits for the new capture to appear
			// before handing its path to the tweet call.
			System.IO.File.Delete( Application.persistentDataPath + "/ssgame.png" );
			Application.CaptureScreenshot( "ssgame.png" );
			var path = Application.persistentDataPath + "/ssgame.png";
			while( System.IO.File.Exists( path ) == false ) {
				yield return null;
			}
			isTweet = false;
			SingletonBase<SocialManager>.Instance.Tweet(
				AppSetting.ScoreTweet,
				path,
				true
			);
		}

		public void OnClickRetryButton()
		{
			if( isTweet == true ) {
				return;
			}
			
			SingletonBase<SoundManager>.Instance.PlaySE( "se_sentaku", 1f );

			int life = SingletonBase<AppManager>.Instance.GetLife();
			// With no lives left the ad is offered instead, and the music stops only when
			// PlayRewardAD returns true.
			if( life <= 0 ) {
				if( PlayRewardAD() ) {
					SingletonBase<SoundManager>.Instance.StopBGM();
				}
			} else {
				// Otherwise one life is spent and the retry view loads.
				SingletonBase<AppManager>.Instance.ConsumeLife( 1 );
				ChangeView( ViewType.Retry );
			}
		}
	}
}
