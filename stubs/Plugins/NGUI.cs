// Stand-in for the NGUI plug-in: plain widgets that hold what the code sets and reads; grids lay out their children,
// buttons and event delegates call their targets, tweens and springs finish at once. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

//*************************************************************
// Widgets
//*************************************************************

public class UIWidget : MonoBehaviour
{
	public int depth { get; set; }
	public int width { get; set; }
	public int height { get; set; }
	public Color color { get; set; } = Color.white;
	/// <summary>The color's alpha.</summary>
	public float alpha
	{
		get { return color.a; }
		set { Color c = color; color = new Color(c.r, c.g, c.b, value); }
	}
}

public class UILabel : UIWidget
{
	private string m_text = string.Empty;
	/// <summary>The text; null is kept as an empty text.</summary>
	public string text { get { return m_text; } set { m_text = value ?? string.Empty; } }
	/// <summary>The text as the label shows it. There are no glyph metrics here, so nothing is wrapped or cut off.</summary>
	public string processedText { get { return m_text; } }
	public Color effectColor { get; set; } = Color.black;
}

public class UISpriteData
{
	public string name = string.Empty;
	public int width;
	/// <summary>Made by a blank atlas for a name asked for (no sprite data behind it).</summary>
	internal bool blank;
}

public class UIAtlas : MonoBehaviour
{
	/// <summary>The sprites the atlas holds (an atlas's data; no texture behind them).</summary>
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	/// <summary>The sprite of that name, or null when the atlas has none. A blank atlas (no sprite data: no atlas is shipped)
	/// gives a blank sprite of the name asked for and keeps it, as a blank placeholder gives a blank child.</summary>
	public UISpriteData GetSprite(string name)
	{
		UISpriteData sprite = spriteList.FirstOrDefault(s => s.name == name);
		if (sprite == null && spriteList.All(s => s.blank)) spriteList.Add(sprite = new UISpriteData { name = name, blank = true });
		return sprite;
	}
}

public class UISprite : UIWidget
{
	private string m_spriteName = string.Empty;
	private float m_fillAmount = 1f;
	[SerializeField] private UIAtlas mAtlas;	// serialized as NGUI's: a scene's sprite holds its atlas (a blank one here)
	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return m_spriteName; } set { m_spriteName = value ?? string.Empty; } }
	/// <summary>How much of a filled sprite shows, from 0 to 1.</summary>
	public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = Mathf.Clamp01(value); } }
	/// <summary>Refreshes the sprite's geometry; nothing is drawn here, so there is nothing to refresh.</summary>
	public void Update() { }
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
	/// <summary>Sizes the widget to its texture.</summary>
	public void MakePixelPerfect() { if (mainTexture != null) { width = mainTexture.width; height = mainTexture.height; } }
}

//*************************************************************
// Panels, roots and cameras
//*************************************************************

public class UIPanel : MonoBehaviour
{
	public float alpha { get; set; } = 1f;
	/// <summary>The clipped area in the panel's space: center (x, y) and size (z, w); a zero size does not clip.</summary>
	public Vector4 clipRange { get; set; }

	// Moves the panel, and its clipped area the other way, so that the area stays in place and the content moves.
	internal static void MovePanel(GameObject go, Vector3 relative)
	{
		go.transform.localPosition += relative;
		UIPanel panel = go.GetComponents<UIPanel>().FirstOrDefault();
		if (panel != null)
		{
			Vector4 clip = panel.clipRange;
			panel.clipRange = new Vector4(clip.x - relative.x, clip.y - relative.y, clip.z, clip.w);
		}
	}
}

public class UIRoot : MonoBehaviour
{
	/// <summary>The height of the screen in UI units, when the root has a fixed size (0: none).</summary>
	public int manualHeight { get; set; }
	/// <summary>The height of the screen in UI units: the fixed size when there is one, else the screen's pixels.</summary>
	public int activeHeight { get { return manualHeight > 0 ? manualHeight : Screen.height; } }
}

public class UICamera : MonoBehaviour
{
	/// <summary>The object that gets the events that no widget takes.</summary>
	public static GameObject fallThrough { get; set; }
	/// <summary>The object last pressed (an input takes typed text only while it is selected).</summary>
	public static GameObject selectedObject { get; set; }
}

