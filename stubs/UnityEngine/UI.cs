// Stand-in for Unity's UI, events and event-system types: components hold their values; events are real and invoked by a host or test as a click would.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase { }
	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class AbstractEventData { }
	public class BaseEventData : AbstractEventData { }
	public class UIBehaviour : MonoBehaviour { }
	public abstract class BaseRaycaster : UIBehaviour { }
	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }
	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}
		public List<Entry> delegates = new List<Entry>();
		// what the event system does when the object is clicked
		public void Click()
		{
			foreach (Entry e in delegates.ToArray()) if (e.eventID == EventTriggerType.PointerClick) e.callback.Invoke(new BaseEventData());
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour { public Color color = Color.white; }
	public class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic { public string text = ""; public int fontSize = 14; public Font font; }
	public class Image : MaskableGraphic { public Sprite sprite; public float fillAmount = 1; }
	public class RawImage : MaskableGraphic { public Texture texture; }
	public class GraphicRaycaster : BaseRaycaster { }
	public abstract class LayoutGroup : UIBehaviour { }
	public class GridLayoutGroup : LayoutGroup { public Vector2 spacing, cellSize = new Vector2(100, 100); }

	public class Selectable : UIBehaviour { public bool interactable = true; }
	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
	/// <summary>
	/// isOn is a plain field with no change event; Unity's Toggle fires onValueChanged when it
	/// changes.
	/// </summary>
	public class Toggle : Selectable { public bool isOn; }
	/// <summary>
	/// value is not clamped to minValue..maxValue, unlike Unity's Slider.
	/// </summary>
	public class Slider : Selectable { public float value, minValue, maxValue = 1; }
	public class InputField : Selectable
	{
		public class SubmitEvent : Events.UnityEvent<string> { }
		public class OnChangeEvent : Events.UnityEvent<string> { }
		string m_Text = "";
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChange = new OnChangeEvent();
		public string text { get { return m_Text; } set { m_Text = value ?? ""; onValueChange.Invoke(m_Text); } }
	}
}

namespace UnityEngine.SceneManagement
{
	// the game only names this namespace; scenes are loaded through Application
	public static class SceneManager { }
}
