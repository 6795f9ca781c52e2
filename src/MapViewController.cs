/*
 * Shows the alien collection as pages of twelve cells with left and right buttons, plus the
 * reward-ad button, life count and recovery timer used on the home screen. Start works out the
 * page count from the master list, and UpdatePage refills every cell and the page indicators each
 * time the page changes. Arrays are indexed directly, so sprites must line up with
 * AppSetting.AlienMasterList by index, and numbers must hold a sprite at each index from 1 to
 * maxPage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Panel
{
	public class MapViewController : RewardViewBase
	{
		/// <summary>
		/// Must not exceed the length of cells, since UpdatePage writes to this many cells per
		/// page.
		/// </summary>
		private const int CellInPage = 12;

		public override ViewType ViewType { get { return ViewType.Map; } }
		public override string SID { get { return "YOUR_AMOAD_REWARD_SID"; } }

		[SerializeField]
		private MapCellController[] cells;
		[SerializeField]
		private Sprite[] sprites;
		[SerializeField]
		private Sprite[] numbers;

		[SerializeField]
		private Button leftButton;
		[SerializeField]
		private Button rightButton;
		[SerializeField]
		private Button backButton;

		[SerializeField]
		private Image pageIM;
		[SerializeField]
		private Image maxPageIM;



		[SerializeField]
		private Button adButton;

		[SerializeField]
		private TimeNumberController timeNumber;
		[SerializeField]
		private HeartController heart;



		private int page;
		private int maxPage;

		protected override void Start()
		{
			base.Start ();

			SingletonBase<SoundManager>.Instance.Load ("BGM_Home");
			SingletonBase<SoundManager>.Instance.Load ("se_sentaku");
			SingletonBase<SoundManager>.Instance.PlayBGM ("BGM_Home");

			page = 1;
			// Integer division plus one: 30 aliens gives 30 / 12 + 1 = 3 pages.
			maxPage = AppSetting.AlienMasterList.Count / CellInPage + 1;

			UpdatePage ();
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


			// 残り時間
			timeNumber.Set (SingletonBase<AppManager>.Instance.GetRecoverySecond ());
			heart.Set (SingletonBase<AppManager>.Instance.GetLife ());
		}

		protected override void OnDestroy()
		{
			base.OnDestroy ();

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
			SingletonBase<AppManager>.Instance.RecoveryLife (1);
		}

		protected override void OnEndRewardAD()
		{
			SingletonBase<SoundManager>.Instance.PlayBGM ("BGM_Home");
		}


		private void UpdatePage()
		{
			// First master index on this page: page 2 starts at 12, and the loop runs through 23.
			int alien = CellInPage * (page - 1);

			int cell = 0;
			while (alien < CellInPage * page)
			{
				// Slots past the end of the list are hidden: with 30 aliens, page 3 fills cells
				// for indices 24 to 29 and hides the last six.
				if (alien > AppSetting.AlienMasterList.Count - 1)
				{
					cells [cell].gameObject.SetActive (false);
				}
				else
				{
					cells [cell].gameObject.SetActive (true);

					var m = AppSetting.AlienMasterList [alien];
					cells [cell].Set (sprites [alien], m.type);
				}

				alien++;
				cell++;
			}

			// Hiding the arrows at the ends keeps page within 1 to maxPage, since the click
			// handlers change it without their own bounds checks.
			if (page <= 1)
			{
				leftButton.gameObject.SetActive (false);
			}
			else
			{
				leftButton.gameObject.SetActive (true);
			}

			if (page >= maxPage)
			{
				rightButton.gameObject.SetActive (false);
			}
			else
			{
				rightButton.gameObject.SetActive (true);
			}

			// The page number indexes the sprite array directly, so index 0 is not used here.
			pageIM.sprite = numbers [page];
			maxPageIM.sprite = numbers [maxPage];
		}

		public void OnClickLeftButton()
		{
			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);
			page--;
			UpdatePage ();
		}

		public void OnClickRightButton()
		{
			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);
			page++;
			UpdatePage ();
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
				// Music stops only when the ad started; OnEndRewardAD restarts it.
				SingletonBase<SoundManager>.Instance.StopBGM ();
			}
		}

		public void OnClickBack()
		{
			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);
			ChangeView (ViewType.Home);
		}


	}
}