public class UIAnchor : MonoBehaviour
{
	public enum Side { Left, Center }
	public Side side { get; set; } = Side.Center;
}

//*************************************************************
// Events
//*************************************************************

/// <summary>A callback, or a method of a target called by name.</summary>
public class EventDelegate
{
	public delegate void Callback();
	private readonly Callback m_callback;
	private readonly MonoBehaviour m_target;
	private readonly string m_methodName;

	private EventDelegate(Callback callback) { m_callback = callback; }
	/// <summary>A delegate as a scene holds it: a target and the name of its method.</summary>
	public EventDelegate(MonoBehaviour target, string methodName) { m_target = target; m_methodName = methodName; }

	// Calls the callback, or the target's method of that name (no arguments); false when there is nothing to call.
	private bool Execute()
	{
		if (m_callback != null) { m_callback(); return true; }
		if (m_target == null || string.IsNullOrEmpty(m_methodName)) return false;
		MethodInfo method = null;
		for (Type t = m_target.GetType(); t != null && method == null; t = t.BaseType)
			method = t.GetMethod(m_methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		if (method == null)
		{
			Debug.LogError("EventDelegate: " + m_target.GetType().Name + " has no method " + m_methodName);
			return false;
		}
		try { method.Invoke(m_target, null); }
		catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		return true;
	}

	private bool Same(Callback callback) { return m_callback != null && m_callback.Equals(callback); }

	/// <summary>Calls each delegate of the list, in order.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d?.Execute();
	}

	/// <summary>Adds the callback to the list, unless it is there already.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
		{
			Debug.LogWarning("EventDelegate.Add: the list is null");
			return null;
		}
		EventDelegate existing = list.FirstOrDefault(d => d != null && d.Same(callback));
		if (existing != null) return existing;
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	/// <summary>Makes the callback the list's only one.</summary>
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return;
		list.Clear();
		list.Add(new EventDelegate(callback));
	}
}

// A list of delegates that belongs to one component. Instantiate copies a component's fields one by one,
// so a copy of the component would share the list: on first use, the copy gets a list of its own.
internal sealed class DelegateList
{
	private readonly object m_owner;
	private readonly List<EventDelegate> m_list;
	internal DelegateList(object owner, List<EventDelegate> list) { m_owner = owner; m_list = list; }

	internal static List<EventDelegate> Of(ref DelegateList d, object owner)
	{
		if (d == null) d = new DelegateList(owner, new List<EventDelegate>());
		else if (!ReferenceEquals(d.m_owner, owner)) d = new DelegateList(owner, d.m_list == null ? null : new List<EventDelegate>(d.m_list));
		return d.m_list;
	}
}

//*************************************************************
// Buttons, toggles, inputs, sliders
//*************************************************************

public class UIButton : MonoBehaviour
{
	private bool m_isEnabled = true;
	private Color? m_defaultColor;
	private DelegateList m_onClick;
	public List<EventDelegate> onClick
	{
		get { return DelegateList.Of(ref m_onClick, this); }
		set { m_onClick = new DelegateList(this, value); }
	}
	public Color disabledColor { get; set; } = Color.grey;

	/// <summary>The widget's color when the button is enabled: the color it had when the button first colored it.</summary>
	public Color defaultColor
	{
		get
		{
			if (m_defaultColor == null) m_defaultColor = Target() != null ? Target().color : Color.white;
			return m_defaultColor.Value;
		}
		set { m_defaultColor = value; }
	}

	/// <summary>Whether a click does anything; setting it colors the button.</summary>
	public bool isEnabled
	{
		get { return enabled && m_isEnabled; }
		set { m_isEnabled = value; UpdateColor(value, true); }
	}

	// The widget that shows the button: on the button's object, else the first one under it.
	private UIWidget Target()
	{
		return gameObject.GetComponents<UIWidget>().FirstOrDefault() ?? gameObject.GetComponentInChildren<UIWidget>(true);
	}

	/// <summary>Colors the widget as an enabled or a disabled button (a color change finishes at once).</summary>
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		Color enabledColor = defaultColor;
		UIWidget widget = Target();
		if (widget != null) widget.color = shouldBeEnabled ? enabledColor : disabledColor;
	}

	// A click (sent as the OnClick message): runs the onClick delegates.
	private void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

