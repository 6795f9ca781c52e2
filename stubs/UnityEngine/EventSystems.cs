// Stand-in for Unity's UnityEngine.EventSystems (EventSystem, PointerEventData, RaycastResult): UI raycasts and button clicks, written for this game's scripts.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current => Host.Components().OfType<EventSystem>().LastOrDefault(e => e.enabled);

		// Every active, enabled Graphic with raycastTarget whose screen rect holds the point, topmost (latest in hierarchy order) first.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			foreach (var g in Host.Components().OfType<Graphic>().Reverse())
				if (g.enabled && g.raycastTarget && g.transform is RectTransform rt && rt.ScreenRect().Contains(eventData.position))
					raycastResults.Add(new RaycastResult { gameObject = g.gameObject });
		}

		// On release: the first enabled Button on the topmost Graphic or its ancestors gets the click, if interactable.
		internal void Click(Vector2 point)
		{
			var hits = new List<RaycastResult>();
			RaycastAll(new PointerEventData(this) { position = point }, hits);
			if (hits.Count == 0) return;
			for (var t = hits[0].gameObject.transform; t != null; t = t.parent)
			{
				var b = t.GetComponent<Button>();
				if (b == null || !b.enabled) continue;
				if (b.interactable)
					try { b.onClick.Invoke(); } catch (System.Exception e) { Host.Log(e); }
				return;
			}
		}
	}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
		public Vector2 position { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}
}
