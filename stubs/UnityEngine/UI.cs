// Stand-in for Unity's UnityEngine.UI (Graphic, VertexHelper, Image, Text, Button) and UnityEngine.Events (UnityEvent, UnityAction): keeps state only, written for this game's scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (var c in calls.ToList()) c(); }

		// For Instantiate: listeners on objects of the copied hierarchy move to their copies.
		internal UnityEvent Copy(Func<object, object> remap)
		{
			var e = (UnityEvent)Activator.CreateInstance(GetType(), true);
			foreach (var c in calls)
			{
				var t = remap(c.Target);
				e.calls.Add(ReferenceEquals(t, c.Target) ? c : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), t, c.Method));
			}
			return e;
		}
	}
}

namespace UnityEngine.UI
{
	public class VertexHelper
	{
		internal int vertices;
		public void Clear() => vertices = 0;
	}

	// Hit by UI raycasts while active, enabled and raycastTarget (see EventSystem.RaycastAll).
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		// Fills the quad of its rect; nothing is drawn here, so the engine never asks.
		protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); vh.vertices = 4; }
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public bool interactable { get; set; } = true;
		public Image image { get; set; }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
}