/// <summary>Sends functionName to the target (or to its own object) on a click, as SendMessage does.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	private void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Switches the target on (state true) or off on a click, as a tab shows its own page.</summary>
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	private void OnClick()
	{
		if (target != null) target.SetActive(state);
	}
}

/// <summary>Moves a button a little while it is pressed; there are no presses here.</summary>
public class UIButtonOffset : MonoBehaviour
{
}

public class UIToggle : MonoBehaviour
{
	private bool m_value;
	private bool m_started;
	/// <summary>The value the toggle starts with.</summary>
	public bool startsActive { get; set; }
	/// <summary>The toggles of one group (not 0) are checked one at a time, as tabs: checking one unchecks the others, and the
	/// checked one is not unchecked by itself.</summary>
	public int group;

	/// <summary>Whether the toggle is checked; before it starts, this is the value it starts with.</summary>
	public bool value
	{
		get { return m_started ? m_value : startsActive; }
		set
		{
			if (!m_started) startsActive = value;
			else if (group != 0 && !value) return;
			else if (group != 0) foreach (UIToggle other in FindObjectsOfType<UIToggle>()) if (other != this && other.group == group) other.m_value = false;
			m_value = value;
		}
	}

	private void Start()
	{
		m_value = startsActive;
		m_started = true;
	}

	// A click (sent as the OnClick message) flips the toggle.
	private void OnClick()
	{
		if (enabled) value = !value;
	}
}

public class UIInput : MonoBehaviour
{
	private string m_value = string.Empty;
	/// <summary>The label that shows the text.</summary>
	public UILabel label;
	/// <summary>The text typed in (written to the label); null is kept as an empty text.</summary>
	public string value { get { return m_value; } set { m_value = value ?? string.Empty; if (label != null) label.text = m_value; } }
	/// <summary>The text shown while nothing is typed in.</summary>
	public string defaultText { get; set; } = string.Empty;
	/// <summary>Typed text, as UICamera sends it to the selected input: appended; a backspace deletes the last character.</summary>
	public void OnInput(string input)
	{
		if (UICamera.selectedObject != gameObject || !enabled) return;
		foreach (char c in input)
		{
			if (c == '\b') { if (m_value.Length > 0) value = m_value.Substring(0, m_value.Length - 1); }
			else value = m_value + c;
		}
	}
}

public class UISlider : MonoBehaviour
{
	private float m_value;
	/// <summary>From 0 to 1.</summary>
	public float value { get { return m_value; } set { m_value = Mathf.Clamp01(value); } }
	/// <summary>The bar's widget: a drag along its width moves the value from 0 to 1.</summary>
	public UIWidget foregroundWidget;

	private void OnDrag(Vector2 delta) { value += delta.x / foregroundWidget.width; }
}

public class UIScrollBar : MonoBehaviour
{
	private float m_value;

	/// <summary>From 0 to 1; setting it scrolls the panel that the bar belongs to.</summary>
	public float value
	{
		get { return m_value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == m_value) return;
			m_value = v;
			foreach (UIDraggablePanel panel in FindObjectsOfType<UIDraggablePanel>()) panel.OnScrollBar(this);
		}
	}

	// Set by the panel that it scrolls: follows the panel without scrolling it back.
	internal void Follow(float v) { m_value = Mathf.Clamp01(v); }
}

//*************************************************************
// Layout
//*************************************************************

/// <summary>Lays out its children in cells, in rows (Horizontal) or in columns (Vertical).</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	/// <summary>The direction the children follow one another (a grid's data; the game's code does not set it).</summary>
	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Whether Reposition orders the children by name first.</summary>
	public bool sorted;
	/// <summary>When set, the grid lays out its children at its next update.</summary>
	public bool repositionNow;

	/// <summary>Puts each active child in its cell: the first at (0, 0), then to the right (Horizontal) or downwards (Vertical).</summary>
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in transform) if (child.gameObject.activeSelf) children.Add(child);
		if (sorted)
		{
			children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
			for (int i = 0; i < children.Count; i++) children[i].SetSiblingIndex(i);
		}
		for (int i = 0; i < children.Count; i++)
		{
			float z = children[i].localPosition.z;
			children[i].localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * i, 0f, z)
				: new Vector3(0f, -cellHeight * i, z);
		}
		repositionNow = false;
	}

	private void Start() { Reposition(); }

	private void Update() { if (repositionNow) Reposition(); }
}

