/*
 * Runs a rewarded video ad for a view, trying Tapjoy first and loading AppLovin when the Tapjoy
 * request fails or comes back without content. tjState and alState track each network.
 * CanShowRewardAD reports whether either is Loaded, and PlayRewardAD shows Tapjoy in preference.
 * Completion paths call the subclass's AddReward and OnEndRewardAD. Dismissal paths call DestroyTJ
 * then LoadRewardAD to reset both states and request again, and each step appends an entry to
 * adLog.
 */
using UnityEngine;
using System.Collections.Generic;
using TapjoyUnity;

namespace Panel
{
	/// <summary>
	/// 報酬業務を扱うビュー
	/// </summary>
	public abstract class RewardViewBase : ViewBase
	{
		#region Enum

		/// <summary>
		/// 広告の状態を表します。
		/// </summary>
		protected enum ADState
		{
			/// <summary>
			/// LoadTJ and LoadAL only proceed from None, so this state doubles as their guard.
			/// </summary>
			None,
			Loading,
			Loaded,
			Failed,
		}

		#endregion

		#region Field

		/// <summary>
		/// Tapjoy ADの状態を表します。
		/// </summary>
		protected ADState tjState = ADState.None;

		/// <summary>
		/// Applovin ADの状態を表します。
		/// </summary>
		protected ADState alState = ADState.None;

		/// <summary>
		/// Tapjoyのプレースメント
		/// </summary>
		protected TJPlacement placement;

		/// <summary>
		/// 広告ログ
		/// </summary>
		protected List<string> adLog = new List<string>();
	
		#endregion

		#region Action

		/// <summary>
		/// リワード付与・処理抽象メソッド
		/// </summary>
		protected abstract void AddReward();

		/// <summary>
		/// 広告終了時抽象メソッド
		/// </summary>
		protected abstract void OnEndRewardAD();
		
		#endregion
		
		#region Life-Cycle

		/// <summary>
		/// 開始時に呼ばれる
		/// </summary>
		protected override void Start()
		{
			base.Start();

			// 広告の初期化を行う
			LoadRewardAD();

		}

		/// <summary>
		/// 破棄時に呼ばれる
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();

			// Tapjoy処理をリセット
			DestroyTJ();
		}
		
		#endregion
		
		#region Reward setting

