/*
 * Title screen view with no inline ad. On start it loads the sounds and plays the home BGM, and a
 * tap that hits only the background moves to the Home view. On destroy it stops the BGM and
 * releases all sounds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Panel
{
	/// <summary>
	/// タイトル処理を行うビュー
	/// </summary>
	public class TitleViewController : ViewBase
	{
		#region Properyt

		/// <summary>
		/// ビュータイプ
		/// </summary>
		public override ViewType ViewType
		{
			get{ return ViewType.Title; }
		}

		/// <summary>
		/// 広告ID
		/// </summary>
		public override string SID
		{
			get
			{
				// An empty SID makes ViewBase skip every inline ad call for this view.
				return string.Empty;
			}
		}

		#endregion

		#region Life-Cycle

		/// <summary>
		/// 開始時に呼ばれる
		/// </summary>
		protected override void Start()
		{
			base.Start();

			//BGM再生
			SoundManager.Instance.Load("BGM_Home");
			SoundManager.Instance.Load("se_sentaku");

			SoundManager.Instance.PlayBGM("BGM_Home");
		}

		/// <summary>
		/// 破棄時に呼ばれる
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();

			// A SingletonException from the sound manager is ignored, so OnDestroy still
			// completes.
			try
			{
				//サウンド破棄
				SoundManager.Instance.StopBGM();
				SoundManager.Instance.ReleaseAll();
			}
			catch (SingletonException)
			{
			}
		}

		/// <summary>
		/// 毎フレームで分析後実行される
		/// </summary>
		void LateUpdate()
		{
			// マウス入力が行われたとき
			if (Input.GetMouseButtonDown(0))
			{
				// シーン遷移直後にボタン連打すると遷移するので衝突判定増やす
				{
					// A tap starts the game only when the raycast returns exactly one hit, the
					// object named Background. A tap over a button yields more hits and is
					// ignored.
					List<RaycastResult> results = UIUtility.Raycast();

					// ボタンに衝突していないなら
					if (results.Count == 1)
					{
						// 背景だけにしか衝突してないとき
						if (results[0].gameObject.name == "Background")
						{
							ExecTapToStart();
						}
					}
				}
			}
		}
		
		#endregion

		#region Method

		/// <summary>
		/// スタート押下時呼ばれる
		/// </summary>
		private void ExecTapToStart()
		{
			SoundManager.Instance.PlaySE("se_sentaku", 1.0f);	
			// ChangeView either destroys this view or starts a scene transition.
			ChangeView(ViewType.Home);
		}
		#endregion

		#region Button Action

		/// <summary>
		/// 利用規約ボタンイベント
		/// </summary>
		public void OnClickLegalButton()
		{
			SoundManager.Instance.PlaySE("se_sentaku", 1.0f);
			// The select sound plays before the terms page is opened.
			Application.OpenURL("https://terms.example/p2016c02/kiyaku.html");
		}

		#endregion
	}
}