/// <summary>A panel whose content scrolls inside its clipped area.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	public UIScrollBar verticalScrollBar { get; set; }
	public UIScrollBar horizontalScrollBar { get; set; }
	public enum Movement { Horizontal, Vertical, Unrestricted }
	/// <summary>The directions a drag moves the content in (a panel's data).</summary>
	public Movement movement = Movement.Horizontal;
	public delegate void OnDragFinished();
	/// <summary>Called when a drag of the content ends.</summary>
	public OnDragFinished onDragFinished;

	// A drag of the content (sent by its UIDragPanelContents): moves it along the panel's directions.
	internal void Drag(Vector2 delta)
	{
		if (enabled) MoveAbsolute(new Vector3(movement == Movement.Vertical ? 0f : delta.x, movement == Movement.Horizontal ? 0f : delta.y, 0f));
	}

	internal void Press(bool pressed)
	{
		if (!pressed && enabled) onDragFinished?.Invoke();
	}

	// One of the scroll bars was moved: scrolls to follow it.
	internal void OnScrollBar(UIScrollBar bar)
	{
		if (bar == horizontalScrollBar) Scroll(bar.value, null);
		if (bar == verticalScrollBar) Scroll(null, bar.value);
	}

	private Vector4 Clip { get { UIPanel p = gameObject.GetComponents<UIPanel>().FirstOrDefault(); return p != null ? p.clipRange : new Vector4(0, 0, 0, 0); } }

	// The content's extent in the panel's space: the active widgets under the panel, each centred on its position.
	private bool Bounds(out Vector2 min, out Vector2 max)
	{
		min = new Vector2(float.MaxValue, float.MaxValue);
		max = new Vector2(float.MinValue, float.MinValue);
		bool any = false;
		foreach (UIWidget w in gameObject.GetComponentsInChildren<UIWidget>())
		{
			Vector3 p = w.transform.position - transform.position;
			min = new Vector2(Mathf.Min(min.x, p.x - w.width * 0.5f), Mathf.Min(min.y, p.y - w.height * 0.5f));
			max = new Vector2(Mathf.Max(max.x, p.x + w.width * 0.5f), Mathf.Max(max.y, p.y + w.height * 0.5f));
			any = true;
		}
		return any;
	}

	// The range of clip centres that keep the clipped area inside the content: from left to right, from top to bottom.
	private bool Range(out float left, out float right, out float top, out float bottom)
	{
		left = right = top = bottom = 0f;
		if (!Bounds(out Vector2 min, out Vector2 max)) return false;
		Vector4 clip = Clip;
		left = min.x + clip.z * 0.5f;
		right = Mathf.Max(left, max.x - clip.z * 0.5f);
		top = max.y - clip.w * 0.5f;
		bottom = Mathf.Min(top, min.y + clip.w * 0.5f);
		return true;
	}

	/// <summary>Whether the content is taller than the clipped area.</summary>
	public bool shouldMoveVertically
	{
		get
		{
			Vector4 clip = Clip;
			return clip.w > 0f && Bounds(out Vector2 min, out Vector2 max) && max.y - min.y > clip.w;
		}
	}

	// Scrolls so that the clipped area sits at these fractions of the range (null: that axis stays).
	private void Scroll(float? x, float? y)
	{
		if (!Range(out float left, out float right, out float top, out float bottom)) return;
		Vector4 clip = Clip;
		Vector3 move = Vector3.zero;
		if (x.HasValue && clip.z > 0f) move.x = clip.x - Mathf.Lerp(left, right, x.Value);
		if (y.HasValue && clip.w > 0f) move.y = clip.y - Mathf.Lerp(top, bottom, y.Value);
		UIPanel.MovePanel(gameObject, move);
	}

	/// <summary>Scrolls to fractions of the content: (0, 0) shows its top left, (1, 1) its bottom right.</summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Scroll(x, y);
		if (updateScrollbars) UpdateScrollbars(false);
	}

	/// <summary>Scrolls back to the top left of the content.</summary>
	public void ResetPosition() { SetDragAmount(0f, 0f, true); }

	/// <summary>Moves the content by that much.</summary>
	public void MoveAbsolute(Vector3 absolute) { UIPanel.MovePanel(gameObject, absolute); }

	/// <summary>Sets the scroll bars' values to where the content is scrolled.</summary>
	public void UpdateScrollbars(bool recalculateBounds)
	{
		bool known = Range(out float left, out float right, out float top, out float bottom);
		Vector4 clip = Clip;
		horizontalScrollBar?.Follow(known && right > left ? (clip.x - left) / (right - left) : 0f);
		verticalScrollBar?.Follow(known && top > bottom ? (top - clip.y) / (top - bottom) : 0f);
	}
}

