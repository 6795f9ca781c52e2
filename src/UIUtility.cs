/*
 * Checks whether the pointer is over UI. Raycast casts from the current mouse position through
 * every raycaster of the current EventSystem and returns all hits, and IsTapUI reports true when
 * there is at least one. Both need a current EventSystem in the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Panel
{
    public static class UIUtility
    {
        /// <summary>
        /// レイキャスト
        /// </summary>
        /// <returns></returns>
        public static List<RaycastResult> Raycast()
        {
            // タッチ位置のポインターイベントデータ
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            pointer.position = Input.mousePosition;

            // Rayが当たったUIを入れる
            List<RaycastResult> results = new List<RaycastResult>();

            EventSystem.current.RaycastAll(pointer, results);

            return results;
        }

        /// <summary>
        /// タッチしているのがUIかどうか
        /// </summary>
        /// <returns>UIか</returns>
        public static bool IsTapUI()
        {
            var results = Raycast();

            return results.Count > 0;
        }
    }
}
