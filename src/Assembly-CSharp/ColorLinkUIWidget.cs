/*
 * Each frame copies a target UIWidget's color onto this object's UIWidget; the first frame with a
 * target only caches that component.
 */
using UnityEngine;

[AddComponentMenu("NGUI/CS/ColorLinkUIWidget")]
public class ColorLinkUIWidget : MonoBehaviour
{
	[SerializeField]
	public UIWidget UIWidgetTarget;

	private UIWidget m_widget;

	private void Update()
	{
		if (UIWidgetTarget != null)
		{
			if (m_widget == null)
			{
				m_widget = base.gameObject.GetComponent<UIWidget>();
			}
			else
			{
				m_widget.color = UIWidgetTarget.color;
			}
		}
	}
}