/// <summary>Marks a widget as content that drags its panel.</summary>
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel { get; set; }

	private void Start() { if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject); }
	private void OnPress(bool pressed) { if (enabled && draggablePanel != null) draggablePanel.Press(pressed); }
	private void OnDrag(Vector2 delta) { if (enabled && draggablePanel != null) draggablePanel.Drag(delta); }
}

/// <summary>Scrolls its panel so that the child nearest the centre of the clipped area sits in the centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;
	public GameObject centeredObject { get; private set; }

	private void OnEnable() { Recenter(); }

	public void Recenter()
	{
		UIDraggablePanel panel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (panel == null) return;
		panel.onDragFinished = Recenter;	// a drag's end centres again
		UIPanel clipping = panel.gameObject.GetComponents<UIPanel>().FirstOrDefault();
		Vector4 clip = clipping != null ? clipping.clipRange : new Vector4(0, 0, 0, 0);
		Vector3 centre = panel.transform.position + new Vector3(clip.x, clip.y, 0f);
		Transform nearest = null;
		float distance = float.MaxValue;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeInHierarchy) continue;
			float d = (child.position - centre).magnitude;
			if (d < distance) { distance = d; nearest = child; }
		}
		if (nearest == null) return;
		centeredObject = nearest.gameObject;
		Vector3 offset = nearest.position - centre;
		SpringPanel.Begin(panel.gameObject, panel.transform.localPosition - new Vector3(offset.x, offset.y, 0f), 8f);
		onFinished?.Invoke();
	}
}

//*************************************************************
// Springs, tweens, animations
//*************************************************************

/// <summary>Springs a panel to a position; here the spring arrives at once.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	/// <summary>Moves the panel to that local position, its clipped area the other way so that the content scrolls.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponents<SpringPanel>().FirstOrDefault() ?? go.AddComponent<SpringPanel>();
		UIPanel.MovePanel(go, pos - go.transform.localPosition);
		sp.enabled = false;
		return sp;
	}
}

/// <summary>Springs an object to a position (dragged panels rebounding); there are no drags here.</summary>
public class SpringPosition : MonoBehaviour
{
}

/// <summary>A tween: when it plays, it reaches its end at once and stops.</summary>
public abstract class UITweener : MonoBehaviour
{
	// Puts the tweened value at that point from the start (0) to the end (1).
	protected abstract void Sample(float factor);

	/// <summary>Puts the value back at its start.</summary>
	public void Reset() { Sample(0f); }

	/// <summary>Plays to the end: the value is there at once.</summary>
	public void PlayForward()
	{
		Sample(1f);
		enabled = false;
	}

	// An enabled tween plays: it ends at its first update.
	private void Update() { PlayForward(); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

namespace AnimationOrTween
{
	public enum Direction { Forward = 1 }
}

/// <summary>Plays an Animation and runs onFinished once it has stopped.</summary>
public class ActiveAnimation : MonoBehaviour
{
	private Animation m_animation;
	private DelegateList m_onFinished;
	public List<EventDelegate> onFinished { get { return DelegateList.Of(ref m_onFinished, this); } }

	public static ActiveAnimation Play(Animation anim, AnimationOrTween.Direction playDirection)
	{
		if (anim == null) return null;
		ActiveAnimation aa = anim.gameObject.GetComponents<ActiveAnimation>().FirstOrDefault() ?? anim.gameObject.AddComponent<ActiveAnimation>();
		aa.m_animation = anim;
		aa.onFinished.Clear();
		anim.Play();
		aa.enabled = true;
		return aa;
	}

	private void Update()
	{
		if (m_animation == null || m_animation.isPlaying) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}
}

//*************************************************************
// Tools
//*************************************************************

public static class NGUITools
{
	/// <summary>A copy of the prefab under the parent, at its origin, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	/// <summary>The first T on the object or on one of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go != null ? go.GetComponentInParent<T>() : null;
	}
}
