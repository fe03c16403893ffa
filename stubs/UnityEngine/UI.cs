// Stand-in for the Unity engine's uGUI (UnityEngine.UI: Button, Text) and its events (UnityEngine.Events: UnityEvent,
// UnityAction): plain, holding what the code sets; a button's click event calls its listeners when invoked.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> m_listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in m_listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Text : MonoBehaviour
	{
		public string text { get; set; } = string.Empty;
	}
}
