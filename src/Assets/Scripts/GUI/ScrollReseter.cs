/*
 * Returns an NGUI draggable panel to its start, either by zeroing its vertical or horizontal
 * scroll bar or, without a bar, by restoring the local position and clip range captured in the
 * first InitParam call; SetScrollPosition offsets from that same snapshot.
 */
using UnityEngine;

public class ScrollReseter : MonoBehaviour
{
	Vector3 m_panelInitPos = new Vector3();
	Vector4 m_panelClipInit = new Vector4();
	bool m_bInit = false;
	// Use this for initialization
	void Awake()
	{
		InitParam();
	}

	/// <summary>
	/// The snapshot is taken only on the first call, so later calls keep the original position even
	/// after the panel has been scrolled.
	/// </summary>
	void InitParam()
	{
		if(!m_bInit)
		{
			m_panelInitPos = transform.localPosition;
			m_panelClipInit = GetComponent<UIPanel>().clipRange;
			m_bInit = true;
		}
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ResetScroll()
	{
		//リバウンド止める
		InitParam();
		// Disabling a running SpringPosition stops a rebound animation from moving the panel again
		// after it is reset.
		SpringPosition spring = GetComponent<SpringPosition>();
		if(spring!=null)
		{
			spring.enabled = false;
		}
		GetComponent<UIDraggablePanel>().UpdateScrollbars(true);
		UIScrollBar bar = GetComponent<UIDraggablePanel>().verticalScrollBar;
		if(bar!=null)
		{
			bar.value = 0.0f;
		}
		else
		{
			UIScrollBar bar2 = GetComponent<UIDraggablePanel>().horizontalScrollBar;
			if(bar2!=null)
			{
				bar2.value = 0.0f;
			}
			else
			{
				//スクロールバーがない場合は初期位置に戻す
				transform.localPosition = m_panelInitPos;
				GetComponent<UIPanel>().clipRange = m_panelClipInit;
			}
		}

	}

	public void SetScrollPosition(Vector3 sub)
	{
		//リバウンド止める
		SpringPosition spring = GetComponent<SpringPosition>();
		if(spring!=null)
		{
			spring.enabled = false;
		}
		InitParam();
		// The panel moves by -sub while the clip centre moves by +sub, so the visible area stays
		// put; e.g. sub (0,100,0) lowers the panel 100 and raises the clip centre 100.
		Vector3 pos = m_panelInitPos - sub;
		transform.localPosition = pos; 
		Vector4 clip = m_panelClipInit;
		clip.x += sub.x;
		clip.y += sub.y;
		clip.z += sub.z;
		GetComponent<UIPanel>().clipRange = clip;
	}
}
