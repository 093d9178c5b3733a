// Stands in for part of the Unity engine: the UI components (state only, no drawing) and UnityEvent.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Image : Graphic { }

	public class Text : Graphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
		public int resizeTextMaxSize = 40;
	}

	public class Outline : Behaviour
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
	}

	public class CanvasScaler : Behaviour
	{
		public float matchWidthOrHeight;
	}

	public class LayoutElement : Behaviour
	{
		public float preferredWidth = -1f;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> _calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { _calls.Add(call); }

		// Listeners added or removed while invoking take effect from the next call.
		public void Invoke()
		{
			UnityAction[] calls = _calls.ToArray();
			for (int i = 0; i < calls.Length; i++)
				calls[i]();
		}
	}
}
