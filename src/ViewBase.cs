/*
 * Base for every screen view. Start registers and shows an inline banner under SID, and OnDestroy
 * hides and unregisters it, with each step skipped when SID is null or empty. ChangeView looks up
 * the target view's scene in SceneData.View. In the current scene it instantiates the view's
 * prefab as a sibling and destroys this object; otherwise it asks AppManager to transition scenes.
 */
using UnityEngine;

using System;

namespace Panel
{
	/// <summary>
	/// Viewのひな形
	/// </summary>
	public abstract class ViewBase : MonoBehaviour
	{
		#region Properyt

		/// <summary>
		/// ビュータイプ
		/// </summary>
		public abstract ViewType ViewType{ get; }

		/// <summary>
		/// 広告ID
		/// </summary>
		public abstract string SID{ get; }

		#endregion

		#region Life-Cycle

		/// <summary>
		/// 開始時に呼ばれる
		/// </summary>
		protected virtual void Start()
		{
			// インラインをセットして
			RegisterInLine();

			// インライン表示して
			ShowInLine();
		}

		/// <summary>
		/// 破棄時に呼ばれる
		/// </summary>
		protected virtual void OnDestroy()
		{
			// インライン非表示して
			HideInLine();

			// アンセットして
			UnRegisterInLine();
		}
		#endregion
		#region Method

		/// <summary>
		/// ビューを変更する
		/// </summary>
		public void ChangeView( ViewType viewType )
		{
			// 現在のシーンを取得して
			SceneType currentScene = AppManager.Instance.GetCurrentScene();

			// 変更ビュータイプのシーンを取得して
			SceneType nextScene = SceneData.View[viewType];
				
			// 同じシーン内なら
			if(nextScene == currentScene)
			{
				// ビュー変更のみ行う
				ChangeViewInternal(viewType);
			}
			else
			{
				// シーン変更を行うのでビュー変更はTransition後に行われる
				AppManager.Instance.Transition( nextScene );
			}

		}

		/// <summary>
		/// ビュー情報を更新する
		/// </summary>
		private void ChangeViewInternal( ViewType viewType )
		{
			// ビューのタイプ名
			string viewName = viewType.ToString();

			// リソースパス生成
			string path = string.Format("Prefabs/View/{0}",viewName);

			// ロード
			UnityEngine.Object resource = Resources.Load(path);

			// インスタンス生成
			GameObject obj = Instantiate(resource,Vector3.zero,Quaternion.identity) as GameObject;
		
			// 取得失敗していたら例外
			if(obj == null)
			{
				// The ViewType name is used as the message, matching the Prefabs/View/{name} path
				// that produced no GameObject.
				throw new System.ArgumentException(viewType.ToString());
			}

			// 名前整理
			obj.name = viewName;

			// 親子関連付け
			obj.transform.SetParent(this.transform.parent);
			
			// 座標整理
			obj.transform.localPosition = new Vector3(0f,2f,0f);
			obj.transform.localScale = Vector3.one;

			// offset整理
			RectTransform rect = obj.GetComponent<RectTransform>();
			// Zero offsets put the view's edges on its anchors; the prefab must carry a
			// RectTransform.
			rect.offsetMin = Vector2.zero;
			// DestroyImmediate below runs this view's OnDestroy at once, so its banner is hidden
			// and unregistered before ChangeView returns.
			rect.offsetMax = Vector2.zero;

			// 破棄
			DestroyImmediate(this.gameObject);
		}
		#endregion

		#region AMOAD

		/// <summary>
		/// インラインをセットする
		/// </summary>
		private void RegisterInLine()
		{
			// A view with no ad ID opts out of inline ads.
			if (string.IsNullOrEmpty(SID))
			{
				return;
			}

			AMoAdUnityPlugin.Register(
			   SID,
			   AMoAdUnityPlugin.HorizontalAlign.Center,
			   AMoAdUnityPlugin.VerticalAlign.Bottom,
			   AMoAdUnityPlugin.AdjustMode.Responsive,
			   AMoAdUnityPlugin.RotateTransition.None,
			   AMoAdUnityPlugin.ClickTransition.None,
			   null, 0, 0,
			   AMoAdUnityPlugin.AndroidRotateTransition.None,
			   AMoAdUnityPlugin.AndroidClickTransition.None,
			   30 * 1000 // Unit: milliseconds
			   );
		}

		/// <summary>
		/// インラインを表示する
		/// </summary>
		private void ShowInLine()
		{
			if (string.IsNullOrEmpty(SID))
			{
				return;
			}

			// Show is called right after Register in Start, so it expects the same SID to have
			// been registered.
			AMoAdUnityPlugin.Show(SID);
		}

		/// <summary>
		/// インラインを非表示にする
		/// </summary>
		public void HideInLine()
		{
			if (string.IsNullOrEmpty(SID))
			{
				return;
			}

			AMoAdUnityPlugin.Hide(SID);
		}
			
		/// <summary>
		/// インラインを解除する
		/// </summary>
		public void UnRegisterInLine()
		{
			if (string.IsNullOrEmpty(SID))
			{
				return;
			}

			AMoAdUnityPlugin.Unregister(SID);
		}
		#endregion
	}
}