		/// <summary>
		/// リワードが見れるかチェック
		/// </summary>
		protected bool CanShowRewardAD()
		{
			// No ad is offered while life is at or above AppSetting.MaxLife, even when one is
			// loaded.
			if (AppManager.Instance.GetLife() >= AppSetting.MaxLife)
			{
				return false;
			}

			// Either network being Loaded is enough.
			if (tjState != ADState.Loaded && alState != ADState.Loaded)
			{
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// リワード広告
		/// </summary>
		protected bool PlayRewardAD()
		{
			// TJが有効なら
			if (tjState == ADState.Loaded)
			{
				// リワード広告描画
				placement.ShowContent();

				// Tapjoy wins when both networks are loaded; alState is left as it is.
				return true;
			}

			// ALが有効なら
			if (alState == ADState.Loaded)
			{
				// リワード広告描画
				AppLovin.ShowRewardedInterstitial();
				return true;
			}

			// Returns false when neither network is Loaded, for example while both are still
			// Loading.
			return false;
		}

		/// <summary>
		/// リワードをロード
		/// </summary>
		protected void LoadRewardAD()
		{
			// 広告状態を初期化
			tjState = ADState.None;
			// Resetting both states is what lets LoadTJ, and later LoadAL, pass their None checks
			// again after an ad.
			alState = ADState.None;

			// TapJoy処理を開始
			LoadTJ();
		}

		/// <summary>
		/// リワードロード
		/// </summary>
		protected void LoadTJ()
		{
			// 読み込み中の場合は処理しない
			if (tjState != ADState.None)
			{
				return;
			}

			// コールバック関数を設定
			TJPlacement.OnRequestSuccess  += OnRequestSuccess;
			// The handlers are attached to static events, so each attach needs a matching detach
			// in DestroyTJ. Both reload paths call DestroyTJ before LoadRewardAD.
			TJPlacement.OnRequestFailure  += OnRequestFailure;
			TJPlacement.OnContentReady    += OnContentReady;
			TJPlacement.OnContentShow     += OnContentShow;
			TJPlacement.OnContentDismiss  += OnContentDismiss;
			
			// 動画イベント
			TJPlacement.OnVideoStart += OnVideoStart;
			TJPlacement.OnVideoError += OnVideoError;
			TJPlacement.OnVideoComplete += OnVideoComplete;

			// プレースメント作成
			if (placement == null)
			{
				// The placement is created once and reused across reloads.
				placement = TJPlacement.CreatePlacement(AppSetting.TJPMKey);
			}

			// 状態を読込中にして
			tjState = ADState.Loading;

			// コンテンツ要求
			placement.RequestContent();
			
			adLog.Add("TJRequestContent");
		}

		/// <summary>
		/// Tapjoy
		/// </summary>
		protected void DestroyTJ()
		{
			// 未読込の場合は処理しない
			if (tjState == ADState.None)
			{
				// Skipped while tjState is None, the state LoadRewardAD sets before LoadTJ
				// attaches the handlers.
				return;
			}

			// コールバック関数を開放
			TJPlacement.OnRequestSuccess  -= OnRequestSuccess;
			TJPlacement.OnRequestFailure  -= OnRequestFailure;
			TJPlacement.OnContentReady    -= OnContentReady;
			TJPlacement.OnContentShow     -= OnContentShow;
			TJPlacement.OnContentDismiss  -= OnContentDismiss;
			
			// 動画イベント
			TJPlacement.OnVideoStart -= OnVideoStart;
			TJPlacement.OnVideoError -= OnVideoError;
			TJPlacement.OnVideoComplete -= OnVideoComplete;
		}

		#endregion

		#region Delegate Tapjoy

		/// <summary>
		/// ADコンテンツの読み込みリクエスト実行失敗した場合実行される
		/// </summary>
		public void OnRequestFailure(TJPlacement placement, string error)
		{
			// 失敗にして
			tjState = ADState.Failed;

			// AL開始
			LoadAL();
			
			// A failed request hands over to AppLovin.
			adLog.Add("OnRequestFailure");
		}
			
		/// <summary>
		/// ADコンテンツの読み込みリクエスト成功した場合実行される(この時点では所持しているだけ）
		/// </summary>
		public void OnRequestSuccess(TJPlacement placement)
		{
			// コンテンツを持っていたら
			if (placement.IsContentAvailable() && placement.GetName() == AppSetting.TJPMKey)
			{
				// Content is only held at this point, so tjState stays Loading until
				// OnContentReady. Content must also belong to the placement named by
				// AppSetting.TJPMKey.
				Debug.Log("OnRequestSuccess_HasContent");
			}
			// 持っていなかったら
			else
			{
				// 失敗にして
				tjState = ADState.Failed;

				// AL開始
				LoadAL();
				
				adLog.Add("OnRequestSuccess_HasNotContent");
			}
		}
	
		/// <summary>
		/// コンテンツを取得済みになったら実行される
		/// </summary>
		public void OnContentReady(TJPlacement placement)
		{
			// ちゃんとコンテンツが存在していれば
			if (placement.IsContentAvailable())
			{
				// 準備OK!
				tjState = ADState.Loaded;

				// Only this line sets tjState to Loaded, which enables CanShowRewardAD and the
				// Tapjoy branch of PlayRewardAD.
				adLog.Add("OnContentReady_Success");
			}
			// 存在しなければ
			else
			{
				// 失敗にして
				tjState = ADState.Failed;

				// AL開始
				LoadAL();
				
				adLog.Add("OnContentReady_Failed");
			}
		}

		/// <summary>
		/// コンテンツが表示されたら実行される
		/// </summary>
		public void OnContentShow(TJPlacement placement)
		{
			adLog.Add("OnContentShow");
		}

		/// <summary>
		/// コンテンツが終了したら実行される
		/// </summary>
		public void OnContentDismiss(TJPlacement placement)
		{
			// リセットして
			DestroyTJ();

			// ロードのやり直し
			LoadRewardAD();

			// The handlers are detached and the load restarted, so the next ad starts from None on
			// both networks.
			adLog.Add("OnContentDismiss");
		}

		/// <summary>
		/// 動画スタートイベント
		/// </summary>
		public void OnVideoStart(TJPlacement placement)
		{
			adLog.Add("OnVideoStart");
		}

		/// <summary>
		/// 動画エラーイベント
		/// </summary>
		public void OnVideoError(TJPlacement placement, string message)
		{
			// A video error ends the ad without granting the reward.
			OnEndRewardAD();

			adLog.Add("OnVideoError");
		}

		/// <summary>
		/// 動画コンプリートイベント
		/// </summary>
		void OnVideoComplete(TJPlacement placement)
		{
			// リワード発動
			AddReward();

			// 終了時処理
			OnEndRewardAD();

			adLog.Add("OnVideoComplete");
		}
		
		#endregion

		#region method

		/// <summary>
		/// ALロード
		/// </summary>
		protected void LoadAL()
		{
			// 読み込み中の場合は処理しない
			if (alState != ADState.None)
			{
				return;
			}

			// Loading is set first, so a second failure callback calling LoadAL returns at the
			// guard.
			alState = ADState.Loading;

			// ALのSDKキーを登録して
		 	AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
			
			// ALのSDKを初期化して
 			AppLovin.InitializeSdk();

			// 報告するゲームオブジェクトを教えてやって
			AppLovin.SetUnityAdListener(gameObject.name);

			// リワード広告を読み込む
			AppLovin.LoadRewardedInterstitial();
			
			adLog.Add("ALInit");
		}

		/// <summary>
		/// 広告の状態通知を受け取る
		/// </summary>
		protected void onAppLovinEventReceived(string ev)
		{
			// Events are matched by substring. Only LOADEDREWARDED sets alState to Loaded, and
			// only HIDDENREWARDED grants the reward.
			if (ev.Contains("REWARDAPPROVEDINFO"))
			{
				adLog.Add("REWARDAPPROVEDINFO");
			}
			else if(ev.Contains("LOADEDREWARDED"))
			{
				// ロード完了
				alState = ADState.Loaded;
				
				adLog.Add("LOADEDREWARDED");
			}
			else if(ev.Contains("LOADREWARDEDFAILED"))
			{
				// ロード失敗
				alState = ADState.Failed;

				// ログ記録
				adLog.Add("LOADREWARDEDFAILED");
			}
			else if(ev.Contains("HIDDENREWARDED"))
			{	
				// ALの広告終了

				// 一旦仕切り直して
				DestroyTJ();
				// LoadRewardAD resets alState to None but only starts Tapjoy, so AppLovin loads
				// again only after Tapjoy fails again.
				LoadRewardAD();
				
				// リワード付与
				AddReward();

				// 終了時処理
				OnEndRewardAD();

				// ログ記録
				adLog.Add("HIDDENREWARDED");
			}
		}
			
		#endregion
	}
}
