/*
 * Shows one slot of the alien collection grid and opens its detail popup on click. Set colors the
 * sprite and toggles the question mark and NEW badge from the player's saved data for the type.
 * OnClick fills a MapDetailController and clears the NEW flag on the first view, saving it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Panel
{
	public class MapCellController : MonoBehaviour
	{
		[SerializeField]
		private Image arien;
		[SerializeField]
		private Image question;

		[SerializeField]
		private Image newBadge;

		private AlienType type;


		public void Set(Sprite sprite, AlienType type)
		{
			// Null user data means the alien is not collected yet: it is drawn as a black
			// silhouette with a question mark and no NEW badge.
			var u = SingletonBase<AppManager>.Instance.GetAlienUData (type);

			this.type = type;
			arien.sprite = sprite;

			// 取得状況
			if (u != null)
			{
				arien.color = Color.white;
				question.gameObject.SetActive (false);

				if (u.isNew)
				{
					newBadge.gameObject.SetActive (true);
				}
				else
				{
					newBadge.gameObject.SetActive (false);	
				}
			}
			else
			{
				arien.color = Color.black;	
				question.gameObject.SetActive (true);
				newBadge.gameObject.SetActive (false);
			}
		}

		public void OnClick()
		{
			SingletonBase<SoundManager>.Instance.PlaySE ("se_sentaku", 1f);

			var prefab = Resources.Load ("Prefabs/Popup/Map");
			var go = Instantiate (prefab, Vector3.zero, Quaternion.identity) as GameObject;
			var detailCtl = go.GetComponent<MapDetailController> ();



			var m = PanelUtility.GetAlienMData (this.type);
			var u = SingletonBase<AppManager>.Instance.GetAlienUData (this.type);

			// An uncollected alien gets a masked name and a hint chosen by rarity from
			// PuzzleSetting.DisappearText; passing false also hides sharing.
			if (u == null)
			{
				string text = PuzzleSetting.DisappearText [m.rarity];
				detailCtl.Initialize (arien.sprite, "？？？？？？？", text, false);
			}
			else
			{
				detailCtl.Initialize (arien.sprite, m.name, m.description, true);

				// NEW解除
				if (u.isNew)
				{
					// The cleared flag is saved at once and the badge hidden, so NEW shows only
					// until the detail is first opened.
					u.isNew = false;
					SingletonBase<AppManager>.Instance.SaveAlienData (u);

					newBadge.gameObject.SetActive (false);
				}
			}
		}
	}
}
